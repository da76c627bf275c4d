/*
 * Maps a point-of-sale line item to item_operacao_pdv, with required quantity, price, discount and
 * tax columns and several optional ids. Each item links to its parent through id_operacao. The
 * parent's item collection is inverse, so this item's Operacao reference is what writes that
 * column.
 */
using SyveVio.Dominio.Entidade.Comercial;
using SyveVio.Dominio.Entidades.Logistica;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Logistica
{
    public class PDV_Item_Operacao_PdvMap : ClassMap<PDV_Item_Operacao_Pdv>
    {
        public PDV_Item_Operacao_PdvMap()
        {
            Table("item_operacao_pdv");

            // Native generation means the database assigns the key during the insert, so it is not
            // known before the item is saved.
            Id(x => x.Id_Item_Operacao_Pdv, "id_item_operacao_pdv").GeneratedBy.Native();

            Map(x => x.Id_Variacao, "id_variacao").Not.Nullable();
            Map(x => x.Codigo_Barras, "codigo_barras").Length(50).Not.Nullable();
            Map(x => x.Id_Situacao_Tributaria_Icms, "id_situacao_tributaria_icms").Not.Nullable();
            Map(x => x.Sigla_Unidade_Logistica_Secundaria, "sigla_unidade_logistica_secundaria").Length(20).Not.Nullable();
            // Precision 12 with scale 3 leaves 9 integer digits, so the largest storable quantity
            // is 999999999.999.
            Map(x => x.Quantidade_Secundaria, "quantidade_secundaria").Precision(12).Scale(3).Not.Nullable();
            Map(x => x.Sigla_Unidade_Logistica_Primaria, "sigla_unidade_logistica_primaria").Length(20).Not.Nullable(); ;
            Map(x => x.Quantidade_Primaria, "quantidade_primaria").Precision(12).Scale(3).Not.Nullable();
            // Money columns use scale 2, leaving 10 integer digits, so values reach at most
            // 9999999999.99.
            Map(x => x.Valor_Unitario_Bruto, "valor_unitario_bruto").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Valor_Unitario_Liquido, "valor_unitario_liquido").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Valor_Total_Liquido, "valor_total_liquido").Precision(12).Scale(2).Not.Nullable();
            // Columns without Not.Nullable, such as this seller id, may be left null.
            Map(x => x.Id_Usuario_Vendedor, "id_usuario_vendedor");
            Map(x => x.Cancelado, "cancelado").Not.Nullable();
            Map(x => x.String_Ecf, "string_ecf").Not.Nullable().Length(128);

            Map(x => x.Valor_Desconto, "valor_desconto").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Valor_Acrescimo, "valor_acrescimo").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Id_Usuario_Desconto, "id_usuario_desconto");
            Map(x => x.Id_Motivo_Desconto, "id_motivo_desconto");

            // Precision 5 with scale 2 caps this rate at 999.99.
            Map(x => x.Aliquota_Icms, "aliquota_icms").Precision(5).Scale(2).Not.Nullable();
            Map(x => x.Preco_Custo, "preco_custo").Precision(12).Scale(2).Not.Nullable();

            Map(x => x.Id_Produto_Original, "id_produto_original").Not.Nullable();
            Map(x => x.Id_Variacao_Original, "id_variacao_original").Not.Nullable();

            Map(x => x.Item, "item").Not.Nullable();
            Map(x => x.Valor_Ajuste, "valor_ajuste").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Codigo_Totalizador_Imposto_Ecf, "codigo_totalizador_imposto_ecf").Length(7).Not.Nullable();

            Map(x => x.Id_Item_Pre_Venda, "id_item_pre_venda");
            Map(x => x.Numero_Dav, "numero_dav");
            Map(x => x.Numero_Serie, "numero_serie").Length(30).Not.Nullable();
            Map(x => x.Id_Promocao, "id_promocao");
            Map(x => x.Id_Nop, "id_nop");

            // Both references are required, so an item must have its Operacao and Produto set
            // before it is flushed or the insert is rejected.
            References(x => x.Operacao, "id_operacao").Not.Nullable();
            References(x => x.Produto, "id_produto").Not.Nullable();
        }
    }
}
