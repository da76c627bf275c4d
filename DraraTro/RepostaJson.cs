/// <summary>
/// Holds an integer success code and a message text for replies.
/// </summary>
public class RepostaJson
{
    public int sucesso { get; set; }

    public string mensagem { get; set; }
}
