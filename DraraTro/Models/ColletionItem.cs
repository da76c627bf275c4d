namespace DraraTro.Models
{
    /// <summary>
    /// Generic id and description pair for dropdowns.
    /// </summary>
    public class ColletionItem
    {
        public int Id { get; set; }
        public string Descricao { get; set; }
    }
}
