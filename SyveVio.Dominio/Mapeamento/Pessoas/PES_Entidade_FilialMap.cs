/*
 * Maps the entidade_filial link table under a database-generated key. Each row pairs one entidade
 * with one filial through two many-to-one foreign keys.
 */
using FluentNHibernate.Mapping;
using SyveVio.Dominio.Entidade.Pessoas;
using SyveVio.Dominio.Entidades.Pessoas;

namespace SyveVio.Dominio.Mapeamento.Pessoas
{
    public class PES_Entidade_FilialMap : ClassMap<PES_Entidade_Filial>
    {
        public PES_Entidade_FilialMap()
        {
            Table("entidade_filial");
            Id(x => x.Id_Entidade_Filial, "id_entidade_filial").GeneratedBy.Native();
            References(x => x.Entidade, "id_entidade");
            References(x => x.Filial, "id_filial");
        }
    }
}
