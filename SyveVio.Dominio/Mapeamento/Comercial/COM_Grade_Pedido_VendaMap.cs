/*
 * Maps the grade rows of a sales order item to grade_pedido_venda, keyed by order, product
 * variation and item sequence, with quantities, units and totals as plain columns. The order id
 * and sequencia_item pair is the key that COM_Item_Pedido_VendaMap uses for its GradePedidoVenda
 * collection.
 */
using SyveVio.Dominio.Entidades.Logistica;
using FluentNHibernate.Mapping;
using NHibernate.Type;

namespace SyveVio.Dominio.Mapeamento.Comercial
{
    using SyveVio.Dominio.Entidade.Comercial;
    using SyveVio.Dominio.Entidades.Sistema;

    public class COM_Grade_Pedido_VendaMap : ClassMap<COM_Grade_Pedido_Venda>
    {
        public COM_Grade_Pedido_VendaMap()
        {
            Table("grade_pedido_venda"); 
            CompositeId().KeyReference(x => x.Pedido_Venda, "id_pedido_venda")
                .KeyReference(x => x.ProdutoVariacao, "id_produto", "id_variacao")
                .KeyProperty(x => x.Sequencia_Item, "sequencia_item");
            References(x => x.Endereco_Estoque, "id_endereco_estoque");

            // Precision 12 with scale 3 allows nine digits before the point, up to 999999999.999.
            Map(x => x.Quantidade, "quantidade").Precision(12).Scale(3).Not.Nullable();
            Map(x => x.Quantidade_Original, "quantidade_original").Precision(12).Scale(3); 
            Map(x => x.Quantidade_Entrega, "quantidade_entrega").Precision(12).Scale(3);
            Map(x => x.Sigla_Unidade_Logistica, "sigla_unidade_logistica").Length(10);
            Map(x => x.Quantidade_Tributavel, "quantidade_tributavel").Precision(12).Scale(3);
            Map(x => x.Sigla_Unidade_Logistica_Tributavel, "sigla_unidade_logistica_tributavel").Length(10);
            Map(x => x.Situacao_Entrega, "situacao_entrega").Nullable();
            // Precision 15 with scale 2 leaves thirteen integer digits for each total.
            Map(x => x.Valor_Total_Bruto, "valor_total_bruto").Precision(15).Scale(2);
            Map(x => x.Valor_Total_Liquido, "valor_total_liquido").Precision(15).Scale(2);
            Map(x => x.Valor_Total_Tributavel, "valor_total_tributavel").Precision(15).Scale(2);
            Map(x => x.Valor_Total_Descontos, "valor_total_descontos").Precision(15).Scale(2);
            Map(x => x.Sequencia_Agrupamento, "sequencia_agrupamento");
        }
    }
}
