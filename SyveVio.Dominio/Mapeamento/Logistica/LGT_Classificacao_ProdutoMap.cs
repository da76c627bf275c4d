using SyveVio.Dominio.Entidades.Logistica;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Logistica
{
    /// <summary>
    /// Maps a product classification header to
    /// "classificacao_produto". Its choices live in "item_classificacao_produto".
    /// </summary>
    public class LGT_Classificacao_ProdutoMap : ClassMap<LGT_Classificacao_Produto>
    {
        public LGT_Classificacao_ProdutoMap()
        {
            Table("classificacao_produto");
            Id(x => x.Id_Classificacao, "id_classificacao").GeneratedBy.Native();
            Map(x => x.Descricao, "descricao");
            Map(x => x.Inativo, "inativo");
        }
    }
}
