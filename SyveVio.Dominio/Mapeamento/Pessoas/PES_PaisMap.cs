using FluentNHibernate.Mapping;
using SyveVio.Dominio.Entidades.Pessoas;

namespace SyveVio.Dominio.Mapeamento.Pessoas
{
    /// <summary>
    /// Maps a country to "pais"; states point here through id_pais.
    /// </summary>
    public class PES_PaisMap : ClassMap<PES_Pais>
    {
        public PES_PaisMap()
        {
            Table("pais");
            Id(x => x.Id_Pais, "id_pais").GeneratedBy.Native();
            Map(x => x.Nome, "nome").Length(80);
            Map(x => x.Id_Ibge, "id_ibge").Length(8);
        }
    }
}
