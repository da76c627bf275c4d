/*
 * Links a sales order to a fiscal note. Equals and GetHashCode both rest on the two ids, so two
 * separate link objects with the same order id and note id count as equal and hash alike.
 */
using SyveVio.Dominio.Entidade.Fiscal;

namespace SyveVio.Dominio.Entidade.Comercial
{
    public class COM_Pedido_Venda_Nota_Fiscal : IEntidade
    {
        public virtual COM_Pedido_Venda Pedido_Venda { get; set; }
        public virtual FIS_Nota_Fiscal Nota_Fiscal { get; set; }

        public override bool Equals(object obj)
        {
            // Any object that is not a link gives false; a null Nota_Fiscal or Pedido_Venda on
            // either side throws.
            var outro = obj as COM_Pedido_Venda_Nota_Fiscal;
            return
                outro != null && outro.Nota_Fiscal.Id_Nota_Fiscal == Nota_Fiscal.Id_Nota_Fiscal && outro.Pedido_Venda.Id_Pedido_Venda == Pedido_Venda.Id_Pedido_Venda;
        }

        public override int GetHashCode()
        {
            return
                Nota_Fiscal.Id_Nota_Fiscal.GetHashCode()
                    ^
                Pedido_Venda.Id_Pedido_Venda.GetHashCode();
        }
    }
}
