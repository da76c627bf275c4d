/*
 * Holds one Cofins tax situation, made of an id, a code and a name, and joins the code and the
 * name into a single display label. Nothing else in the class has logic.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace SyveVio.Dominio.Entidade.Fiscal
{
    /// <summary>
    /// Table [Fiscal_Situacao_Tributaria_Cofins]
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class FIS_Situacao_Tributaria_Cofins : IEntidade
    {
        /// <summary>
        /// Id_Situacao_Tributaria_Cofins
        /// </summary>
        public virtual Int16 Id_Situacao_Tributaria_Cofins { get; set; }
        /// <summary>
        /// Codigo_Situacao_Tributaria_Cofins
        /// </summary>
        public virtual String Codigo_Situacao_Tributaria_Cofins { get; set; }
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
                // Reading the label writes back to the object: a null code is stored as "", so
                // later reads of the property return "" instead of null.
                if (string.IsNullOrEmpty(Codigo_Situacao_Tributaria_Cofins)) Codigo_Situacao_Tributaria_Cofins = string.Empty;
                if (string.IsNullOrEmpty(Nome)) Nome = string.Empty;
                // Both parts are non-null here. Code "50" with name "Outras" gives "50 - Outras",
                // and two empty parts still give " - ", never null.
                return Codigo_Situacao_Tributaria_Cofins + " - " + Nome;
            }
        }
    }
}
