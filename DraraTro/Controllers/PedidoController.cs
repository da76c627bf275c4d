/*
 * Serves the order ("delivery") screens: a list page with filters, a cancel action, the order
 * entry page and the autocomplete lookups that the entry form calls. Page actions build a model,
 * fill it through private helpers and hand it to the view as a JSON string. POST actions take the
 * same model back from the browser, change or refill it, and return it serialized again. Failures
 * do not become HTTP errors: exception messages are put into the model's ListaErros for the page
 * to show. Every database read and write goes through the shared repositorio field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using static SyveVio.Dominio.Entidades.Enumerados;
using DraraTro.Helpers;
using DraraTro.Models;
using SyveVio.Framework.Repositorio;
using SyveVio.Dominio;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidade.Comercial;
using SyveVio.Dominio.Entidades.Sistema;
using static DraraTro.Helpers.AutoCompleteHelper;

namespace DraraTro.Controllers
{
    [Authorize]
    public partial class PedidoController : Controller
    {
        public bool loginInicial;
        public bool habilitarControleMesas;

        private int localEntregaAutomaticoDelivery;
        #region Atributos Publicos

        public int IdPedido
        {
            get;
            set;
        }

        public decimal ValorTotalPedido
        {
            get;
            set;
        }

        private int IdPedidoVendaNovo;

        #endregion Atributos Publicos

        [AuthorizeAttribute]
        public ActionResult Pedido()
        {
            repositorio.RepositorioSession.Close();
            // The date fields start at today, so the first listing shows only orders generated
            // today and due today. The generation dates use the culture's default ToString, and
            // ListarPedidos parses them back with DateTime.Parse under the same culture.
            var pedidoModel = new PedidoModel()
            {
                DataHoraGeracao = DateTime.Today.ToString(),
                DataHoraGeracaoFin = DateTime.Today.ToString(),
                DataEntrega = DateTime.Today.ToString("dd/MM/yyyy"),
                DataEntregaFin = DateTime.Today.ToString("dd/MM/yyyy"),

                // verificar se o usuário pode excluir os deliverys
                PodeExcluir = repositorio.Consulta<SIS_Permissao_Acesso_Perfil_Usuario>(x => x.Id_Perfil_Usuario == usuarioLogado.Id_Perfil_Usuario && x.Id_Permissao_Acesso.Equals("14.5")).ToList().Count > 0
            };

            // Filling the status lists before the query means the dropdowns are present even if
            // the query below fails.
            CarregarSituacoesEntrega(pedidoModel);
            CarregarSituacoesPedido(pedidoModel);

            CarregarConfiguracoes();
            try
            {
                // The JsonResult is thrown away; the call is only used because it fills
                // pedidoModel.ListaPedidos in place. ConsultarPedidos already catches errors from
                // ListarPedidos, so this catch only sees failures outside that call.
                ConsultarPedidos(pedidoModel);
            }
            catch (Exception ex)
            {
                pedidoModel.ListaErros.Add(ex.Message);
            }

            string pedidoModelJson = JsonHelper.ConverterParaJson(pedidoModel);
            // The second argument is the master name, left empty. The JSON string is passed as the
            // view's model, so the page reads the model as serialized text rather than as a typed
            // object.
            return View("Pedido", string.Empty, pedidoModelJson);
        }

        [HttpPost]
        public JsonResult ConsultarPedidos(PedidoModel pPedidoModel)
        {
            try
            {
                // Any parse or query failure in ListarPedidos turns into a message in ListaErros.
                // The model is still returned with whatever ListaPedidos held when the error
                // happened.
                ListarPedidos(pPedidoModel);
            }
            catch (Exception ex)
            {
                pPedidoModel.ListaErros.Add(ex.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pPedidoModel));
        }

        private void ListarPedidos(PedidoModel pedidoModel)
        {
            short situacaoEntrega;
            short situacaoPedido;

            // Replaced on every call, so a posted model never keeps stale rows from an earlier
            // search.
            pedidoModel.ListaPedidos = new List<PedidoModel>();

            // A null date string falls back to today, but a malformed one makes DateTime.Parse
            // throw, and that message reaches the user through the caller's catch.
            DateTime dataHoraGeracao = pedidoModel.DataHoraGeracao != null ? DateTime.Parse(pedidoModel.DataHoraGeracao) : DateTime.Today;
            DateTime dataHoraGeracaoFin = pedidoModel.DataHoraGeracaoFin != null ? DateTime.Parse(pedidoModel.DataHoraGeracaoFin) : DateTime.Today;

            DateTime dataEntrega = pedidoModel.DataEntrega != null ? DateTime.Parse(pedidoModel.DataEntrega) : DateTime.Today;
            DateTime dataEntregaFin = pedidoModel.DataEntregaFin != null ? DateTime.Parse(pedidoModel.DataEntregaFin) : DateTime.Today;

            // An empty or non-numeric value becomes 0. 0 means "no filter", which matches the "0"
            // entry added first by CarregarSituacoesEntrega and CarregarSituacoesPedido.
            situacaoEntrega = short.TryParse(pedidoModel.SituacaoEntregaStr, out situacaoEntrega) ? situacaoEntrega : (short)0;
            situacaoPedido = short.TryParse(pedidoModel.SituacaoPedidoStr, out situacaoPedido) ? situacaoPedido : (short)0;

            string nomeCliente = pedidoModel.NomeCliente != null ? pedidoModel.NomeCliente : "";

            // Only the date ranges are applied in the repository query; both are inclusive. The
            // query keeps at most the 200 newest orders by generation time. Every filter below
            // runs in memory on those rows, so a search can return fewer rows even when older
            // orders would match.
            List<COM_Pedido_Venda> listaPedidos = repositorio.Consulta<COM_Pedido_Venda>(x => (x.Data_Hora_Geracao.Date >= dataHoraGeracao && x.Data_Hora_Geracao.Date <= dataHoraGeracaoFin) && (x.Data_Previsao_Entrega_Final >= dataEntrega && x.Data_Previsao_Entrega_Final <= dataEntregaFin)).OrderByDescending(x => x.Data_Hora_Geracao).Take(200).ToList();

            if (situacaoEntrega > 0)
            {
                listaPedidos = listaPedidos.Where(x => (short)x.Situacao_Entrega == situacaoEntrega).ToList();
            }

            if (situacaoPedido > 0)
            {
                listaPedidos = listaPedidos.Where(x => x.Situacao == situacaoPedido).ToList();
            }

            if (!string.IsNullOrEmpty(nomeCliente))
            {
                // Case-insensitive substring match: "sil" finds "Silva" because both sides are
                // upper-cased before Contains.
                listaPedidos = listaPedidos.Where(x => x.Entidade_Cliente.Nome.ToUpper().Contains(nomeCliente.ToUpper())).ToList();
            }

            // If IdCliente does not load an entity, the filter is skipped and the list stays as it
            // was instead of becoming empty.
            if (pedidoModel.IdCliente > 0)
            {
                PES_Entidade cliente = repositorio.Retorna<PES_Entidade>(pedidoModel.IdCliente);
                if (cliente != null)
                {
                    listaPedidos = listaPedidos.Where(x => x.Entidade_Cliente == cliente).ToList();
                }
            }

            foreach (COM_Pedido_Venda pedidoVenda in listaPedidos)
            {
                // Runs once per listed order, before that order's fields are read into the row
                // model.
                repositorio.Atualizar(pedidoVenda);
                PedidoModel itemPedidoModel = new PedidoModel();
                itemPedidoModel.IdPedido = pedidoVenda.Id_Pedido_Venda;
                itemPedidoModel.Nsu = pedidoVenda.Nsu;
                itemPedidoModel.IdCliente = pedidoVenda.Entidade_Cliente.Id_Entidade;
                itemPedidoModel.NomeCliente = pedidoVenda.Entidade_Cliente.Nome;
                itemPedidoModel.SituacaoEntregaStr = EnumHelper.RetornaDescricaoDoEnumerado(pedidoVenda.Situacao_Entrega, typeof(SituacaoEntregaPedido));
                itemPedidoModel.SituacaoEntregaEnum = pedidoVenda.Situacao_Entrega;
                // Situacao is stored as a short, so it is cast to SituacaoPedidoVenda to get both
                // the description and the enum value for the row.
                itemPedidoModel.SituacaoPedidoStr = EnumHelper.RetornaDescricaoDoEnumerado((SituacaoPedidoVenda)pedidoVenda.Situacao, typeof(SituacaoPedidoVenda));
                itemPedidoModel.SituacaoPedidoEnum = (SituacaoPedidoVenda)pedidoVenda.Situacao;
                itemPedidoModel.DataHoraGeracao = pedidoVenda.Data_Hora_Geracao.ToString("dd/MM/yy HH:mm");
                itemPedidoModel.DataEntrega = pedidoVenda.Data_Previsao_Entrega_Final.ToString("dd/MM/yy");
                itemPedidoModel.Valor = pedidoVenda.ValorTotalPedido.ToString();
        	    itemPedidoModel.SituacaoImpressao = pedidoVenda.Situacao_Impressao;
        	    itemPedidoModel.Origem = pedidoVenda.Origem_Pedido_Venda;

                // The cancellation reason is only copied when the cancellation status is
                // CanceladoOperacao; for any other status MotivoCancelamento stays unset.
                if(pedidoVenda.Situacao_Cancelamento == (int)SituacaoCancelamento.CanceladoOperacao) {
        		    itemPedidoModel.MotivoCancelamento = pedidoVenda.Motivo_Cancelamento;
        		}
        		
                // When an order has no carrier, the client's id and name are put in the carrier
                // columns, so those columns are never left blank.
                if (pedidoVenda.Entidade_Transportadora != null)
                {
                    itemPedidoModel.IdTransportadora = pedidoVenda.Entidade_Transportadora.Id_Entidade;
                    itemPedidoModel.NomeTransportadora = pedidoVenda.Entidade_Transportadora.Nome;
                }
                else
                {
                    itemPedidoModel.IdTransportadora = pedidoVenda.Entidade_Cliente.Id_Entidade;
                    itemPedidoModel.NomeTransportadora = pedidoVenda.Entidade_Cliente.Nome;
                }
                pedidoModel.ListaPedidos.Add(itemPedidoModel);
            }
        }

        /// <summary>
        /// Builds the delivery-status dropdown: first a "0" entry for all statuses, then one entry
        /// per SituacaoEntregaPedido item. The item ID is turned into the string value that
        /// ListarPedidos parses back to a short.
        /// </summary>
        private void CarregarSituacoesEntrega(PedidoModel pedidoModel)
        {
            SituacaoEntrega situacaoEntrega = new SituacaoEntrega();
            situacaoEntrega.Valor = "0";
            situacaoEntrega.Descricao = "(todas as situações)";
            pedidoModel.SituacoesEntrega.Add(situacaoEntrega);

            foreach (ItemEnumerado item in EnumHelper.RetornaListaDeItensDoEnumerado(typeof(SituacaoEntregaPedido)))
            {
                SituacaoEntrega situacao = new SituacaoEntrega();
                situacao.Valor = item.ID.ToString();
                situacao.Descricao = item.Descricao;
                pedidoModel.SituacoesEntrega.Add(situacao);
            }
        }

        /// <summary>
        /// Same layout as CarregarSituacoesEntrega, but for SituacaoPedidoVenda. The IDs posted
        /// back are compared with COM_Pedido_Venda.Situacao in ListarPedidos.
        /// </summary>
        private void CarregarSituacoesPedido(PedidoModel pedidoModel)
        {
            SituacaoPedido situacaoPedido = new SituacaoPedido();
            situacaoPedido.Valor = "0";
            situacaoPedido.Descricao = "(todas as situações)";
            pedidoModel.SituacoesPedido.Add(situacaoPedido);

            foreach (ItemEnumerado item in EnumHelper.RetornaListaDeItensDoEnumerado(typeof(SituacaoPedidoVenda)))
            {
                SituacaoPedido situacao = new SituacaoPedido();
                situacao.Valor = item.ID.ToString();
                situacao.Descricao = item.Descricao;
                pedidoModel.SituacoesPedido.Add(situacao);
            }
        }

        /// <summary>
        /// The posted model is sent back unchanged on success. On failure, earlier errors are
        /// cleared so only this cancellation's message is shown.
        /// </summary>
        [HttpPost]
        public JsonResult CancelarPedido(PedidoModel pPedidoModel, int IdPedido)
        {
            try
            {
                CancelarPedido(IdPedido);
            }
            catch (Exception ex)
            {
                pPedidoModel.ListaErros.Clear();
                pPedidoModel.ListaErros.Add(ex.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pPedidoModel));
        }

        /// <summary>
        /// Throws on an id of zero or less, or on an id that loads nothing. The caller turns either
        /// case into an error message. Only Situacao is set to Cancelado before saving; other
        /// fields of the order are left alone.
        /// </summary>
        private void CancelarPedido(int idPedido)
        {
            if (idPedido <= 0)
            {
                throw new Exception("Não foi possível localizar o pedido, pois o código é inválido");
            }

            COM_Pedido_Venda pedido = repositorio.Retorna<COM_Pedido_Venda>(idPedido);

            if (pedido == null)
            {
                throw new Exception("Não foi possível localizar o pedido");
            }

            pedido.Situacao = (short)SituacaoPedidoVenda.Cancelado;

            repositorio.Salva(pedido);
        }

        [AuthorizeAttribute]
        public ActionResult PedidoCadastro()
        {
            repositorio.RepositorioSession.Close();
            // The due date is 30 days after today's local date, and the delivery date is today's
            // date in UTC, formatted dd/MM/yyyy. The quantity and card settings start as strings
            // ("1", "-1"), the way the form exchanges them.
            PedidoCadastroModel pedidocadastroModel = new PedidoCadastroModel()
            {
                DataVencimento = DateTime.Today.AddDays(30).ToString(),
                DataEntrega = DateTime.UtcNow.Date.ToString("dd/MM/yyyy"),
                ExibirTecladoNumerico = false,
                ModoOperacaoTecladoNumerico = "1",
                QuantidadeAdicao = "1",
                OperadoraPadraoDebito = "-1",
                OperadoraPadraoCredito = "-1"
            };

            CarregarOperadorasCartao(pedidocadastroModel);

            // Set after CarregarOperadorasCartao, so whatever that call put in OperadoraCartao is
            // replaced with "-1" when the page opens.
            pedidocadastroModel.OperadoraCartao = "-1";
            pedidocadastroModel.NumeroParcelas = 1;

            // Totals start as "0,00" (comma as decimal separator), the same text the form shows
            // before any item or payment is added.
            pedidocadastroModel.PedidoTotal = "0,00";
            pedidocadastroModel.PedidoTotalSaldo = "0,00";
            pedidocadastroModel.PedidoTotalPago = "0,00";
            pedidocadastroModel.PedidoTroco = "0,00";
            SIS_Usuario usuario = UsuarioHelper.UsuarioLogado;
            PES_Filial filial = repositorio.Retorna<PES_Filial>(usuario.Filial_Trabalho.Id_Filial);

            CarregarConfiguracoes();

            string pedidocadastroModelJson = JsonHelper.ConverterParaJson(pedidocadastroModel);
            return View("PedidoCadastro", string.Empty, pedidocadastroModelJson);
        }

        [HttpPost]
        public JsonResult CarregarDadosPedido(PedidoCadastroModel pPedidoCadastroModel)
        {
            try
            {
                // Runs before the order lookup, so whatever it puts in the model is kept even when
                // the order is not found or cannot be edited.
                ListarHierarquiasPai(pPedidoCadastroModel);

                COM_Pedido_Venda pedido = repositorio.Retorna<COM_Pedido_Venda>(pPedidoCadastroModel.IdPedido);

                if (pedido == null)
                {
                    // IdPedido is reset to 0 so the returned model no longer refers to an order
                    // that does not exist.
                    pPedidoCadastroModel.IdPedido = 0;
                    throw new Exception("Delivery não localizado");
                }

                // Only orders still in EmCadastramento can be loaded for editing. For any other
                // status the model comes back with just the error message and the data filled
                // before this check.
                if (pedido.Situacao != (short)SituacaoPedidoVenda.EmCadastramento)
                {
                    throw new Exception("Somente deliverys em situação de 'em cadastramento' podem ser alterados.");
                }

                ClienteAutoCompleteItem cliente = new ClienteAutoCompleteItem();
                cliente.Id = pedido.Entidade_Cliente.Id_Entidade;
                cliente.Nome = pedido.Entidade_Cliente.Nome;
                cliente.Telefone = pedido.Entidade_Cliente.Fone1_Numero;
                pPedidoCadastroModel.Cliente = cliente;

                // When the client has no city, an empty CidadeAutoCompleteItem is still assigned,
                // so the form always gets a city object.
                CidadeAutoCompleteItem cidade = new CidadeAutoCompleteItem();

                if (pedido.Entidade_Cliente.Cidade != null)
                {
                    cidade.Id = pedido.Entidade_Cliente.Cidade.Id_Cidade;
                    cidade.Nome = pedido.Entidade_Cliente.Cidade.Nome;
                }
                pPedidoCadastroModel.Cidade = cidade;

                pPedidoCadastroModel.Logradouro = pedido.Logradouro_Cliente_Orcamento;
                pPedidoCadastroModel.Numero = pedido.Numero_Endereco_Cliente_Orcamento;
                pPedidoCadastroModel.Bairro = pedido.Bairro_Cliente_Orcamento;
                pPedidoCadastroModel.Complemento = pedido.Complemento_Cliente_Orcamento;
                pPedidoCadastroModel.Cep = pedido.Cep_Cliente_Orcamento;
                pPedidoCadastroModel.DddTelefone = pedido.Entidade_Cliente.Fone1_Ddd;
                pPedidoCadastroModel.NumeroTelefone = pedido.Entidade_Cliente.Fone1_Numero;
                pPedidoCadastroModel.DddCelular = pedido.Entidade_Cliente.Celular_Ddd;
                pPedidoCadastroModel.NumeroCelular = pedido.Entidade_Cliente.Celular_Numero;
                // The nsu field is filled with the order's id, not with its Nsu column.
                pPedidoCadastroModel.nsu = pedido.Id_Pedido_Venda.ToString();
                pPedidoCadastroModel.DataEntrega = pedido.Data_Previsao_Entrega_Final.ToString();

                decimal total = 0;
                // The total is rebuilt from the items as unit price times quantity. Example: 12.50
                // × 2 = 25.00 and 5.00 × 1.5 = 7.50 give 32.50. Prices and totals use "n2" and
                // quantities "n3", so the decimal separator follows the current culture.
                foreach (COM_Item_Pedido_Venda itemPedido in repositorio.Consulta<COM_Item_Pedido_Venda>(x => x.Pedido_Venda.Id_Pedido_Venda == pedido.Id_Pedido_Venda).ToList())
                {
                    SelecaoItemPedido item = new SelecaoItemPedido();
                    item.SequenciaItem = itemPedido.Sequencia_Item;
                    item.IdProduto = itemPedido.Produto.Id_Produto.ToString();
                    item.NomeItem = itemPedido.Produto.Nome;
                    item.Preco = itemPedido.Valor_Unitario.ToString("n2");
                    item.PrecoTotal = (itemPedido.Valor_Unitario * itemPedido.QuantidadeItem).ToString("n2");
                    item.Quantidade = itemPedido.QuantidadeItem.ToString("n3");
                    total += itemPedido.Valor_Unitario * itemPedido.QuantidadeItem;
                    pPedidoCadastroModel.ListaItensPedido.Add(item);
                }
                pPedidoCadastroModel.PedidoTotal = total.ToString("n2");

                decimal saldo = 0;
                decimal totalPago = 0;
                foreach (COM_Pagamento_Pedido_Venda meioPagamento in repositorio.Consulta<COM_Pagamento_Pedido_Venda>(x => x.Pedido_Venda.Id_Pedido_Venda == pedido.Id_Pedido_Venda).ToList())
                {
                    SelecaoItemPagamento meioPag = new SelecaoItemPagamento();
                    meioPag.IdPagamento = meioPagamento.Id_Pagamento_Pedido_Venda;
                    meioPag.Nome = EnumHelper.RetornaDescricaoDoEnumerado(meioPagamento.Meio_Pagamento, typeof(MeioPagamento));
                    meioPag.Valor = meioPagamento.Valor_Pagamento.ToString("n2");
                    totalPago += meioPagamento.Valor_Pagamento;
                    pPedidoCadastroModel.ListaMeiosPagamento.Add(meioPag);
                }

                // Only one of the two outputs is set. With total 32.50 and paid 20.00, the saldo
                // of 12.50 goes to PedidoTotalSaldo. With paid 40.00, the saldo is -7.50, so
                // change of 7.50 goes to PedidoTroco and PedidoTotalSaldo keeps its posted value.
                // An exact payment sets a change of 0,00.
                saldo = total - totalPago;
                if (saldo > 0)
                {
                    pPedidoCadastroModel.PedidoTotalSaldo = saldo.ToString("n2");
                }
                else
                {
                    saldo = totalPago - total;
                    pPedidoCadastroModel.PedidoTroco = saldo.ToString("n2");
                }
                pPedidoCadastroModel.PedidoTotalPago = totalPago.ToString("n2");
            }
            catch (Exception ex)
            {
                // The search code is cleared along with earlier errors, so the form drops the code
                // it failed to load.
                pPedidoCadastroModel.PedidoCodigoBusca = "";
                pPedidoCadastroModel.ListaErros.Clear();
                pPedidoCadastroModel.ListaErros.Add(ex.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pPedidoCadastroModel));
        }

        /// <summary>
        /// Client autocomplete by name. An empty term returns one item with Id -1 and "Não
        /// localizado" without querying. Otherwise up to 20 active entities whose name contains the
        /// term are returned.
        /// </summary>
        [HttpPost]
        public JsonResult ConsultaAC_Clientes(string parametros)
        {
            IList<ClienteAutoCompleteItem> listaClientes = new List<ClienteAutoCompleteItem>();

            if (string.IsNullOrEmpty(parametros))
            {
                listaClientes.Add(new ClienteAutoCompleteItem()
                {
                    Id = -1,
                    Nome = "Não localizado",
                });

                return Json(JsonHelper.ConverterParaJson(listaClientes));
            }

            foreach(PES_Entidade cliente in repositorio.Consulta<PES_Entidade>(x => x.Nome.Contains(parametros) && x.Ativo == true).Take(20).ToList())
            {
                ClienteAutoCompleteItem clienteAutoComplete = new ClienteAutoCompleteItem();

                clienteAutoComplete.Id = cliente.Id_Entidade;
                clienteAutoComplete.Nome = cliente.Nome;
                // Joins both phone numbers as "(ddd) number ou (ddd) number". A missing part
                // leaves its slot empty instead of removing it.
                clienteAutoComplete.Telefone = string.Format("({0}) {1} ou ({2}) {3}", cliente.Fone1_Ddd, cliente.Fone1_Numero, cliente.Celular_Ddd, cliente.Celular_Numero);

                listaClientes.Add(clienteAutoComplete);
            }

            // When nothing matches, one item is returned that carries only the typed text as Nome
            // and no Id, so the form can keep the typed name.
            if (listaClientes.Count <= 0)
            {
                ClienteAutoCompleteItem clienteAutoComplete = new ClienteAutoCompleteItem();
                clienteAutoComplete.Nome = parametros;

                listaClientes.Add(clienteAutoComplete);
            }

            return Json(JsonHelper.ConverterParaJson(listaClientes));
        }

        /// <summary>
        /// Phone autocomplete. The term matches a substring of any of six phone fields (main,
        /// mobile and business area codes and numbers), and only active entities are returned, up
        /// to 20.
        /// </summary>
        [HttpPost]
        public JsonResult ConsultaAC_ClientesFone(string parametros)
        {
            IList<ClienteAutoCompleteItem> listaClientes = new List<ClienteAutoCompleteItem>();

            if (string.IsNullOrEmpty(parametros))
            {
                listaClientes.Add(new ClienteAutoCompleteItem()
                {
                    Id = -1,
                    Nome = "Não localizado",
                });
        
                return Json(JsonHelper.ConverterParaJson(listaClientes));
            }

            foreach(PES_Entidade cliente in repositorio.Consulta<PES_Entidade>(x => (x.Fone1_Ddd.Contains(parametros) || (x.Fone1_Numero.Contains(parametros) || x.Celular_Ddd.Contains(parametros) || x.Celular_Numero.Contains(parametros) || x.Fone_Comercial_Ddd.Contains(parametros) || x.Fone_Comercial_Numero.Contains(parametros))) && x.Ativo == true).Take(20).ToList())
            {
                ClienteAutoCompleteItem clienteAutoComplete = new ClienteAutoCompleteItem();

                clienteAutoComplete.Id = cliente.Id_Entidade;
                clienteAutoComplete.Nome = cliente.Nome;
                clienteAutoComplete.Telefone = string.Format("({0}) {1} ou ({2}) {3}", cliente.Fone1_Ddd, cliente.Fone1_Numero, cliente.Celular_Ddd, cliente.Celular_Numero);

                listaClientes.Add(clienteAutoComplete);
            }

            // With no match, the typed digits come back in Telefone and Nome is empty, the reverse
            // of the name search's fallback.
            if (listaClientes.Count <= 0)
            {
                ClienteAutoCompleteItem clienteAutoComplete = new ClienteAutoCompleteItem();
                clienteAutoComplete.Nome = "";
                clienteAutoComplete.Telefone = parametros;
                listaClientes.Add(clienteAutoComplete);
            }

            return Json(JsonHelper.ConverterParaJson(listaClientes));
        }

        /// <summary>
        /// City autocomplete by substring of the name, up to 20 results. Unlike the client
        /// searches, no match returns an empty list with no fallback item.
        /// </summary>
        [HttpPost]
        public JsonResult ConsultaAC_Cidades(string parametros)
        {
            IList<CidadeAutoCompleteItem> listaCidades = new List<CidadeAutoCompleteItem>();

            if (string.IsNullOrEmpty(parametros))
            {
                listaCidades.Add(new CidadeAutoCompleteItem()
                {
                    Id = -1,
                    Nome = "Não localizado",
                });

                return Json(JsonHelper.ConverterParaJson(listaCidades));
            }

            foreach(PES_Cidade cidade in repositorio.Consulta<PES_Cidade>(x => x.Nome.Contains(parametros)).Take(20).ToList())
            {
                CidadeAutoCompleteItem cidadeAutoComplete = new CidadeAutoCompleteItem();

                cidadeAutoComplete.Id = cidade.Id_Cidade;
                cidadeAutoComplete.Nome = cidade.Nome;

                listaCidades.Add(cidadeAutoComplete);
            }

            return Json(JsonHelper.ConverterParaJson(listaCidades));
        }

        /// <summary>
        /// Carrier autocomplete. It matches the name like the client search but keeps only entities
        /// with Flag_Transportadora set, up to 20, and does not filter on Ativo. No match returns
        /// an empty list.
        /// </summary>
        [HttpPost]
        public JsonResult ConsultaAC_Transportadoras(string parametros)
        {
            IList<TransportadoraAutoCompleteItem> listaTransportadora = new List<TransportadoraAutoCompleteItem>();

            if (string.IsNullOrEmpty(parametros))
            {
                listaTransportadora.Add(new TransportadoraAutoCompleteItem()
                {
                    Id = -1,
                    Nome = "Não localizado",
                });

                return Json(JsonHelper.ConverterParaJson(listaTransportadora));
            }

            foreach (PES_Entidade transportadora in repositorio.Consulta<PES_Entidade>(x => x.Nome.Contains(parametros) && x.Flag_Transportadora == true).Take(20).ToList())
            {
                TransportadoraAutoCompleteItem transportadoraAutoComplete = new TransportadoraAutoCompleteItem();

                transportadoraAutoComplete.Id = transportadora.Id_Entidade;
                transportadoraAutoComplete.Nome = transportadora.Nome;

                listaTransportadora.Add(transportadoraAutoComplete);
            }

            return Json(JsonHelper.ConverterParaJson(listaTransportadora));
        }
    }
}
