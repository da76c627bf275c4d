namespace SyveVio.Dominio.Entidades.Pessoas
{
    /// <summary>
    /// City, with its IBGE code and its state.
    /// </summary>
    public class PES_Cidade : IEntidade
    {
        public virtual int Id_Cidade { get; set; }
        public virtual string Nome { get; set; }
        public virtual string Id_Ibge { get; set; }
        public virtual PES_Uf Uf { get; set; }
    }
}
