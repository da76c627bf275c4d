/*
 * Holds the state of the order entry screen: item search and selection, the order's items,
 * customer and delivery address, payment choices and totals, all bound to one view. Customer, city
 * and carrier use the autocomplete classes, imported with using static so they can be named
 * without qualification. The small classes at the end each carry one payment row or one item being
 * discounted, given an observation or classified.
 */
using static DraraTro.Helpers.AutoCompleteHelper;
using System.Collections.Generic;
using System.Web;

namespace DraraTro.Models
{
    public class PedidoCadastroModel : ModelBase
    {
        /// <summary>
        /// Creates every list and the customer, city and observation objects, so binding and views
        /// find them non-null. Transportadora, CodigoBarras, ItemDesconto and UltimaCompra are not
        /// created and start null.
        /// </summary>
        public PedidoCadastroModel()
        {
            Cliente = new ClienteAutoCompleteItem();
            Cidade = new CidadeAutoCompleteItem();
            ListaSelecaoItem = new List<SelecaoItemPedido>();
            ListaItensPedido = new List<SelecaoItemPedido>();
            ListaItensNavegacao = new List<SelecaoItemPedido>();
            ListaInsumos = new List<InsumoModel>();
            ListaMeiosPagamento = new List<SelecaoItemPagamento>();
            ListaOperadorasCartaoCredito = new List<ColletionItem>();
            ListaOperadorasCartaoDebito = new List<ColletionItem>();
            ItemObservacaoPedido = new ItemObservacaoPedido();
            ListaUltimasCompras = new List<PedidoModel>();
            ListaItensDivisao = new List<SelecaoItemPedido>();
            ListaItensClassificacaoPedido = new List<ItemClassificacaoPedido>();
        }

        public int IdPedido { get; set; }
        public string PedidoCliente { get; set; }
        public string PedidoCodigoBusca { get; set; }
        public string PedidoCodigo { get; set; }
        /// <summary>
        /// The quantity to add is text, so it must be parsed before it is applied to an item.
        /// </summary>
        public string QuantidadeAdicao { get; set; }
        public SelecaoItemPedido CodigoBarras { get; set; }
        /// <summary>
        /// The selection, order, navigation and division lists share the SelecaoItemPedido type, so
        /// an entry can move between them without conversion.
        /// </summary>
        public List<SelecaoItemPedido> ListaSelecaoItem { get; set; }
        public List<SelecaoItemPedido> ListaItensPedido { get; set; }
        public List<SelecaoItemPedido> ListaItensNavegacao { get; set; }
        public List<InsumoModel> ListaInsumos { get; set; }
        /// <summary>
        /// Totals, payment value and dates are strings here, so they must be parsed before any
        /// arithmetic or date handling.
        /// </summary>
        public string PedidoTotal { get; set; }
        public string PedidoTotalPago { get; set; }
        public string PedidoTotalSaldo { get; set; }
        public string PedidoTroco { get; set; }

        //AutoComplete de cliente
        public ClienteAutoCompleteItem Cliente { get; set; }

        public string Logradouro { get; set; }
        public string Numero { get; set; }
        public string Bairro { get; set; }
        public string Complemento { get; set; }
        public string Cep { get; set; }
        public CidadeAutoCompleteItem Cidade { get; set; }
        public string DddTelefone { get; set; }
        public string NumeroTelefone { get; set; }
        public string DddCelular { get; set; }
        public string NumeroCelular { get; set; }
        public TransportadoraAutoCompleteItem Transportadora { get; set; }

        public decimal ValorFrete { get; set; }
        public string OperadoraCartao { get; set; }
        public string OperadoraPadraoDebito { get; set; }
        public string OperadoraPadraoCredito { get; set; }
        /// <summary>
        /// These two are public fields, not properties, so any binder or serializer that looks only
        /// at properties skips them. They hold the payment method once as the enum and once as an
        /// int, and nothing here keeps the two equal.
        /// </summary>
        public SyveVio.Dominio.Entidades.Enumerados.MeioPagamento MeioPagamentoPedido;
        public int MeioPagamentoPedidoInt;
        public List<SelecaoItemPagamento> ListaMeiosPagamento { get; set; }
        public int IdPedidoVenda { get; set; }
        public int IdOperadoraCartao { get; set; }
        public int IdIndicadorPagamento { get; set; }
        public string ValorPagamento { get; set; }
        public string TipoIntegracao { get; set; }
        public bool Pago { get; set; }
        public string DataVencimento { get; set; }
        public string DataEntrega { get; set; }
        public int NumeroParcelas { get; set; }
        public string Parcelamento { get; set; }
        public string nomeCompletoItem { get; set; }
        public string valorTecladoNumerico { get; set; }
        public IList<ColletionItem> ListaOperadorasCartaoCredito { get; set; }
        public IList<ColletionItem> ListaOperadorasCartaoDebito { get; set; }
        public decimal PrecoTotalInsumoAdicional { get; set; }
        public string nsu { get; set; }

        public bool LocalEntregaAutomatico { get; set; }
        public int TipoEntregaAutomatica { get; set; }

        public ItemDescontoPedido ItemDesconto { get; set; }
        public bool CodigoBarrasDigitado { get; set; }
        public string CodigoBarrasInformado { get; set; }
        public string Observacao { get; set; }
        public ItemObservacaoPedido ItemObservacaoPedido { get; set; }
        public IList<PedidoModel> ListaUltimasCompras { get; set; }
        public PedidoModel UltimaCompra { get; set; }
        public List<SelecaoItemPedido> ListaItensDivisao { get; set; }
        public List<ItemClassificacaoPedido> ListaItensClassificacaoPedido { get; set; }
    }

    /// <summary>
    /// One payment line, with its id, display name and amount as text.
    /// </summary>
    public class SelecaoItemPagamento
    {
        public int IdPagamento { get; set; }
        public string Nome { get; set; }
        public string Valor { get; set; }
    }

    /// <summary>
    /// Same shape and defaults as ItemDesconto, but keyed by an order item id instead of a comanda
    /// item. It starts in percentage mode with the value flag off.
    /// </summary>
    public class ItemDescontoPedido
    {
        public ItemDescontoPedido()
        {
            DescontoPercentual = true;
            DescontoValor = false;
        }

        public int IdItemPedido { get; set; }
        public string NomeItem { get; set; }
        public string DescricaoItem { get; set; }
        public decimal ValorUnitarioBruto { get; set; }
        public decimal ValorUnitarioLiquido { get; set; }
        public decimal Quantidade { get; set; }
        public decimal Desconto { get; set; }
        public decimal Total { get; set; }
        public bool DescontoPercentual { get; set; }
        public bool DescontoValor { get; set; }

    }

    /// <summary>
    /// Names one order item and holds the observation text entered for it.
    /// </summary>
    public class ItemObservacaoPedido
    {

        public int IdItemPedido { get; set; }
        public string NomeItem { get; set; }
        public string ObservacaoItem { get; set; }
    }


    /// <summary>
    /// Same fields as ItemClassificacao, kept as a separate class for use in the order model.
    /// </summary>
    public class ItemClassificacaoPedido
    {
        public int IdProduto { get; set; }
        public int IdItemClassificacao { get; set; }
        public string DescricaoItemClassificacao { get; set; }
        public bool Marcado { get; set; }
    }
}
