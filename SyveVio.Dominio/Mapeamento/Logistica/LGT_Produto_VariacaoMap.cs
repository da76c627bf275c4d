using SyveVio.Dominio.Entidades.Logistica;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Logistica
{
    /// <summary>
    /// Maps a product variant to "produto_variacao". The key is the product plus the variant
    /// number, the same two columns (id_produto, id_variacao) that order, pre-sale and invoice
    /// items use to point here.
    /// </summary>
    public class LGT_Produto_VariacaoMap : ClassMap<LGT_Produto_Variacao>
    {
        public LGT_Produto_VariacaoMap()
        {
            Table("produto_variacao");
            CompositeId().KeyReference(x => x.Produto, "id_produto")
                .KeyProperty(x => x.Id_Variacao, "id_variacao");

            Map(x => x.Nome, "nome");
            Map(x => x.Situacao, "situacao");
            Map(x => x.Id_Item_Tabela_Variacao_A, "id_item_tabela_variacao_a");
            Map(x => x.Id_Item_Tabela_Variacao_B, "id_item_tabela_variacao_b");
            Map(x => x.Referencia_Interna_Variacao, "referencia_interna_variacao");
            Map(x => x.Nome_Variacao_A, "nome_variacao_a");
            Map(x => x.Nome_Variacao_B, "nome_variacao_b");
            Map(x => x.Estoque_Critico, "estoque_critico");
            Map(x => x.Estoque_Inicial, "estoque_inicial");
            Map(x => x.Cod_Importacao, "cod_importacao");
            Map(x => x.Integracao_Loja_Virtual, "integracao_loja_virtual");
            Map(x => x.Situacao_Loja_Virtual, "situacao_loja_virtual");
            Map(x => x.Id_Loja_Virtual, "id_loja_virtual");

            // Read side only: the barcode rows carry both key columns of their variant.
            HasMany(x => x.ProdutoSinonimos).KeyColumns.Add("id_produto", "id_variacao").Inverse();
        }
    }
}
