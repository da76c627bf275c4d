namespace SyveVio.Dominio
{
    /// <summary>
    /// Marks the persistent entities of the domain; it carries no members.
    /// </summary>
    public interface IEntidade
    {
    }
}
