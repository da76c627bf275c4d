/*
 * Holds one date tied to a sales order. Equals keeps base behaviour; the hash XORs the date with
 * the order id, so Pedido_Venda must be set before hashing.
 */
using System;

namespace SyveVio.Dominio.Entidade.Comercial
{
    public class COM_Data_Pagamento_Pedido_Venda : IEntidade
    {
        public virtual COM_Pedido_Venda Pedido_Venda { get; set; }
        public virtual DateTime Data { get; set; }

        public override bool Equals(object obj)
        {
            return
                base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return
                Data.GetHashCode()
                    ^
                Pedido_Venda.Id_Pedido_Venda.GetHashCode();
        }
    }
}
