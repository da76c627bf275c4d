/*
 * Maps FIS_Cfop onto the cfop table with a name and a description.
 */
using SyveVio.Dominio.Entidade.Fiscal;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Fiscal
{
    public class FIS_CfopMap : ClassMap<FIS_Cfop>
    {
        public FIS_CfopMap()
        {
            Table("cfop");

            // Assigned means the database generates nothing, so Id_Cfop must be set before saving.
            Id(x => x.Id_Cfop, "id_cfop").GeneratedBy.Assigned();

            Map(x => x.Nome, "nome").Length(40).Not.Nullable();
            Map(x => x.Descricao, "descricao").Length(512).Not.Nullable();
        }
    }
}
