/*
 * Maps a sales order line to item_pedido_venda, keyed by order and item sequence, with prices,
 * flags and required product and optional NOP references. Its grade rows hang off a collection
 * that is saved and deleted along with the item.
 */
using SyveVio.Dominio.Entidade.Fiscal;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Mapeamento.Comercial
{
    using SyveVio.Dominio.Entidade.Comercial;
    using FluentNHibernate.Mapping;

    public class COM_Item_Pedido_VendaMap : ClassMap<COM_Item_Pedido_Venda>
    {
        public COM_Item_Pedido_VendaMap()
        {
            Table("item_pedido_venda");
            CompositeId().KeyReference(x => x.Pedido_Venda, "id_pedido_venda")
                .KeyProperty(x => x.Sequencia_Item, "sequencia_item");     
            
            Map(x => x.Valor_Unitario, "valor_unitario").Precision(13).Scale(3).Not.Nullable();
            Map(x => x.Observacao, "observacao").Length(512).Not.Nullable();
            Map(x => x.Valor_Unitario_Com_Desconto, "valor_unitario_com_desconto").Precision(13).Scale(3).Not.Nullable();
            // Scale 6 keeps the taxable net unit price finer than the other unit prices, which
            // stop at three decimals.
            Map(x => x.Valor_Unitario_Liquido_Tributavel, "valor_unitario_liquido_tributavel").Precision(14).Scale(6).Not.Nullable();            
            Map(x => x.Cancelado, "cancelado").Not.Nullable();
            // Length 32 fits an MD5 digest written as hexadecimal.
            Map(x => x.Hash_Md5, "hash_md5").Length(32).Not.Nullable();
            Map(x => x.Codigo_Pedido_Cliente, "codigo_pedido_cliente");
            Map(x => x.Codigo_Item_Pedido_Cliente, "codigo_item_pedido_cliente");
            Map(x => x.Valor_Total_Custos, "valor_total_custos").Precision(14).Scale(6);
            // Precision 11 with scale 6 allows values up to 99999.999999.
            Map(x => x.Percentual_Desconto, "percentual_desconto").Precision(11).Scale(6);
            Map(x => x.Sequencia_Agrupamento, "sequencia_agrupamento");
            
            References(x => x.Produto, "id_produto").Not.Nullable();
            References(x => x.Nop, "id_nop");

            // The two key columns match the grade table's order and sequence keys. Inverse leaves
            // writing them to the grade side, and AllDeleteOrphan deletes any grade removed from
            // the collection.
            HasMany(x => x.GradePedidoVenda).KeyColumns.Add("id_pedido_venda", "sequencia_item")
                .Cascade.AllDeleteOrphan().Inverse();
        }
    }
}
