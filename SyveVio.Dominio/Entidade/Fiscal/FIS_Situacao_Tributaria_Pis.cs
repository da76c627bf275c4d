/*
 * Represents one PIS tax situation as an id, a code and a name. A read-only label joins the code
 * and the name, in that order, with a dash.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace SyveVio.Dominio.Entidade.Fiscal
{
    /// <summary>
    /// Table [Fiscal_Situacao_Tributaria_Pis]
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class FIS_Situacao_Tributaria_Pis : IEntidade
    {
        /// <summary>
        /// Id_Situacao_Tributaria_Pis
        /// </summary>
        public virtual Int16 Id_Situacao_Tributaria_Pis { get; set; }
        /// <summary>
        /// Codigo_Situacao_Tributaria_Pis
        /// </summary>
        public virtual String Codigo_Situacao_Tributaria_Pis { get; set; }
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
                // Reading this getter is not side-effect free. Any null code or name is rewritten
                // to "" on the object before the text is built.
                if (string.IsNullOrEmpty(Codigo_Situacao_Tributaria_Pis)) Codigo_Situacao_Tributaria_Pis = string.Empty;
                if (string.IsNullOrEmpty(Nome)) Nome = string.Empty;
                // Code "01" with name "Operação" gives "01 - Operação". An object with nothing set
                // gives " - ".
                return Codigo_Situacao_Tributaria_Pis + " - " + Nome;
            }
        }

    }
}
