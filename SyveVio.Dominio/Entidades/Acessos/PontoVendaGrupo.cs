namespace SyveVio.Dominio.Entidades.Acessos
{
    /// <summary>
    /// Group of points of sale, chosen on the report parameters.
    /// </summary>
    public class PontoVendaGrupo : IEntidade
    {
        public virtual int Id { get; set; }
        public virtual string Descricao { get; set; }
    }
}
