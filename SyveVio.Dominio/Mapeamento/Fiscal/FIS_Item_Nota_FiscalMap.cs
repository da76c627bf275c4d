/*
 * Maps one fiscal note line onto item_nota_fiscal, keyed by its sequence within the owning
 * Nota_Fiscal. Most quantity, price and tax columns are required fixed-precision decimals, and the
 * later columns are optional. Product and variation ids are written through Produto and
 * Id_Variacao and read back through a read-only Variacao association. Child import-declaration
 * rows share the two key columns and follow the item on save and delete.
 */
using SyveVio.Dominio.Entidade.Fiscal;
using SyveVio.Dominio.Entidades.Logistica;
using static SyveVio.Dominio.Entidades.Enumerados;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Fiscal
{
    public class FIS_Item_Nota_FiscalMap : ClassMap<FIS_Item_Nota_Fiscal>
    {
        public FIS_Item_Nota_FiscalMap()
        {
            Table("item_nota_fiscal");

            // The key is the sequence plus the note reference, so a sequence only has to be unique
            // within one note; this order fixes the column order the one-to-many below must
            // repeat.
            CompositeId()
                .KeyProperty(x => x.Sequencia_Item_Nota_Fiscal, "sequencia_item_nota_fiscal")
                .KeyReference(x => x.Nota_Fiscal, "id_nota_fiscal");

            // Id_Variacao writes the id_variacao column that the Variacao reference also reads,
            // which is why that reference cannot insert or update.
            Map(x => x.Id_Variacao, "id_variacao").Not.Nullable();
            Map(x => x.Codigo_Barras, "codigo_barras").Length(50).Not.Nullable();
            // Quantities keep three decimals: precision 12, scale 3 allows nine integer digits,
            // for example 123456789.125.
            Map(x => x.Quantidade_Secundaria, "quantidade_secundaria").Precision(12).Scale(3).Not.Nullable();
            Map(x => x.Sigla_Unidade_Logistica_Secundaria, "sigla_unidade_logistica_secundaria").Length(20).Not.Nullable();
            Map(x => x.Quantidade_Primaria, "quantidade_primaria").Precision(12).Scale(3).Not.Nullable();
            Map(x => x.Sigla_Unidade_Logistica_Primaria, "sigla_unidade_logistica_primaria").Length(20).Not.Nullable();
            // Unit prices keep six decimals (precision 14, scale 6, eight integer digits), so a
            // price such as 0.123456 is stored without rounding.
            Map(x => x.Valor_Unitario, "valor_unitario").Precision(14).Scale(6).Not.Nullable();
            Map(x => x.Valor_Unitario_Tributavel, "valor_unitario_tributavel").Precision(14).Scale(6).Not.Nullable();
            // Monetary totals use precision 12, scale 2: two decimals and at most ten integer
            // digits.
            Map(x => x.Valor_Total, "valor_total").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Valor_Total_Liquido, "valor_total_liquido").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Valor_Total_Desconto, "valor_total_desconto").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Indicador_Movimentacao, "indicador_movimentacao").Not.Nullable();
            Map(x => x.Valor_Base_Calculo_Icms, "valor_base_calculo_icms").Precision(12).Scale(2).Not.Nullable();
            // Rates use precision 5, scale 2, so the largest storable value is 999.99 and a rate
            // like 18.00 fits exactly.
            Map(x => x.Aliquota_Icms, "aliquota_icms").Precision(5).Scale(2).Not.Nullable();
            Map(x => x.Valor_Icms, "valor_icms").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Valor_Base_Calculo_Icms_St, "valor_base_calculo_icms_st").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Aliquota_Icms_St, "aliquota_icms_st").Precision(5).Scale(2).Not.Nullable();
            Map(x => x.Valor_Icms_St, "valor_icms_st").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Valor_Base_Calculo_Ipi, "valor_base_calculo_ipi").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Aliquota_Ipi, "aliquota_ipi").Precision(5).Scale(2).Not.Nullable();
            Map(x => x.Valor_Ipi, "valor_ipi").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Id_Endereco_Estoque, "id_endereco_estoque");
            Map(x => x.Codigo_Enquadramento_Ipi, "codigo_enquadramento_ipi").Length(3).Not.Nullable();
            Map(x => x.Valor_Base_Calculo_Pis, "valor_base_calculo_pis").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Aliquota_Pis_Percentual, "aliquota_pis_percentual").Precision(5).Scale(2).Not.Nullable();
            Map(x => x.Quantidade_Base_Calculo_Pis, "quantidade_base_calculo_pis").Precision(12).Scale(3).Not.Nullable();
            Map(x => x.Aliquota_Pis_Valor, "aliquota_pis_valor").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Valor_Pis, "valor_pis").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Valor_Base_Calculo_Cofins, "valor_base_calculo_cofins").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Aliquota_Cofins_Percentual, "aliquota_cofins_percentual").Precision(5).Scale(2).Not.Nullable();
            Map(x => x.Quantidade_Base_Calculo_Cofins, "quantidade_base_calculo_cofins").Precision(12).Scale(3).Not.Nullable();
            Map(x => x.Aliquota_Cofins_Valor, "aliquota_cofins_valor").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Valor_Cofins, "valor_cofins").Precision(12).Scale(2).Not.Nullable();
            // Unlike the four required tax situation references below, this situation is a
            // nullable plain id.
            Map(x => x.Id_Situacao_Tributaria_Simples_Nacional, "id_situacao_tributaria_simples_nacional");
            Map(x => x.Aliquota_Icms_Simples_Nacional, "aliquota_icms_simples_nacional").Precision(5).Scale(2).Not.Nullable();
            Map(x => x.Valor_Icms_Simples_Nacional, "valor_icms_simples_nacional").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Valor_Frete, "valor_frete").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Valor_Seguro, "valor_seguro").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Valor_Outras_Despesas_Acessorias, "valor_outras_despesas_acessorias").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Mva, "mva").Precision(5).Scale(2).Not.Nullable();
            Map(x => x.Numero_Serie, "numero_serie").Length(30).Not.Nullable();
            Map(x => x.Informacoes_Adicionais, "informacoes_adicionais").Length(500).Not.Nullable();
            // The columns from here on carry no not-null constraint, and where no length or
            // precision is given, the column shape follows the property type.
            Map(x => x.CEST, "cest").Length(7);
            Map(x => x.Percentual_Red_BC_Icms, "percentual_red_bc_icms").Precision(12).Scale(3);
            Map(x => x.Pedido_Codigo, "pedido_codigo");
            Map(x => x.Pedido_Sequencia_Item, "pedido_sequencia_item");
            Map(x => x.Aliquota_Interestadual_Icms_St, "aliquota_interestadual_icms_st");
            // Import-tax amounts use precision 13, scale 2, one integer digit more than the other
            // money columns.
            Map(x => x.Valor_Base_Calculo_Ii, "valor_base_calculo_ii").Precision(13).Scale(2);
            Map(x => x.Valor_Despesas_Aduaneiras_Ii, "valor_despesas_aduaneiras_ii").Precision(13).Scale(2);
            Map(x => x.Valor_Ii, "valor_ii").Precision(13).Scale(2);
            Map(x => x.Valor_Iof, "valor_iof").Precision(13).Scale(2);
            // The enum itself serves as the custom type, and null is explicitly allowed.
            Map(x => x.Indicador_Escala, "indicador_escala").CustomType<IndicadorEscala>().Nullable();
            Map(x => x.Cnpj_Fabricante, "cnpj_fabricante");
            Map(x => x.Codigo_Beneficio_Fiscal, "codigo_beneficio_fiscal");
            Map(x => x.Hash_Md5, "hash_md5");
            Map(x => x.Percentual_Fundo_Pobreza, "percentual_fundo_pobreza");
            Map(x => x.Valor_Fundo_Pobreza, "valor_fundo_pobreza");
            Map(x => x.Valor_Bc_Fundo_Pobreza, "valor_bc_fundo_pobreza");
            Map(x => x.Percentual_Fundo_Pobreza_St, "percentual_fundo_pobreza_st");
            Map(x => x.Valor_Fundo_Pobreza_St, "valor_fundo_pobreza_st");
            Map(x => x.Valor_Bc_Fundo_Pobreza_St, "valor_bc_fundo_pobreza_st");
            Map(x => x.Percentual_Fundo_Pobreza_Ret, "percentual_fundo_pobreza_ret");
            Map(x => x.Valor_Fundo_Pobreza_Ret, "valor_fundo_pobreza_ret");
            Map(x => x.Valor_Bc_Fundo_Pobreza_Ret, "valor_bc_fundo_pobreza_ret");

            // Variacao spans id_produto and id_variacao, which Produto and Id_Variacao already
            // write, and a column cannot be writable through two mappings. This association is
            // therefore read-only and never cascades, so change those two members, not Variacao.
            References(x => x.Variacao).Columns("id_produto", "id_variacao").Cascade.None().Not.Update().Not.Insert().ReadOnly();
            // Produto owns writes to id_produto and must not be null.
            References(x => x.Produto, "id_produto").Not.Nullable();
            References(x => x.Nop, "id_nop").Not.Nullable();
            References(x => x.Situacao_Tributaria_Icms, "id_situacao_tributaria_icms").Not.Nullable();
            References(x => x.Situacao_Tributaria_Pis, "id_situacao_tributaria_pis").Not.Nullable();
            References(x => x.Situacao_Tributaria_Ipi, "id_situacao_tributaria_ipi").Not.Nullable();
            References(x => x.Situacao_Tributaria_Cofins, "id_situacao_tributaria_cofins").Not.Nullable();

            // The key columns follow the composite id order. Inverse leaves the child rows to
            // write their own keys, and AllDeleteOrphan saves and deletes them with the item and
            // removes any dropped from the collection.
            HasMany(x => x.ItensNotaFiscalDeclaracaoImportacao).KeyColumns.Add("sequencia_item_nota_fiscal", "id_nota_fiscal").Cascade.AllDeleteOrphan().Inverse();
        }
    }
}
