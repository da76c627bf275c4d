using SyveVio.Dominio.Entidades.Logistica;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Logistica
{
    /// <summary>
    /// Maps a stock location to "local_estoque". The key is the branch id plus the location id,
    /// so location numbers repeat from branch to branch.
    /// </summary>
    public class LGT_Local_EstoqueMap : ClassMap<LGT_Local_Estoque>
    {
        public LGT_Local_EstoqueMap()
        {
            Table("local_estoque");
            CompositeId().KeyProperty(x => x.Id_Filial, "id_filial")
                .KeyProperty(x => x.Id_Local_Estoque, "id_local_estoque");

            Map(x => x.Nome, "nome");
            Map(x => x.Cfg_Controlar_Enderecos, "cfg_controlar_enderecos");
            Map(x => x.Cfg_Niveis_Endereco, "cfg_niveis_endereco");
            Map(x => x.Cfg_Aceita_Negativo, "cfg_aceita_negativo");
        }
    }
}
