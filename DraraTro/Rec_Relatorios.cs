using System.IO;

namespace DraraTro
{
    /// <summary>
    /// The report definitions (.rdlc) embedded from Relatorios/, by file name.
    /// </summary>
    public class Rec_Relatorios
    {
        /// <summary>
        /// Sector ticket: the items of one sector with the tab (or order), table, sector, client,
        /// users, notes and time as parameters; rows of dts_itens (MV_ItensSetores).
        /// </summary>
        public static byte[] ItensSetor { get { return Ler("ItensSetor"); } }

        /// <summary>
        /// The tab's bill: the branch (dts_estabelecimento), the items (dts_itens) and the totals.
        /// </summary>
        public static byte[] comp_fechamento_comanda { get { return Ler("comp_fechamento_comanda"); } }

        /// <summary>
        /// The delivery receipt: branch, order and customer (dts_pedido), the subreports PedidoProduto
        /// (itensPedido) and PedidoFatura (faturaPedido), freight and change.
        /// </summary>
        public static byte[] comp_fechamento_pedido { get { return Ler("comp_fechamento_pedido"); } }

        /// <summary>
        /// The receipt's items: rows of dts_sub_produto (MV_Item_Pedido).
        /// </summary>
        public static byte[] itensPedido { get { return Ler("itensPedido"); } }

        /// <summary>
        /// The receipt's payments: rows of dts_fatura_pedido (MV_Fatura_Pedido).
        /// </summary>
        public static byte[] faturaPedido { get { return Ler("faturaPedido"); } }

        private static byte[] Ler(string nome)
        {
            using (Stream recurso = typeof(Rec_Relatorios).Assembly.GetManifestResourceStream("DraraTro.Relatorios." + nome + ".rdlc"))
            using (var memoria = new MemoryStream())
            {
                recurso.CopyTo(memoria);
                return memoria.ToArray();
            }
        }
    }
}
