/*
 * The key id_balanca is generated by the database (Native), so a new scale gets its id when saved;
 * descricao, url and codigo keep default column lengths.
 */
using SyveVio.Dominio.Entidades.Sistema;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Sistema
{
    /// <summary>
    /// Maps a scale device to "balancas".
    /// </summary>
    public class SIS_BalancasMap : ClassMap<SIS_Balancas>
    {
        public SIS_BalancasMap()
        {
            this.Table("balancas");
            this.Id(x => x.Id_Balanca, "id_balanca").GeneratedBy.Native();
            this.Map(x => x.Descricao, "descricao");
            this.Map(x => x.Url, "url");
            this.Map(x => x.Codigo, "codigo");
        }
    }
}
