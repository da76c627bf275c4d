using System;
using System.Diagnostics.CodeAnalysis;

namespace SyveVio.Dominio.Entidades.Logistica
{
    /// <summary>
    /// Table [LGT_Unidade_Medida]
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class LGT_Unidade_Medida : IEntidade
    {
        /// <summary>
        /// Id_Unidade_Medida
        /// </summary>
        public virtual Int16 Id_Unidade_Medida { get; set; }
        /// <summary>
        /// Sigla
        /// </summary>
        public virtual String Sigla { get; set; }
        /// <summary>
        /// Nome
        /// </summary>
        public virtual String Nome { get; set; }
        /// <summary>
        /// Casas_Decimais
        /// </summary>
        public virtual Int16 Casas_Decimais { get; set; }
        /// <summary>
        /// Unidade_Primaria
        /// </summary>
        public virtual Boolean Unidade_Primaria { get; set; }

        /// <summary>
        /// Mostrar Sigla no ToString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // An empty or null Sigla falls through to the base ToString, so combo boxes and logs
            // show the type name rather than a blank entry.
            if (!string.IsNullOrEmpty(Sigla))
            {
                return Sigla;
            }
            // Object.ToString returns the full type name, so a unit with no Sigla displays as the
            // class name.
            return base.ToString();
        }

    }
}
