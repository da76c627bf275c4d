/*
 * Maps order-to-invoice links to pedido_venda_nota_fiscal with no surrogate id; the pair
 * id_nota_fiscal and id_pedido_venda is the key, so each pair appears once.
 */
namespace SyveVio.Dominio.Mapeamento.Comercial
{
    using SyveVio.Dominio.Entidade.Comercial;
    using FluentNHibernate.Mapping;

    public class COM_Pedido_Venda_Nota_FiscalMap : ClassMap<COM_Pedido_Venda_Nota_Fiscal>
    {
        public COM_Pedido_Venda_Nota_FiscalMap()
        {
            this.Table("pedido_venda_nota_fiscal");
            
            this.CompositeId()
                .KeyReference(x => x.Nota_Fiscal, "id_nota_fiscal")
                .KeyReference(x => x.Pedido_Venda, "id_pedido_venda");

        }
    }
}
