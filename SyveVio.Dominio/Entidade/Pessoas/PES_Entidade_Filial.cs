using System.Diagnostics.CodeAnalysis;
using SyveVio.Dominio.Entidades.Pessoas;

namespace SyveVio.Dominio.Entidade.Pessoas
{
    /// <summary>
    /// Table [PES_Entidade_Filial]
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class PES_Entidade_Filial : IEntidade
    {
        /// <summary>
        /// Id_Entidade_Filial
        /// </summary>
        public virtual int Id_Entidade_Filial { get; set; }

        /// <summary>
        /// Entidade
        /// </summary>
        public virtual PES_Entidade Entidade { get; set; }

        /// <summary>
        /// Filial
        /// </summary>
        public virtual PES_Filial Filial { get; set; }
    }
}
