/*
 * Maps the COFINS situation entity to situacao_tributaria_cofins with a required 3-character code
 * and a 120-character name. The key is Assigned, so NHibernate never generates it and code must
 * set Id_Situacao_Tributaria_Cofins before saving.
 */
using SyveVio.Dominio.Entidade.Fiscal;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Fiscal
{
    public class FIS_Situacao_Tributaria_CofinsMap : ClassMap<FIS_Situacao_Tributaria_Cofins>
    {
        public FIS_Situacao_Tributaria_CofinsMap()
        {
            Table("situacao_tributaria_cofins");

            Id(x => x.Id_Situacao_Tributaria_Cofins, "id_situacao_tributaria_cofins").GeneratedBy.Assigned();

            Map(x => x.Codigo_Situacao_Tributaria_Cofins, "codigo_situacao_tributaria_cofins").Length(3).Not.Nullable();
            Map(x => x.Nome, "nome").Length(120).Not.Nullable();
        }
    }
}
