using System;
using System.Diagnostics.CodeAnalysis;

namespace SyveVio.Dominio.Entidade.Fiscal
{
    /// <summary>
    /// Table [Fiscal_Cfop]
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class FIS_Cfop : IEntidade
    {
        /// <summary>
        /// Id_Cfop
        /// </summary>
        public virtual String Id_Cfop { get; set; }
        /// <summary>
        /// Nome
        /// </summary>
        public virtual String Nome { get; set; }
        /// <summary>
        /// Descricao
        /// </summary>
        public virtual String Descricao { get; set; }
    }
}
