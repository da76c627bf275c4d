/*
 * Models one line of a sales order: a product, its unit prices and a list of grade rows whose
 * quantities add up to the line's quantity. The derived properties sum the grade rows for
 * quantities and multiply those sums by the stored unit prices to get totals. The remaining
 * balance subtracts what the parent order's linked invoices and till operations hold for the same
 * product. Pedido_Venda, Produto and the grade list are read on every call, so they must be set
 * before these properties are read. The parent order then sums these per-line values for its own
 * totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyveVio.Dominio.Entidades.Logistica;

namespace SyveVio.Dominio.Entidade.Comercial
{
    public class COM_Item_Pedido_Venda : IEntidade
    {
        public COM_Item_Pedido_Venda()
        {
            // The grade list starts empty, so QuantidadeItem and the totals give zero until rows
            // are added instead of failing on null.
            GradePedidoVenda = new List<COM_Grade_Pedido_Venda>();
        }
       
        public virtual IList<COM_Grade_Pedido_Venda> GradePedidoVenda { get; set; }
        public virtual COM_Pedido_Venda Pedido_Venda { get; set; }
        public virtual short Sequencia_Item { get; set; }
        public virtual LGT_Produto Produto { get; set; }
        public virtual decimal Valor_Unitario { get; set; }
        public virtual decimal Valor_Unitario_Liquido_Tributavel { get; set; }
        public virtual string Observacao { get; set; }
        public virtual decimal Valor_Unitario_Com_Desconto { get; set; }
        public virtual Boolean Cancelado { get; set; }
        public virtual String Hash_Md5 { get; set; }
        public virtual string Codigo_Item_Pedido_Cliente { get; set; }
        public virtual SyveVio.Dominio.Entidade.Fiscal.FIS_Nop Nop { get; set; }
        public virtual string Codigo_Pedido_Cliente { get; set; }
        public virtual decimal Valor_Total_Custos { get; set; }
        public virtual decimal Percentual_Desconto { get; set; }
        public virtual int Sequencia_Agrupamento { get; set; }
        #region Overrides

        public override bool Equals(object obj)
        {
            // Equality stays the default reference comparison, while GetHashCode below is built
            // from key values, so two instances with the same order and sequence hash alike but
            // are still unequal.
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // XORs the hash codes of the parent order id and the line sequence; this throws when
            // Pedido_Venda is not set.
            return Pedido_Venda.Id_Pedido_Venda.GetHashCode() ^
                   Sequencia_Item.GetHashCode();
        }

        #endregion

        #region Propriedades auxiliares

        public virtual decimal QuantidadeItem
        {
            get
            {
                // Sums Quantidade over the grade rows; zero while there are none.
                return GradePedidoVenda.Sum(x => x.Quantidade);
            }
        }

        public virtual decimal QuantidadeTributavelItem
        {
            get
            {
                // Same sum over Quantidade_Tributavel, which feeds ValorTotalComercialItem.
                return GradePedidoVenda.Sum(x => x.Quantidade_Tributavel);
            }
        }

        /// <summary>
        /// Remaining quantity still to deliver. Whatever of this item's product was invoiced or sold
        /// at the till is subtracted from this item's own quantity.
        /// </summary>
        public virtual decimal SaldoItem
        {
            get
            {
                decimal qtdeNota = 0;
                decimal qtdeCupom = 0;
                
                // The invoice sum adds up the lines of this item's product on every linked invoice.
                if(Pedido_Venda.NotasFiscaisPedidoVenda.Count() > 0)
                {
                    foreach (var nota in Pedido_Venda.NotasFiscaisPedidoVenda)
                    {
                        // Invoice lines are matched by product id alone, not by order line, so
                        // every line of this order with the same product subtracts the same
                        // invoiced total; Quantidade_Primaria is taken from the invoice lines.
                        qtdeNota = qtdeNota + nota.Nota_Fiscal.ItensNotaFiscal.Where(x => x.Produto.Id_Produto == Produto.Id_Produto).Sum(x => x.Quantidade_Primaria);   
                    }
                }

                if (Pedido_Venda.OperacoesPdvPedidoVenda.Count() > 0)
                {
                    // Only this product's till items count, cancelled ones left out. The order's till
                    // operations are counted without checking their own Cancelado flag.
                    foreach (var cupom in Pedido_Venda.OperacoesPdvPedidoVenda)
                    {
                        qtdeCupom = qtdeCupom + cupom.Operacao.ItensOperacao.Where(x=> x.Cancelado == false && x.Produto.Id_Produto == Produto.Id_Produto).Sum(x => x.Quantidade_Primaria);
                    }
                }

                // Example: 10 ordered, 4 invoiced and 3 sold at the till give 3; 10 ordered with
                // 12 delivered gives -2, which the next step clamps to 0, so the balance never
                // goes negative.
                decimal saldo = QuantidadeItem - qtdeNota - qtdeCupom;
                if (saldo < 0)
                    saldo = 0;

                return saldo;
            }
        }

        public virtual decimal ValorTotalItem
        {
            get
            {
                // Gross total, quantity times the undiscounted unit price, left unrounded.
                return QuantidadeItem * Valor_Unitario;
            }
        }

        public virtual decimal ValorTotalComercialItem
        {
            get
            {
                // Uses the taxable quantity instead of the grade quantity.
                return QuantidadeTributavelItem * Valor_Unitario;
            }
        }

        public virtual decimal ValorTotalComDescontoItem
        {
            get
            {
                // Rounded to two decimals with Math.Round's default to-even mode, so 3 × 3.335 =
                // 10.005 becomes 10.00.
                return (Math.Round((QuantidadeItem * Valor_Unitario_Com_Desconto),2));
            }
        }

        public virtual decimal ValorSaldoTotalItem
        {
            get
            {
                // Left unrounded, unlike ValorTotalComDescontoItem, so this value can carry more
                // than two decimals.
                return SaldoItem * Valor_Unitario_Com_Desconto;
            }
        }

        public virtual string ReferenciaProduto
        {
            get
            {
                return Produto.Referencia_Interna_Produto;
            }
        }

        public virtual string IdProduto
        {
            get
            {
                // Returns the product id as text; like ReferenciaProduto it throws when Produto is
                // not set.
                return Produto.Id_Produto.ToString();
            }
        }

        public virtual string SiglaUnidadeComercial
        {
            get
            {
                // Takes the unit from the first grade row only; null while there are no rows.
                return GradePedidoVenda.Select(x => x.Sigla_Unidade_Logistica).FirstOrDefault();
            }
        }

        #endregion
    }
}
