/*
 * Maps the tax-rule entity to the regra_tributacao table, with a key generated by the database on
 * insert and a required name of at most 40 characters.
 */
using SyveVio.Dominio.Entidade.Fiscal;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Fiscal
{
    public class FIS_Regra_TributacaoMap : ClassMap<FIS_Regra_Tributacao>
    {
        public FIS_Regra_TributacaoMap()
        {
            Table("regra_tributacao");

            Id(x => x.Id_Regra_Tributacao, "id_regra_tributacao").GeneratedBy.Native();

            Map(x => x.Nome, "nome").Length(40).Not.Nullable();
            
        }
    }
}
