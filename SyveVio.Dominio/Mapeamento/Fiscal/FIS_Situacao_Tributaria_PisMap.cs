/*
 * Maps the PIS situation entity to situacao_tributaria_pis with a required 3-character code and a
 * 120-character name. Because the key is Assigned, code must supply Id_Situacao_Tributaria_Pis
 * before saving, since no value is generated.
 */
using SyveVio.Dominio.Entidade.Fiscal;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Fiscal
{
    public class FIS_Situacao_Tributaria_PisMap : ClassMap<FIS_Situacao_Tributaria_Pis>
    {
        public FIS_Situacao_Tributaria_PisMap()
        {
            Table("situacao_tributaria_pis");

            Id(x => x.Id_Situacao_Tributaria_Pis, "id_situacao_tributaria_pis").GeneratedBy.Assigned();

            Map(x => x.Codigo_Situacao_Tributaria_Pis, "codigo_situacao_tributaria_pis").Length(3).Not.Nullable();
            Map(x => x.Nome, "nome").Length(120).Not.Nullable();
        }
    }
}
