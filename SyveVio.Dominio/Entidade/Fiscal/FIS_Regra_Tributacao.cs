using System;
using System.Diagnostics.CodeAnalysis;

namespace SyveVio.Dominio.Entidade.Fiscal
{
    /// <summary>
    /// Table [FIS_Regra_Tributacao]
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class FIS_Regra_Tributacao : IEntidade
    {
        /// <summary>
        /// Id_Regra_Tributacao
        /// </summary>
        public virtual Int16 Id_Regra_Tributacao { get; set; }
        /// <summary>
        /// Nome
        /// </summary>
        public virtual String Nome { get; set; }

        /// <summary>
        /// Mostrar Nome no ToString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Falls back to the type name when Nome is null or empty, so lists never show a blank
            // entry.
            if (!string.IsNullOrEmpty(Nome))
            {
                return Nome;
            }
            return base.ToString();
        }
    }
}
