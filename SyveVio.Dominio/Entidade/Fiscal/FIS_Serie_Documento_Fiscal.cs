using System;

namespace SyveVio.Dominio.Entidade.Fiscal
{
    /// <summary>
    /// Tabela : FIS_Serie_Documento_Fiscal
    /// </summary>
    public class FIS_Serie_Documento_Fiscal : IEntidade
    {
        /// <summary>
        /// Identificador.
        /// </summary>
        public virtual Int16 Id_Serie_Documento_Fiscal { get; set; }

        /// <summary>
        /// CNPJ.
        /// </summary>
        public virtual String Cnpj { get; set; }

        /// <summary>
        /// Stored as a plain id rather than a reference to a model entity, so no navigation is
        /// loaded with the series.
        /// </summary>
        public virtual Int16 Id_Modelo_Documento_Fiscal { get; set; }

        /// <summary>
        /// Codigo_Serie_Documento_Fiscal
        /// </summary>
        public virtual String Codigo_Serie_Documento_Fiscal { get; set; }

        /// <summary>
        /// Sequencia
        /// </summary>
        public virtual Int32 Sequencia { get; set; }

        /// <summary>
        /// Nsu
        /// </summary>
        public virtual Int32 Nsu { get; set; }

        /// <summary>
        /// Id_Modelo_Formulario
        /// </summary>
        public virtual Int16? Id_Modelo_Formulario { get; set; }

        /// <summary>
        /// Informacao_Complementar
        /// </summary>
        public virtual String Informacao_Complementar { get; set; }

        /// <summary>
        /// Inativo
        /// </summary>
        public virtual Boolean Inativo { get; set; }

        /// <summary>
        /// Codigo_Detalhado
        /// </summary>
        public virtual String Codigo_Detalhado
        {
            // Both placeholders use index 0, so the series code appears twice: code "1" gives "1 -
            // Série 1"; a null code gives " - Série ".
            get
            {
                // string.Format treats a null argument as empty, so this never throws for a
                // missing code.
                return string.Format("{0} - Série {0}", Codigo_Serie_Documento_Fiscal);
            }
            
        } 
    }
}
