/*
 * Holds one ICMS tax situation as an id, a code and a name. It adds one computed label that joins
 * the code and the name with a dash for display.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace SyveVio.Dominio.Entidade.Fiscal
{
    /// <summary>
    /// Table [Fiscal_Situacao_Tributaria_Icms]
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class FIS_Situacao_Tributaria_Icms : IEntidade
    {
        /// <summary>
        /// Id_Situacao_Tributaria_Icms
        /// </summary>
        public virtual Int16 Id_Situacao_Tributaria_Icms { get; set; }
        /// <summary>
        /// Codigo_Situacao_Tributaria
        /// </summary>
        public virtual String Codigo_Situacao_Tributaria { get; set; }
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
                // This getter changes state. A null or empty code is replaced on the object by "",
                // and the next line does the same for the name.
                if (string.IsNullOrEmpty(Codigo_Situacao_Tributaria)) Codigo_Situacao_Tributaria = string.Empty;
                if (string.IsNullOrEmpty(Nome)) Nome = string.Empty;
                // Code "00" with name "Tributada" gives "00 - Tributada". When both parts are
                // missing the result is " - ".
                return Codigo_Situacao_Tributaria + " - " + Nome;
            }
        }

    }
}
