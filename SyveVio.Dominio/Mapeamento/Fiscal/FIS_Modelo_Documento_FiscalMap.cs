/*
 * Maps fiscal document models onto modelo_documento_fiscal, with a database-generated key, a
 * two-character code, a name and an abbreviation, plus flags for whether items are held and
 * issuing is allowed.
 */
using SyveVio.Dominio.Entidade.Fiscal;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Fiscal
{
    public class FIS_Modelo_Documento_FiscalMap : ClassMap<FIS_Modelo_Documento_Fiscal>
    {
        public FIS_Modelo_Documento_FiscalMap()
        {
            Table("modelo_documento_fiscal");

            Id(x => x.Id_Modelo_Documento_Fiscal, "id_modelo_documento_fiscal").GeneratedBy.Native();

            // The code is limited to two characters, and the abbreviation is limited to four.
            Map(x => x.Codigo_Modelo_Documento_Fiscal, "codigo_modelo_documento_fiscal").Length(2).Not.Nullable();
            Map(x => x.Nome, "nome").Length(60).Not.Nullable();
            Map(x => x.Sigla, "sigla").Length(4).Not.Nullable();
            Map(x => x.Possui_Itens, "possui_itens").Not.Nullable();
            Map(x => x.Permite_Emissao, "permite_emissao").Not.Nullable();
        }
    }
}
