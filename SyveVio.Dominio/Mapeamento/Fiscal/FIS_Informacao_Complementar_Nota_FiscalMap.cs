/*
 * Maps free-text complementary information for a fiscal note, with a database-generated key and a
 * required link to its Nota_Fiscal.
 */
using SyveVio.Dominio.Entidade.Fiscal;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Fiscal
{
    public class FIS_Informacao_Complementar_Nota_FiscalMap : ClassMap<FIS_Informacao_Complementar_Nota_Fiscal>
    {
        public FIS_Informacao_Complementar_Nota_FiscalMap()
        {
            Table("informacao_complementar_nota_fiscal");

            Id(x => x.Id_Informacao_Complementar, "id_informacao_complementar").GeneratedBy.Native();

            // The text column is sized to 5000 characters and cannot be null.
            Map(x => x.Texto, "texto").Length(5000).Not.Nullable();

            References(x => x.Nota_Fiscal, "id_nota_fiscal").Not.Nullable();
        }
    }
}
