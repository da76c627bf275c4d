using static DraraTro.Helpers.AutoCompleteHelper;
using System.Collections.Generic;

namespace DraraTro.Models
{
    /// <summary>
    /// The tab screen: the tab, its seller, table, items, menu navigation and totals. Lists,
    /// users, client, table and the item being edited start non-null; CodigoBarras starts null.
    /// </summary>
    public class ComandaModel : ModelBase
    {
        public ComandaModel()
        {
            Cliente = new ClienteAutoCompleteItem();
            Mesa = new MesaComanda();
            Vendedor = new UsuarioVendedor();
            VendedorCancelamento = new UsuarioVendedor();
            ItemDesconto = new ItemDesconto();
            ItemObservacao = new ItemObservacao();
            ListaComandaItens = new List<ItemComanda>();
            ListaInsumos = new List<InsumoModel>();
            ListaItensClassificacao = new List<ItemClassificacao>();
            ListaSelecaoItem = new List<SelecaoItemPedido>();
            ListaItensNavegacao = new List<SelecaoItemPedido>();
            ListaItensDivisao = new List<SelecaoItemPedido>();
        }

        public int ComandaId { get; set; }
        public string ComandaCodigo { get; set; }
        public string ComandaCodigoBusca { get; set; }
        public string ComandaCliente { get; set; }
        public string ComandaVendedor { get; set; }
        public bool ComandaConcluida { get; set; }
        /// <summary>
        /// Tells AutenticarVendedor that the credentials are those of the user who cancels.
        /// </summary>
        public bool CancelarComanda { get; set; }

        public ClienteAutoCompleteItem Cliente { get; set; }
        public MesaComanda Mesa { get; set; }
        public UsuarioVendedor Vendedor { get; set; }
        public UsuarioVendedor VendedorCancelamento { get; set; }

        public SelecaoItemPedido CodigoBarras { get; set; }
        public bool CodigoBarrasDigitado { get; set; }
        public string CodigoBarrasInformado { get; set; }

        public string QuantidadeAdicao { get; set; }
        public string NomeCompletoItem { get; set; }
        public decimal PrecoTotalInsumoAdicional { get; set; }
        public int IdUltimoItemAdicionado { get; set; }
        public string Observacao { get; set; }

        public ItemDesconto ItemDesconto { get; set; }
        public ItemObservacao ItemObservacao { get; set; }

        public List<ItemComanda> ListaComandaItens { get; set; }
        public List<InsumoModel> ListaInsumos { get; set; }
        public List<ItemClassificacao> ListaItensClassificacao { get; set; }
        public List<SelecaoItemPedido> ListaSelecaoItem { get; set; }
        public List<SelecaoItemPedido> ListaItensNavegacao { get; set; }
        public List<SelecaoItemPedido> ListaItensDivisao { get; set; }

        public byte[] LogoEmpresa { get; set; }

        public decimal ComandaTotal { get; set; }
        public decimal ComandaDesconto { get; set; }
        public decimal ComandaLiquido { get; set; }
        public decimal ComandaTaxaServico { get; set; }
        public decimal PorcentagemTaxaServico { get; set; }

        public bool loginInicial { get; set; }
        public bool habilitarControleMesas { get; set; }
        public bool gerarNumeroComandas { get; set; }
    }

    /// <summary>
    /// The tab's table. Id is the table's id once loaded, but the code the user types when it is
    /// chosen (SalvarMesaComanda looks the table up by code); CodigoMesa is the table's code.
    /// </summary>
    public class MesaComanda
    {
        public short Id { get; set; }
        public short CodigoMesa { get; set; }
    }
}
