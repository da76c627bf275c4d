/*
 * Maps brand fields one to one onto columns of marca_produto, with the id generated by the
 * database; products point to a brand through their id_marca_produto column.
 */
using SyveVio.Dominio.Entidades.Logistica;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Logistica
{
    /// <summary>
    /// Maps a product brand to "marca_produto".
    /// </summary>
    public class LGT_Marca_ProdutoMap : ClassMap<LGT_Marca_Produto>
    {
        public LGT_Marca_ProdutoMap()
        {
            Table("marca_produto");
            Id(x => x.Id_Marca_Produto, "id_marca_produto").GeneratedBy.Native();
            Map(x => x.Nome, "nome");
            Map(x => x.Marca_Propria, "marca_propria");
            Map(x => x.Cod_Marca, "cod_marca");
            Map(x => x.Id_Loja_Virtual, "id_loja_virtual");
        }
    }
}
