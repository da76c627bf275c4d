/*
 * Maps the import-declaration record of an invoice item to its table with FluentNHibernate, tying
 * it to one invoice item through a two-column key and owning a collection of addition rows that
 * are saved and deleted along with it.
 */
using SyveVio.Dominio.Entidade.Fiscal;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Fiscal
{
    public class FIS_Item_Nota_Fiscal_Declar_ImportMap : ClassMap<FIS_Item_Nota_Fiscal_Declar_Import>
    {
        public FIS_Item_Nota_Fiscal_Declar_ImportMap()
        {
            Table("item_nota_fiscal_declar_import");
			// Native lets the database dialect choose identity or sequence generation, so the id
			// is set only after insert.
			Id(x => x.Id_Item_Nota_Fiscal_Declar_Import, "id_item_nota_fiscal_declar_import").GeneratedBy.Native();

            // The two columns must follow the order of the referenced item's composite identifier,
            // or NHibernate joins on swapped values.
            References(x => x.Item_Nota_Fiscal)
                .Columns("sequencia_item_nota_fiscal", "id_nota_fiscal")
                .Not.Nullable();

            Map(x => x.Numero_Doc_Importacao,   "numero_doc_importacao").Length(50);
            Map(x => x.Data_Registro_Doc,       "data_registro_doc");
            Map(x => x.Local_Desembaraco,       "local_desembaraco");
            Map(x => x.Uf_Desembaraco,          "uf_desembaraco");
            Map(x => x.Data_Desembaraco_Adu,    "data_desembaraco_adu");
            Map(x => x.Via_Transporte_Inter,    "via_transporte_inter");
            Map(x => x.Valor_Afrmm,             "valor_afrmm");
            Map(x => x.Tipo_Intermediario,      "tipo_intermediario");
            Map(x => x.Cnpj_Adquirente,         "cnpj_adquirente");
            Map(x => x.Uf_Terceiro,             "uf_terceiro");
            Map(x => x.Codigo_Exportador,       "codigo_exportador");

            // Being inverse, this collection never writes the key column; each child's own
            // reference does. AllDeleteOrphan deletes a child row once it is removed from the
            // collection.
            HasMany(x => x.ItensNotaFiscalDeclaracaoImportacaoAdi)
                .KeyColumn("id_item_nota_fiscal_declar_import")
                .Cascade.AllDeleteOrphan()
                .Inverse();
        }
    }
}
