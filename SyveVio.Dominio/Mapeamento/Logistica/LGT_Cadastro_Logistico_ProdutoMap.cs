using SyveVio.Dominio.Entidades.Logistica;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Logistica
{
    /// <summary>
    /// Maps a logistic unit of a product to "cadastro_logistico_produto". The key is the product
    /// id plus the unit code, so a product lists each unit once.
    /// </summary>
    public class LGT_Cadastro_Logistico_ProdutoMap : ClassMap<LGT_Cadastro_Logistico_Produto>
    {
        public LGT_Cadastro_Logistico_ProdutoMap()
        {
            Table("cadastro_logistico_produto");
            CompositeId().KeyProperty(x => x.Id_Produto, "id_produto")
                .KeyProperty(x => x.Sigla_Unidade_Logistica, x => x.ColumnName("sigla_unidade_logistica").Length(20));

            Map(x => x.Multiplicador, "multiplicador");
            Map(x => x.Inativo, "inativo");

            References(x => x.UnidadeMedida, "id_unidade_medida");
        }
    }
}
