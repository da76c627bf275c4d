/*
 * Maps a link row in pedido_venda_operacao_pdv whose only identity is the pair of foreign keys to
 * Operacao and Pedido_Venda; it has no other columns.
 */
using SyveVio.Dominio.Entidade.Comercial;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Comercial
{
    public class COM_Pedido_Venda_Operacao_PdvMap : ClassMap<COM_Pedido_Venda_Operacao_Pdv>
    {
        public COM_Pedido_Venda_Operacao_PdvMap()
        {
            Table("pedido_venda_operacao_pdv");

            CompositeId()
                .KeyReference(x => x.Operacao, "id_operacao")
                .KeyReference(x => x.Pedido_Venda, "id_pedido_venda");
        }
    }
}
