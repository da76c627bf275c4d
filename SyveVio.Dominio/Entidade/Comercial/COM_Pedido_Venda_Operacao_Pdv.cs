/*
 * Links a sales order to a point-of-sale operation. Equals and GetHashCode both rest on the two
 * ids, so two separate link objects with the same operation id and order id count as equal and
 * hash alike.
 */
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidade.Comercial
{
    public class COM_Pedido_Venda_Operacao_Pdv : IEntidade
    {
        public virtual COM_Pedido_Venda Pedido_Venda { get; set; }
        public virtual PDV_Operacao_Pdv Operacao { get; set; }

        public override bool Equals(object obj)
        {
            // Any object that is not a link gives false; a null Operacao or Pedido_Venda on either
            // side throws.
            var outro = obj as COM_Pedido_Venda_Operacao_Pdv;
            return
                outro != null && outro.Operacao.Id_Operacao == Operacao.Id_Operacao && outro.Pedido_Venda.Id_Pedido_Venda == Pedido_Venda.Id_Pedido_Venda;
        }

        public override int GetHashCode()
        {
            return
                Operacao.Id_Operacao.GetHashCode()
                    ^
                Pedido_Venda.Id_Pedido_Venda.GetHashCode();
        }
    }
}
