using SyveVio.Dominio.Entidade.Logistica;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Logistica
{
    /// <summary>
    /// Maps an ingredient or add-on of a product to "produto_insumo". The key is the product, the
    /// ingredient product and the ingredient's variant, all plain ids.
    /// </summary>
    public class LGT_Produto_InsumoMap : ClassMap<LGT_Produto_Insumo>
    {
        public LGT_Produto_InsumoMap()
        {
            Table("produto_insumo");
            CompositeId().KeyProperty(x => x.Id_Produto, "id_produto")
                .KeyProperty(x => x.Id_Produto_Insumo, "id_produto_insumo")
                .KeyProperty(x => x.Id_Variacao_Insumo, "id_variacao_insumo");

            Map(x => x.Quantidade, "quantidade");
            // The screens list only rows whose type is not 0.
            Map(x => x.TipoInsumo, "tipo_insumo");
            Map(x => x.PermiteMultiplo, "permite_multiplo");
        }
    }
}
