/*
 * Describes one item line of a sales order: product variation, current, original and delivered
 * quantities, logistic and taxable unit quantities, stock address, delivery state, value totals
 * and a grouping sequence. Equals keeps the base behaviour, while the hash XORs the order id,
 * product id, variation id and item sequence.
 */
using System;
using static SyveVio.Dominio.Entidades.Enumerados;
using SyveVio.Dominio.Entidades.Logistica;

namespace SyveVio.Dominio.Entidade.Comercial
{
    public class COM_Grade_Pedido_Venda : IEntidade
    {
        public virtual COM_Pedido_Venda Pedido_Venda { get; set; }
        public virtual Int16 Sequencia_Item { get; set; }
        public virtual LGT_Produto_Variacao ProdutoVariacao { get; set; }
        public virtual Decimal Quantidade { get; set; }
        public virtual Decimal Quantidade_Original { get; set; }
        public virtual Decimal Quantidade_Entrega { get; set; }
        public virtual String Sigla_Unidade_Logistica { get; set; }
        public virtual Decimal Quantidade_Tributavel { get; set; }
        public virtual String Sigla_Unidade_Logistica_Tributavel { get; set; }
        public virtual LGT_Endereco_Estoque Endereco_Estoque { get; set; }
        public virtual SituacaoEntregaPedido Situacao_Entrega { get; set; }
        public virtual Decimal Valor_Total_Bruto { get; set; }
        public virtual Decimal Valor_Total_Liquido { get; set; }
        public virtual Decimal Valor_Total_Tributavel { get; set; }
        public virtual Decimal Valor_Total_Descontos { get; set; }
        public virtual Int32 Sequencia_Agrupamento { get; set; }

        public override bool Equals(object obj)
        {
            return
                base.Equals(obj);
        }

        /// <summary>
        /// Pedido_Venda, ProdutoVariacao and ProdutoVariacao.Produto are all dereferenced here, so
        /// each must be non-null before the line goes into a hashed set or dictionary; changing any
        /// of the four keys afterwards changes the hash and leaves the entry in its old bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return
                Pedido_Venda.Id_Pedido_Venda.GetHashCode()
                    ^
                ProdutoVariacao.Produto.Id_Produto.GetHashCode()
                    ^
                ProdutoVariacao.Id_Variacao.GetHashCode()
                    ^
                Sequencia_Item.GetHashCode();
        }
    }
}
