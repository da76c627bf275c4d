/*
 * Maps the ICMS situation entity to situacao_tributaria_icms. The key is Assigned and must be set
 * by code before saving. Its code column allows only 2 characters, one fewer than the PIS, COFINS
 * and IPI codes.
 */
using SyveVio.Dominio.Entidade.Fiscal;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Fiscal
{
    public class FIS_Situacao_Tributaria_IcmsMap : ClassMap<FIS_Situacao_Tributaria_Icms>
    {
        public FIS_Situacao_Tributaria_IcmsMap()
        {
            Table("situacao_tributaria_icms");

            Id(x => x.Id_Situacao_Tributaria_Icms, "id_situacao_tributaria_icms").GeneratedBy.Assigned();

            Map(x => x.Codigo_Situacao_Tributaria, "codigo_situacao_tributaria").Length(2).Not.Nullable();
            Map(x => x.Nome, "nome").Length(60).Not.Nullable();
        }
    }
}
