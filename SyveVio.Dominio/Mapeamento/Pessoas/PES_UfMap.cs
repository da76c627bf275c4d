using FluentNHibernate.Mapping;
using SyveVio.Dominio.Entidades.Pessoas;

namespace SyveVio.Dominio.Mapeamento.Pessoas
{
    /// <summary>
    /// Maps a state to "uf". The two-letter code is the key, which is the value cities hold in
    /// their "uf" column.
    /// </summary>
    public class PES_UfMap : ClassMap<PES_Uf>
    {
        public PES_UfMap()
        {
            Table("uf");
            // The code is natural, so it must be set before saving.
            Id(x => x.Uf, "uf").GeneratedBy.Assigned().Length(2);
            Map(x => x.Nome, "nome").Length(80);
            Map(x => x.Id_Ibge, "id_ibge").Length(8);
            Map(x => x.FundoPobreza, "fundo_pobreza");

            References(x => x.Pais, "id_pais");
        }
    }
}
