using SyveVio.Dominio.Entidades.Logistica;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Logistica
{
    /// <summary>
    /// Maps an addressed position inside a stock location to "endereco_estoque". Order variant
    /// lines point here through id_endereco_estoque.
    /// </summary>
    public class LGT_Endereco_EstoqueMap : ClassMap<LGT_Endereco_Estoque>
    {
        public LGT_Endereco_EstoqueMap()
        {
            Table("endereco_estoque");
            Id(x => x.Id_Endereco_Estoque, "id_endereco_estoque").GeneratedBy.Native();
            Map(x => x.Id_Filial, "id_filial");
            Map(x => x.Descricao, "descricao");
            Map(x => x.Id_Local_Estoque, "id_local_estoque");
            Map(x => x.Codigo_Composto, "codigo_composto");
            Map(x => x.Nivel1, "nivel1");
            Map(x => x.Nivel2, "nivel2");
            Map(x => x.Nivel3, "nivel3");
            Map(x => x.Nivel4, "nivel4");
            Map(x => x.Nivel5, "nivel5");
            Map(x => x.Inativo, "inativo");

            // Both references reuse the columns of Id_Filial and Id_Local_Estoque, so they are
            // only read; the ids above are what gets written.
            References(x => x.Filial, "id_filial").ReadOnly();
            References(x => x.LocalEstoque).Columns("id_filial", "id_local_estoque").ReadOnly();
        }
    }
}
