using SyveVio.Dominio.Entidades.Logistica;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Logistica
{
    /// <summary>
    /// Maps the link of a product to a classification choice to "produto_classificacao".
    /// </summary>
    public class LGT_Produto_ClassificacaoMap : ClassMap<LGT_Produto_Classificacao>
    {
        public LGT_Produto_ClassificacaoMap()
        {
            Table("produto_classificacao");
            Id(x => x.Id_Produto_Classificacao, "id_produto_classificacao").GeneratedBy.Native();

            References(x => x.Produto, "id_produto");
            References(x => x.Classificacao, "id_classificacao");
            References(x => x.Item_Classificacao, "id_item_classificacao");
        }
    }
}
