/*
 * Maps a stock document line, keyed by its document and sequence, with its product, variant,
 * quantities in two logistic units, stock addresses and values.
 */
using SyveVio.Dominio.Entidades.Logistica;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Logistica
{
    /// <summary>
    /// Maps a line of a stock document to "item_documento_estoque". The key is the document plus
    /// the item sequence, the pair the entity hashes.
    /// </summary>
    public class LGT_Item_Documento_EstoqueMap : ClassMap<LGT_Item_Documento_Estoque>
    {
        public LGT_Item_Documento_EstoqueMap()
        {
            Table("item_documento_estoque");
            // KeyReference puts the document into the key, so id_documento_estoque is written with
            // every item row, which is the column the document's inverse item list depends on.
            CompositeId().KeyReference(x => x.Documento_Estoque, "id_documento_estoque")
                .KeyProperty(x => x.Sequencia_Item, "sequencia_item");

            // A plain number; together with id_produto it names a produto_variacao row, whose key
            // is that same pair.
            Map(x => x.Id_Variacao, "id_variacao");
            Map(x => x.Codigo_Sinonimo, "codigo_sinonimo");
            // Precision 12 with scale 3 leaves nine digits before the point, so 999999999.999 is
            // the largest quantity.
            Map(x => x.Quantidade_Secundaria, "quantidade_secundaria").Precision(12).Scale(3);
            Map(x => x.Sigla_Unidade_Logistica_Secundaria, "sigla_unidade_logistica_secundaria").Length(20);
            Map(x => x.Quantidade_Primaria, "quantidade_primaria").Precision(12).Scale(3);
            Map(x => x.Sigla_Unidade_Logistica, "sigla_unidade_logistica").Length(20);
            Map(x => x.Id_Endereco_Estoque, "id_endereco_estoque");
            Map(x => x.Valor_Unitario, "valor_unitario");
            Map(x => x.Valor_Total, "valor_total");
            Map(x => x.Numero_Serie, "numero_serie").Length(30);
            Map(x => x.Id_Endereco_Estoque_Contrapartida, "id_endereco_estoque_contrapartida");

            References(x => x.Produto, "id_produto");
        }
    }
}
