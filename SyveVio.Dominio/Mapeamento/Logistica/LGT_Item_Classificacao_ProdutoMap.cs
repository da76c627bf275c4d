using SyveVio.Dominio.Entidades.Logistica;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Logistica
{
    /// <summary>
    /// Maps one choice of a product classification to "item_classificacao_produto". The tab and
    /// order screens show its description next to the item notes.
    /// </summary>
    public class LGT_Item_Classificacao_ProdutoMap : ClassMap<LGT_Item_Classificacao_Produto>
    {
        public LGT_Item_Classificacao_ProdutoMap()
        {
            Table("item_classificacao_produto");
            Id(x => x.Id_Item, "id_item").GeneratedBy.Native();
            Map(x => x.Descricao, "descricao");
            Map(x => x.Inativo, "inativo");

            References(x => x.Classificacao, "id_classificacao");
        }
    }
}
