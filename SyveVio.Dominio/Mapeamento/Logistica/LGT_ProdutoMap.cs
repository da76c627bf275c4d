/*
 * Maps the product record field by field: who created and changed it and when, variant settings,
 * prices, tax codes and rates, nutrition amounts and percentages, and links to supplier, brand,
 * unit and hierarchy node. The barcode list is the only collection, and it is loaded but not
 * written through this map.
 */
using SyveVio.Dominio.Entidades.Logistica;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Logistica
{
    /// <summary>
    /// Maps the product master record to "produto". Variants, barcodes, order and pre-sale items
    /// point here through id_produto.
    /// </summary>
    public class LGT_ProdutoMap : ClassMap<LGT_Produto>
    {
        public LGT_ProdutoMap()
        {
            Table("produto");
            // Native lets the database produce the id on insert, so a new product has no usable id
            // until it has been saved.
            Id(x => x.Id_Produto, "id_produto").GeneratedBy.Native();
            Map(x => x.Nome, "nome");
            Map(x => x.Situacao, "situacao");
            Map(x => x.Id_Usuario_Cadastro, "id_usuario_cadastro");
            Map(x => x.Data_Hora_Cadastro, "data_hora_cadastro");
            Map(x => x.Id_Usuario_Alteracao, "id_usuario_alteracao");
            Map(x => x.Data_Hora_Alteracao, "data_hora_alteracao");
            // The variant type and both variant table ids are plain numbers, not references; the
            // variants themselves are produto_variacao rows keyed by id_produto plus id_variacao.
            Map(x => x.Tipo_Variacao, "tipo_variacao");
            Map(x => x.Id_Tabela_Variacao_A, "id_tabela_variacao_a");
            Map(x => x.Id_Tabela_Variacao_B, "id_tabela_variacao_b");
            Map(x => x.Referencia_Interna_Produto, "referencia_interna_produto");
            Map(x => x.Preco_Custo, "preco_custo");
            Map(x => x.Preco_Aquisicao, "preco_aquisicao");
            Map(x => x.Preco_Venda, "preco_venda");
            Map(x => x.Preco_Venda_Atacado, "preco_venda_atacado");
            Map(x => x.Cod_Mercadoria, "cod_mercadoria");
            Map(x => x.Id_Ncm, "id_ncm");
            // PIS and COFINS each have a flag for different taxation, a tax situation id and a
            // rate, while IPI has only the id and the rate.
            Map(x => x.Tributacao_Pis_Diferenciada, "tributacao_pis_diferenciada");
            Map(x => x.Id_Situacao_Tributaria_Pis, "id_situacao_tributaria_pis");
            Map(x => x.Aliquota_Pis, "aliquota_pis");
            Map(x => x.Tributacao_Cofins_Diferenciada, "tributacao_cofins_diferenciada");
            Map(x => x.Id_Situacao_Tributaria_Cofins, "id_situacao_tributaria_cofins");
            Map(x => x.Aliquota_Cofins, "aliquota_cofins");
            Map(x => x.Id_Situacao_Tributaria_Ipi, "id_situacao_tributaria_ipi");
            Map(x => x.Aliquota_Ipi, "aliquota_ipi");
            Map(x => x.Origem_Produto, "origem_produto");
            Map(x => x.Tipo_Item, "tipo_item");
            Map(x => x.Descricao_Porcao, "descricao_porcao");
            // Every nutrient has an amount column and a matching percentual column, so adding a
            // nutrient means mapping both.
            Map(x => x.Valor_Energetico, "valor_energetico");
            Map(x => x.Valor_Energetico_Percentual, "valor_energetico_percentual");
            Map(x => x.Quantidade_Carboidratos, "quantidade_carboidratos");
            Map(x => x.Quantidade_Carboidratos_Percentual, "quantidade_carboidratos_percentual");
            Map(x => x.Quantidade_Proteinas, "quantidade_proteinas");
            Map(x => x.Quantidade_Proteinas_Percentual, "quantidade_proteinas_percentual");
            Map(x => x.Quantidade_Gorduras_Totais, "quantidade_gorduras_totais");
            Map(x => x.Quantidade_Gorduras_Totais_Percentual, "quantidade_gorduras_totais_percentual");
            Map(x => x.Quantidade_Gorduras_Saturadas, "quantidade_gorduras_saturadas");
            Map(x => x.Quantidade_Gorduras_Saturadas_Percentual, "quantidade_gorduras_saturadas_percentual");
            Map(x => x.Quantidade_Gorduras_Trans, "quantidade_gorduras_trans");
            Map(x => x.Quantidade_Gorduras_Trans_Percentual, "quantidade_gorduras_trans_percentual");
            Map(x => x.Quantidade_Fibra_Alimentar, "quantidade_fibra_alimentar");
            Map(x => x.Quantidade_Fibra_Alimentar_Percentual, "quantidade_fibra_alimentar_percentual");
            Map(x => x.Quantidade_Sodio, "quantidade_sodio");
            Map(x => x.Quantidade_Sodio_Percentual, "quantidade_sodio_percentual");
            Map(x => x.Dias_Validade, "dias_validade");
            // Recipe and additional information are free text with no fixed size.
            Map(x => x.Receita, "receita").Length(int.MaxValue);
            Map(x => x.Informacao_Adicional, "informacao_adicional").Length(int.MaxValue);
            Map(x => x.Codigo_Importacao, "codigo_importacao");
            Map(x => x.Mva_Interno, "mva_interno");
            Map(x => x.Mva_Externo, "mva_externo");
            // Only products with this flag are offered on the tab and order screens.
            Map(x => x.Integrar_Tablet, "integrar_tablet");
            Map(x => x.Id_Loja_Virtual, "id_loja_virtual");
            Map(x => x.Percentual_Reducao_BC_Icms, "percentual_reducao_bc_icms");
            // Length 7 matches the seven digits of a CEST code.
            Map(x => x.CEST, "cest").Length(7);
            Map(x => x.Codigo_Anp, "codigo_anp");
            Map(x => x.Enviar_Balanca, "enviar_balanca");

            // By Fluent NHibernate's default these many-to-one links load lazily, so reading a
            // product's supplier, brand or unit may query the database after the product itself.
            References(x => x.Entidade_Fornecedor, "id_entidade_fornecedor");
            References(x => x.Marca_Produto, "id_marca_produto");
            References(x => x.Unidade_Medida, "id_unidade_medida");
            // Points to a hierarchy node whose id is text and is set by the caller rather than
            // generated.
            References(x => x.Hierarquia_Produto, "id_hierarquia_produto");

            // Read side only: each barcode writes its own id_produto through its key.
            HasMany(x => x.ProdutoSinonimos).KeyColumn("id_produto").Inverse();
        }
    }
}
