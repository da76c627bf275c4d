/*
 * Serves as the filter form of an order list and also as one row of it, since ListaPedidos holds
 * nested PedidoModel rows. Read-only properties turn the delivery, order and print states into
 * label text and CSS classes. The two small classes at the end are value/description options for
 * the situation dropdowns.
 */
using static SyveVio.Dominio.Entidades.Enumerados;
using System;
using System.Collections.Generic;
using System.Web;

namespace DraraTro.Models
{
    public class PedidoModel : ModelBase
    {
        /// <summary>
        /// Both situation strings default to "0" and every list starts empty; the two enums start
        /// at their zero value.
        /// </summary>
        public PedidoModel()
        {
            ListaPedidos = new List<PedidoModel>();
            SituacaoEntregaStr = "0";
            SituacoesEntrega = new List<SituacaoEntrega>();
            SituacaoPedidoStr = "0";
            SituacoesPedido = new List<SituacaoPedido>();
            ListaItens = new List<SelecaoItemPedido>();
        }
        /// <summary>
        /// Each row is itself a PedidoModel, so every row also carries its own empty lists.
        /// </summary>
        public List<PedidoModel> ListaPedidos { get; set; }
        public int IdPedido { get; set; }
        public int Nsu { get; set; }
        public int IdCliente { get; set; }
        public string NomeCliente { get; set; }
        public string DataHoraGeracao { get; set; }
        public string DataHoraGeracaoFin { get; set; }
        public string DataEntrega { get; set; }
        public string DataEntregaFin { get; set; }
        public string SituacaoEntregaStr { get; set; }
        public List<SituacaoEntrega> SituacoesEntrega { get; set; }

        /// <summary>
        /// Virtual, so a subclass can supply the state; SituacaoEstilo reads it on each call.
        /// </summary>
        public virtual SituacaoEntregaPedido SituacaoEntregaEnum { get; set; }


        /// <summary>
        /// Maps the delivery state to label classes, e.g. Entregue gives "label label-info". Any
        /// value not listed returns "label-primary" on its own.
        /// </summary>
        public string SituacaoEstilo
        {
            get
            {
                switch (SituacaoEntregaEnum)
                {
                    case SituacaoEntregaPedido.EmSeparacao :
                        return "label label-primary";
                    case SituacaoEntregaPedido.AguardandoEntrega:
                        return "label label-success";
                    case SituacaoEntregaPedido.Entregue:
                        return "label label-info";
                    default:
                        return "label-primary";
                }
            }
        }


        public string SituacaoPedidoStr { get; set; }
        public List<SituacaoPedido> SituacoesPedido { get; set; }

        public virtual SituacaoPedidoVenda SituacaoPedidoEnum { get; set; }


        /// <summary>
        /// Six order states each get a different label class, e.g. Faturado gives "label
        /// label-danger". Unlisted values return "label-primary" on its own.
        /// </summary>
        public string SituacaoEstiloPedido
        {
            get
            {
                switch (SituacaoPedidoEnum)
                {
                    case SituacaoPedidoVenda.EmCadastramento:
                        return "label label-primary";
                    case SituacaoPedidoVenda.Finalizado:
                        return "label label-success";
                    case SituacaoPedidoVenda.Cancelado:
                        return "label label-info";
                    case SituacaoPedidoVenda.Bloqueado:
                        return "label label-warning";
                    case SituacaoPedidoVenda.Faturado:
                        return "label label-danger";
                    case SituacaoPedidoVenda.Liberado:
                        return "label label-default";
                    default:
                        return "label-primary";
                }
            }
        }

        public bool SituacaoImpressao { get; set; }
        /// <summary>
        /// True reads as "Impresso" and false as "Pendente"; SituacaoImpressaoEstilo pairs them
        /// with success and danger labels.
        /// </summary>
        public string SituacaoImpressaoString {
            get
            {
                if(SituacaoImpressao == true)
                {
                    return "Impresso";
                }
                return "Pendente";
            }
        }
        public string SituacaoImpressaoEstilo
        {
            get
            {
                if (SituacaoImpressao == true)
                {
                    return "label label-success";
                }
                return "label label-danger";
            }
        }
        public string ValorPedido { get; set; }
        public int IdTransportadora { get; set; }
        public string NomeTransportadora { get; set; }
        public int EntregaCodigoBusca { get; set; }
        public bool PodeExcluir { get; set; }
        public OrigemPedidoVenda Origem { get; set; }
        public string MotivoCancelamento { get; set; }

        public string Observacao { get; set; }
        /// <summary>
        /// Parses DataHoraGeracao on each read with the current culture and returns day, full month
        /// name and year. A null or unparsable value makes this getter throw.
        /// </summary>
        public string getDataHoraGeracao { get {
                return DateTime.Parse(DataHoraGeracao).ToString("dd MMMM yyyy");
            } }

        public IList<SelecaoItemPedido> ListaItens { get; set; }
    }

    /// <summary>
    /// Value/description pair for a delivery situation option; SituacaoPedido below has the same
    /// shape for order situations.
    /// </summary>
    public class SituacaoEntrega
    {
        public string Valor { get; set; }
        public string Descricao { get; set; }
    }

    public class SituacaoPedido
    {
        public string Valor { get; set; }
        public string Descricao { get; set; }
    }
}
