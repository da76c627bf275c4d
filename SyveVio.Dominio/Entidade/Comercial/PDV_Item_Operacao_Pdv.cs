/*
 * Holds one item of a till operation. It records the product and variation sold, quantities in a
 * primary and a secondary unit, gross and net unit prices, the line total, discount, surcharge and
 * tax data. Two of its values feed other classes' totals: COM_Item_Pedido_Venda.SaldoItem sums
 * Quantidade_Primaria over items not cancelled. PDV_Operacao_Pdv.ValorTotalLiquido sums
 * Valor_Total_Liquido over those same items.
 */
using System;
using SyveVio.Dominio.Entidades.Logistica;

namespace SyveVio.Dominio.Entidade.Comercial
{
    public class PDV_Item_Operacao_Pdv : IEntidade
    {
        #region Propriedades

        public virtual int Id_Item_Operacao_Pdv { get; set; }
        public virtual PDV_Operacao_Pdv Operacao { get; set; }
        public virtual LGT_Produto Produto { get; set; }
        public virtual Int16 Id_Variacao { get; set; }
        public virtual String Codigo_Barras { get; set; }
        public virtual Int16 Id_Situacao_Tributaria_Icms { get; set; }
        public virtual String Sigla_Unidade_Logistica_Secundaria { get; set; }
        public virtual Decimal Quantidade_Secundaria { get; set; }
        public virtual String Sigla_Unidade_Logistica_Primaria { get; set; }
        /// <summary>
        /// This primary-unit quantity, not the secondary one, is what order line balances subtract.
        /// </summary>
        public virtual Decimal Quantidade_Primaria { get; set; }
        public virtual Decimal Valor_Unitario_Bruto { get; set; }
        public virtual Decimal Valor_Unitario_Liquido { get; set; }
        public virtual Decimal Valor_Total_Liquido { get; set; }
        public virtual Int16? Id_Usuario_Vendedor { get; set; }
        /// <summary>
        /// Cancelled items stay in the list and are filtered out by SaldoItem and
        /// ValorTotalLiquido.
        /// </summary>
        public virtual Boolean Cancelado { get; set; }
        public virtual String String_Ecf { get; set; }
        public virtual Decimal Valor_Desconto { get; set; }
        public virtual Decimal Valor_Acrescimo { get; set; }
        public virtual Int16? Id_Usuario_Desconto { get; set; }
        public virtual Int16? Id_Motivo_Desconto { get; set; }
        public virtual Decimal Aliquota_Icms { get; set; }
        public virtual Decimal Preco_Custo { get; set; }
        public virtual int Id_Produto_Original { get; set; }
        public virtual Int16 Id_Variacao_Original { get; set; }
        public virtual Int16 Item { get; set; }
        public virtual Decimal Valor_Ajuste { get; set; }
        public virtual String Codigo_Totalizador_Imposto_Ecf { get; set; }
        public virtual int? Id_Item_Pre_Venda { get; set; }
        public virtual int? Numero_Dav { get; set; }
        public virtual string Numero_Serie { get; set; }
        public virtual Int16? Id_Promocao { get; set; }
        public virtual Int16? Id_Nop { get; set; }

        #endregion
    }
}
