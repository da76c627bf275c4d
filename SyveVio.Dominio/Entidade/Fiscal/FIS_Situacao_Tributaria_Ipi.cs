/*
 * Stores one IPI tax situation as an id, a code and a name. Its only computed member is a label
 * made by joining the code and the name with " - ".
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace SyveVio.Dominio.Entidade.Fiscal
{
    /// <summary>
    /// Table [FIS_Situacao_Tributaria_Ipi]
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class FIS_Situacao_Tributaria_Ipi : IEntidade
    {
        /// <summary>
        /// Id_Situacao_Tributaria_Ipi
        /// </summary>
        public virtual Int16 Id_Situacao_Tributaria_Ipi { get; set; }
        /// <summary>
        /// Codigo_Situacao_Tributaria_Ipi
        /// </summary>
        public virtual String Codigo_Situacao_Tributaria_Ipi { get; set; }
        /// <summary>
        /// Nome
        /// </summary>
        public virtual String Nome { get; set; }

        /// <summary>
        /// Propriedade de apoio para paylist combobox.
        /// </summary>
        public virtual String Codigo_Nome_Situacao
        {
            get
            {
                // Each time the label is read, a null code or name is overwritten with "" on the
                // entity. Reading the label therefore alters those two properties.
                if (string.IsNullOrEmpty(Codigo_Situacao_Tributaria_Ipi)) Codigo_Situacao_Tributaria_Ipi = string.Empty;
                if (string.IsNullOrEmpty(Nome)) Nome = string.Empty;
                // Code "99" with a null name gives "99 - ", because the name was set to "" above.
                // The result always contains the " - " separator.
                return Codigo_Situacao_Tributaria_Ipi + " - " + Nome;
            }
        }
    }
}
