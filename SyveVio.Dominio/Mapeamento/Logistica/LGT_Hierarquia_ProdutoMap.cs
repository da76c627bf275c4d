using SyveVio.Dominio.Entidades.Logistica;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Logistica
{
    /// <summary>
    /// Maps a node of the product hierarchy (the menu of the tab and order screens) to
    /// "hierarquia_produto". Ids are text, and a null parent marks a top-level node.
    /// </summary>
    public class LGT_Hierarquia_ProdutoMap : ClassMap<LGT_Hierarquia_Produto>
    {
        public LGT_Hierarquia_ProdutoMap()
        {
            Table("hierarquia_produto");
            // The text id is set by the caller.
            Id(x => x.Id_Hierarquia_Produto, "id_hierarquia_produto").GeneratedBy.Assigned();
            Map(x => x.Nome, "nome");
            // A plain column, not a reference: the screens compare it with ids as text.
            Map(x => x.Id_Hierarquia_Produto_Pai, "id_hierarquia_produto_pai");
            Map(x => x.Sequencia, "sequencia");
            Map(x => x.Id_Loja_Virtual, "id_loja_virtual");
            Map(x => x.Situacao_Loja_Virtual, "situacao_loja_virtual");
            Map(x => x.Cor_Padrao_Hierarquia, "cor_padrao_hierarquia").Length(80);
            Map(x => x.Cor_Padrao_Texto_Hierarquia, "cor_padrao_texto_hierarquia").Length(80);
            Map(x => x.Quantidade_Partes, "quantidade_partes");
            Map(x => x.Integrar, "integrar");

            References(x => x.LocalImpressao, "id_local_impressao");
            // The sector whose board and printer receive the items of this node.
            References(x => x.Setor, "id_setor");
        }
    }
}
