/*
 * Maps each payment date of a sales order to data_pagamento_pedido_venda, keyed by the date plus
 * the order id, so one order cannot repeat a date.
 */
using FluentNHibernate.Mapping;
using NHibernate.Type;

namespace SyveVio.Dominio.Mapeamento.Comercial
{
    using SyveVio.Dominio.Entidade.Comercial;
    using SyveVio.Dominio.Entidades.Sistema;

    public class COM_Data_Pagamento_Pedido_VendaMap : ClassMap<COM_Data_Pagamento_Pedido_Venda>
    {
        public COM_Data_Pagamento_Pedido_VendaMap()
        {
            Table("data_pagamento_pedido_venda");
            CompositeId().KeyProperty(x => x.Data, "data")
                .KeyReference(x => x.Pedido_Venda, "id_pedido_venda");
        }
    }
}
