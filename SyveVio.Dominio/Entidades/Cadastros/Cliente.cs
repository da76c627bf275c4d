using SyveVio.Dominio.Entidades.Pessoas;

namespace SyveVio.Dominio.Entidades.Cadastros
{
    /// <summary>
    /// Customer of a company (Clientes screens).
    /// </summary>
    public class Cliente : IEntidade
    {
        public virtual int Id { get; set; }
        public virtual string Nome { get; set; }
        public virtual string Bairro { get; set; }
        public virtual PES_Empresa Empresa { get; set; }

        /// <summary>
        /// Not stored: asks the processor to check the fields before saving.
        /// </summary>
        public virtual bool EfetuarValidacoesNecessarias { get; set; }
    }
}
