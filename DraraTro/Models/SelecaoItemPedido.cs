namespace DraraTro.Models
{
    /// <summary>
    /// One item line: a menu entry, an order item or a part of a split item, on the order and the
    /// tab screens. Quantity, price and total are strings for display; PrecoTotalDecimal is the
    /// numeric total.
    /// </summary>
    public class SelecaoItemPedido
    {
        public int Id { get; set; }
        public string NomeItem { get; set; }

        public string DescricaoItem { get; set; }

        /// <summary>
        /// Position of the item within the order.
        /// </summary>
        public int SequenciaItem { get; set; }

        public string SequenciaAgrupamento { get; set; }

        public string IdHierarquiaPai { get; set; }

        public string IdHierarquia { get; set; }

        public string IdProduto { get; set; }

        public string IdVariacao { get; set; }

        public string Quantidade { get; set; }

        public string Preco { get; set; }

        public string PrecoTotal { get; set; }

        public decimal PrecoTotalDecimal { get; set; }

        public string CorFundo { get; set; }

        public string CorFonte { get; set; }

        public bool PossuiCasasDecimais { get; set; }

        public bool ProdutoInsumo { get; set; }

        public string Codigo { get; set; }
        /// <summary>
        /// Number of parts the item is split into; 0 when it is not divided.
        /// </summary>
        public int Quantidade_Partes { get; set; }
        public string Observacao { get; set; }
    }
}
