using System;
using System.Diagnostics.CodeAnalysis;

namespace SyveVio.Dominio.Entidade.Fiscal
{
    /// <summary>
    /// Table [Fiscal_Item_Nota_Fiscal_Declar_Import_Adi]
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class FIS_Item_Nota_Fiscal_Declar_Import_Adi : IEntidade
    {
        /// <summary>
        /// Id_Item_Nota_Fiscal_Declar_Import_Adi
        /// </summary>
        public virtual int Id_Item_Nota_Fiscal_Declar_Import_Adi { get; set; }
        /// <summary>
        /// Item_Nota_Fiscal_Declar_Import
        /// </summary>
        public virtual FIS_Item_Nota_Fiscal_Declar_Import Item_Nota_Fiscal_Declar_Import { get; set; }
        /// <summary>
        /// Numero_Adicao
        /// </summary>
        public virtual Int32 Numero_Adicao { get; set; }
        /// <summary>
        /// Numero_Seq_Adicao
        /// </summary>
        public virtual Int32 Numero_Seq_Adicao { get; set; }
        /// <summary>
        /// Codigo_Fab_Estrangeiro
        /// </summary>
        public virtual String Codigo_Fab_Estrangeiro { get; set; }
        /// <summary>
        /// Valor_Desconto_Di
        /// </summary>
        public virtual Decimal Valor_Desconto_Di { get; set; }
        /// <summary>
        /// Numero_Draw
        /// </summary>
        public virtual Int32 Numero_Draw { get; set; }
    }
}
