/*
 * Maps each addition row of an import declaration, with its addition number, sequence, foreign
 * manufacturer code, discount and drawback number, to its own table.
 */
using SyveVio.Dominio.Entidade.Fiscal;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Fiscal
{
    public class FIS_Item_Nota_Fiscal_Declar_Import_AdiMap : ClassMap<FIS_Item_Nota_Fiscal_Declar_Import_Adi>
    {
        public FIS_Item_Nota_Fiscal_Declar_Import_AdiMap()
        {
            Table("item_nota_fiscal_declar_import_adi");
            Id(x => x.Id_Item_Nota_Fiscal_Declar_Import_Adi, "id_item_nota_fiscal_declar_import_adi").GeneratedBy.Native();

            // The same column the parent collection uses as its key. Since that collection is
            // inverse, a child must have this reference set before saving, or the non-null
            // constraint rejects it.
            References(x => x.Item_Nota_Fiscal_Declar_Import, "id_item_nota_fiscal_declar_import").Not.Nullable();

            Map(x => x.Numero_Adicao, "numero_adicao");
            Map(x => x.Numero_Seq_Adicao, "numero_seq_adicao");
            Map(x => x.Codigo_Fab_Estrangeiro, "codigo_fab_estrangeiro");
            Map(x => x.Valor_Desconto_Di, "valor_desconto_di");
            Map(x => x.Numero_Draw, "numero_draw");
        }
    }
}
