/*
 * Serves JSON actions for the sales-order screen: removing a grouped product, loading a client's
 * recent finished or invoiced orders, repeating one of them, building a print model, splitting a
 * unit across several items, reading a scale record and printing. Each action receives the posted
 * model, reads or changes entities through the shared static repository and calls other controller
 * members such as ListarGradePedido, AdicionarItem, AdicionarItemCodigobarras and ListarPedidos.
 * Most actions catch exceptions into ListaErros instead of failing the request. Every action
 * returns its model serialized by JsonHelper.ConverterParaJson.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using DraraTro.Helpers;
using DraraTro.Models;
using SyveVio.Dominio;
using static SyveVio.Dominio.Entidades.Enumerados;
using SyveVio.Framework.Repositorio;
using SyveVio.Dominio.Entidade.Comercial;
using NHibernate;
using SyveVio.Dominio.Entidades.Sistema;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidades.Logistica;

namespace DraraTro.Controllers
{
    public partial class PedidoController : Controller
    {
        #region Private
        /// <summary>
        /// Static, so one repository instance is shared by every controller instance and request;
        /// the sessao field below is taken from it.
        /// </summary>
        private static IRepositorio<IEntidade> repositorio = RepositorioFactory<IEntidade>.CriarRepositorio();
        private IRepositorio<COM_Grade_Pedido_Venda> repGradePedidoVenda = RepositorioFactory<COM_Grade_Pedido_Venda>.CriarRepositorio();
        private IRepositorio<COM_Item_Pedido_Venda> repItemPedidoVenda = RepositorioFactory<COM_Item_Pedido_Venda>.CriarRepositorio();
        private IRepositorio<COM_Pagamento_Pedido_Venda> repPagamentoPedidoVenda = RepositorioFactory<COM_Pagamento_Pedido_Venda>.CriarRepositorio();

        #endregion
        /// <summary>
        /// Read once when the controller is constructed, from the shared static repository.
        /// </summary>
        public ISession sessao = repositorio.RepositorioSession;
        /// <summary>
        /// Captured at controller construction; GetPedidoImpressao prints this user's Nome as the
        /// attendant.
        /// </summary>
        public SIS_Usuario usuarioLogado = UsuarioHelper.UsuarioLogado;

        /// <summary>
        /// Deletes every item of the order whose Sequencia_Agrupamento matches, then refreshes the
        /// grade listing. IdProduto is only checked to be positive and does not filter the items.
        /// If IdPedido or IdProduto is zero or negative, the model is returned untouched.
        /// </summary>
        public JsonResult RemoverProdutoPedido(PedidoCadastroModel pPedidoCadastroModel, int IdProduto, int sequenciaAgrupamento)
        {
            if (pPedidoCadastroModel.IdPedido>0 && IdProduto>0)
            {
                try
                {
                    // ToList loads all matching items before the first delete runs. Each item is
                    // passed to Atualizar and then to Exclui, in that order.
                    foreach (var item in (repositorio.Consulta<COM_Item_Pedido_Venda>(x=>x.Pedido_Venda.Id_Pedido_Venda == pPedidoCadastroModel.IdPedido && x.Sequencia_Agrupamento == sequenciaAgrupamento)).ToList())
                    {
                        repositorio.Atualizar(item);
                        repositorio.Exclui(item);
                    }
                    ListarGradePedido(pPedidoCadastroModel);
                }
                catch (Exception ex)
                {
                    // Appends to any errors already in the model, whereas other actions here clear
                    // the list first.
                    pPedidoCadastroModel.ListaErros.Add(ex.Message);

                }

            }

            return Json(DraraTro.Helpers.JsonHelper.ConverterParaJson(pPedidoCadastroModel));
        }

        /// <summary>
        /// Fills ListaUltimasCompras with up to five orders of the client whose Situacao is
        /// Finalizado or Faturado. The list is reset first, so an idCliente of zero or less, or an
        /// unknown client, returns an empty list. There is no try/catch, so exceptions leave the
        /// action.
        /// </summary>
        public JsonResult CarregarUltimasCompras(PedidoCadastroModel pPedidoCadastroModel,int idCliente)
        {
           

            pPedidoCadastroModel.ListaUltimasCompras = new List<PedidoModel>();

            if (idCliente>0)
            {
                var cliente = repositorio.Retorna<PES_Entidade>(idCliente);

                if (cliente != null)
                {
                    // Newest first by Data_Hora_Geracao. A client with eight qualifying orders
                    // gets only the five most recent.
                    foreach (var pedido in  repositorio.Consulta<COM_Pedido_Venda>(x => (x.Situacao == (int)SituacaoPedidoVenda.Finalizado || x.Situacao == (int)SituacaoPedidoVenda.Faturado) && x.Entidade_Cliente == cliente).OrderByDescending(x=>x.Data_Hora_Geracao).Take(5).ToList())
                    {

                        repositorio.Atualizar(pedido);
                        PedidoModel pedidomodel = new PedidoModel();
                        pedidomodel.IdPedido = pedido.Id_Pedido_Venda;
                        pedidomodel.Nsu = pedido.Nsu;
                        pedidomodel.IdCliente = pedido.Entidade_Cliente.Id_Entidade;
                        pedidomodel.NomeCliente = pedido.Entidade_Cliente.Nome;
                        pedidomodel.Observacao = pedido.Observacao;
                        pedidomodel.SituacaoEntregaStr = EnumHelper.RetornaDescricaoDoEnumerado(pedido.Situacao_Entrega, typeof(SituacaoEntregaPedido));
                        pedidomodel.SituacaoEntregaEnum = pedido.Situacao_Entrega;
                        pedidomodel.SituacaoPedidoStr = EnumHelper.RetornaDescricaoDoEnumerado((SituacaoPedidoVenda)pedido.Situacao, typeof(SituacaoPedidoVenda));
                        pedidomodel.SituacaoPedidoEnum = (SituacaoPedidoVenda)pedido.Situacao;
                        // Two-digit year with time; the delivery date below uses the same pattern
                        // without the time.
                        pedidomodel.DataHoraGeracao = pedido.Data_Hora_Geracao.ToString("dd/MM/yy HH:mm");
                        pedidomodel.DataEntrega = pedido.Data_Previsao_Entrega_Final.ToString("dd/MM/yy");
                        pedidomodel.Valor = pedido.ValorTotalPedido.ToString();

                        if (pedido.Entidade_Transportadora!=null)
                        {
                            pedidomodel.IdTransportadora = pedido.Entidade_Transportadora.Id_Entidade;
                            pedidomodel.NomeTransportadora = pedido.Entidade_Transportadora.Nome;
                        }
                   
                        // One extra query per order. Unlike GetPedidoImpressao, this does not skip
                        // cancelled items.
                        var itensPedido = repositorio.Consulta<COM_Item_Pedido_Venda>(x => x.Pedido_Venda.Id_Pedido_Venda == pedido.Id_Pedido_Venda).ToList();

                        foreach (var item in itensPedido)
                        {
                            SelecaoItemPedido itemPedido = new SelecaoItemPedido();

                            itemPedido.SequenciaItem = item.Sequencia_Item;
                            itemPedido.IdProduto = item.Produto.Id_Produto.ToString();
                            itemPedido.NomeItem = item.Produto.Nome;
                            itemPedido.Preco = item.Valor_Unitario.ToString("n2");
                            // Total is unit price times quantity, shown with two decimals in the
                            // current culture. For example, 2.50 × 3 gives 7.50, while the
                            // quantity itself is shown with three decimals.
                            itemPedido.PrecoTotal = (item.Valor_Unitario*item.QuantidadeItem).ToString("n2");
                            itemPedido.Quantidade = item.QuantidadeItem.ToString("n3");
                            itemPedido.IdHierarquia = item.Produto.Hierarquia_Produto.Id_Hierarquia_Produto;
                            itemPedido.IdHierarquiaPai = item.Produto.Hierarquia_Produto.Id_Hierarquia_Produto_Pai;
                            itemPedido.IdProduto = item.IdProduto;
                            // Takes the variation from the first grade entry sharing the item's
                            // Sequencia_Item, so each item is expected to have such an entry.
                            itemPedido.IdVariacao = item.GradePedidoVenda.FirstOrDefault(x=>x.Sequencia_Item == item.Sequencia_Item).ProdutoVariacao.Id_Variacao.ToString();
                           
                            short idVariacao;
                            int idProduto;
                            // A failed parse leaves zero in the out variable, so the synonym
                            // lookup then matches only variation 0 or product 0.
                            short.TryParse(itemPedido.IdVariacao, out idVariacao);
                            int.TryParse(itemPedido.IdProduto, out idProduto);
                            // Only a synonym for this exact product and variation supplies the
                            // barcode; otherwise Codigo stays unset.
                            var produtoSinonimo =item.Produto.ProdutoSinonimos.FirstOrDefault(x => x.Id_Variacao == idVariacao && x.Produto.Id_Produto == idProduto);
                            if (produtoSinonimo!=null)
                            {
                                itemPedido.Codigo = produtoSinonimo.Codigo_Barras;
                            }
                            itemPedido.Observacao = item.Observacao;

                            pedidomodel.ListaItens.Add(itemPedido);
                        }

                        pPedidoCadastroModel.ListaUltimasCompras.Add(pedidomodel);
                    }
                }
            }
            


            return Json(DraraTro.Helpers.JsonHelper.ConverterParaJson(pPedidoCadastroModel));
        }

        /// <summary>
        /// Repeats a chosen past order. It updates the client on the current order first, then adds
        /// each item of UltimaCompra through AdicionarItemCodigobarras. CodigoBarras is set to the
        /// whole original item before each call, while the new SelecaoItemPedido carries only the
        /// copied descriptive, hierarchy, id and price fields.
        /// </summary>
        public JsonResult SelecionarUltimasCompra(PedidoCadastroModel pPedidoCadastroModel)
        {

            try
            {
          
            AtualizarClientePedido(pPedidoCadastroModel);

            foreach (var item in pPedidoCadastroModel.UltimaCompra.ListaItens)
            {
                SelecaoItemPedido itemCodBarras = new SelecaoItemPedido();
                itemCodBarras.DescricaoItem = item.DescricaoItem;
                itemCodBarras.IdHierarquia = item.IdHierarquia;
                itemCodBarras.IdHierarquiaPai = item.IdHierarquiaPai;
                itemCodBarras.IdProduto = item.IdProduto;
                itemCodBarras.IdVariacao = item.IdVariacao;
                itemCodBarras.NomeItem = item.NomeItem;
                itemCodBarras.Preco = item.Preco;
                itemCodBarras.ProdutoInsumo = item.ProdutoInsumo;
                pPedidoCadastroModel.CodigoBarras = item;
                AdicionarItemCodigobarras(pPedidoCadastroModel, itemCodBarras);
            }
            }
            catch (Exception ex)
            {
                // Earlier messages are cleared, so only this exception's message is returned.
                pPedidoCadastroModel.ListaErros.Clear();
                pPedidoCadastroModel.ListaErros.Add(ex.Message);
            }



            return Json(DraraTro.Helpers.JsonHelper.ConverterParaJson(pPedidoCadastroModel));
        }


        #region ImprimirPedido
        /// <summary>
        /// Builds the receipt model for the posted IdPedido. An unknown order yields an empty
        /// PedidoImpressaoModel.
        /// </summary>
        [HttpPost]
        public JsonResult GetPedidoImpressao(PedidoCadastroModel pPedidoCadastroModel)
        {
            PedidoImpressaoModel modelo = new PedidoImpressaoModel();
            COM_Pedido_Venda pedido = repositorio.Retorna<COM_Pedido_Venda>(pPedidoCadastroModel.IdPedido);
            if (pedido != null)
            {
                PES_Filial filial = pedido.Filial_Venda;
                modelo.nomefilial = filial.Nome_Fantasia;
                modelo.cnpj = filial.Cnpj;
                // Empty or null parts are dropped before joining with single spaces. Parts "A",
                // "10", "", city "C" and a null state give "A 10 C".
                modelo.endereco = string.Join(" ", new[] { filial.Logradouro, filial.Endereco_Numero, filial.Bairro,
                    filial.Cidade != null ? filial.Cidade.Nome : null, filial.Cidade != null && filial.Cidade.Uf != null ? filial.Cidade.Uf.Uf : null }.Where(x => !string.IsNullOrEmpty(x)));
                // DDD and number are concatenated with no separator.
                modelo.fone = filial.Fone1_Ddd + filial.Fone1_Numero;
                modelo.codigo = pedido.Nsu.ToString();
                modelo.atendente = usuarioLogado.Nome;
                // "0.00" gives two decimals with no thousands grouping, unlike the "n2" format
                // used when loading past orders.
                modelo.valorsubtotal = string.Format("{0:0.00}", pedido.ValorTotalBrutoPedido);
                modelo.valortotal = string.Format("{0:0.00}", pedido.ValorTotalPedido);

                // Cancelled items are left out and the rest are listed by Sequencia_Item. An
                // item's discount is the sum of Valor_Total_Descontos over its grade entries.
                foreach (var item in pedido.ItensPedidoVenda.Where(x => x.Cancelado == false).OrderBy(x => x.Sequencia_Item))
                {
                    PedidoItemImpressaoModel itemImpressao = new PedidoItemImpressaoModel();
                    itemImpressao.descricao = item.Produto.Nome;
                    itemImpressao.qtde = item.QuantidadeItem.ToString();
                    itemImpressao.desconto = item.GradePedidoVenda.Sum(x => x.Valor_Total_Descontos).ToString();
                    itemImpressao.valor = string.Format("{0:0.00}", item.ValorTotalComDescontoItem);
                    modelo.list.Add(itemImpressao);
                }
            }

            return Json(DraraTro.Helpers.JsonHelper.ConverterParaJson(modelo));
        }

        #endregion

        /// <summary>
        /// Splits one unit among the given products under a single new grouping sequence. That
        /// sequence is one above the highest Sequencia_Agrupamento on the order, or 1 if the order
        /// has no grade entries.
        /// </summary>
        [HttpPost]
        public JsonResult AdicionarListaItensDivisao(PedidoCadastroModel pPedidoCadastroModel, List<SelecaoItemPedido> listaItensDivisao)
        {
            try
            {
              var sequenciaInicioAgrupamento = 1;
              var pedido =  repositorio.Retorna<COM_Pedido_Venda>(pPedidoCadastroModel.IdPedido);
              var gradePedido = repositorio.Consulta<COM_Grade_Pedido_Venda>(x => x.Pedido_Venda == pedido).OrderByDescending(x => x.Sequencia_Agrupamento).FirstOrDefault();

              if (gradePedido != null)
              {
                  sequenciaInicioAgrupamento = gradePedido.Sequencia_Agrupamento + 1;
              }
              foreach (var item in listaItensDivisao)
              {
                  // Quantities are rewritten as values rounded to two decimals, so the total and
                  // AdicionarItem see the same amounts. decimal.Parse follows the current culture.
                  item.Quantidade = Math.Round(decimal.Parse(item.Quantidade), 2).ToString();
              }
              decimal quantidadeTotalDivisao=0, resto = 0;
              foreach (var item in listaItensDivisao)
              {
                  quantidadeTotalDivisao += Math.Round(decimal.Parse(item.Quantidade), 2);
              }
              // A positive remainder goes to the last item, so 0.33 + 0.33 + 0.33 = 0.99 leaves
              // 0.01 and the last quantity becomes 0.34. A total above 1 gives a negative
              // remainder and no change. An empty list reaches Last() with a remainder of 1, which
              // throws and is reported through ListaErros.
              resto = Math.Round(1-quantidadeTotalDivisao, 2);
              if (resto > 0)
                  listaItensDivisao.Last().Quantidade = (decimal.Parse(listaItensDivisao.Last().Quantidade) + resto).ToString();
              foreach (var item in listaItensDivisao)
              {
                  var idProduto = 0;
                  var idVariacao = 0;
                  // Unparsable ids become 0 before being passed to AdicionarItem.
                  int.TryParse(item.IdProduto, out idProduto);
                  int.TryParse(item.IdVariacao, out idVariacao);
                  AdicionarItem(pPedidoCadastroModel, idProduto, idVariacao, item.Quantidade, sequenciaInicioAgrupamento);
              }
                // The division list is emptied only after every item has been added.
                pPedidoCadastroModel.ListaItensDivisao = new List<SelecaoItemPedido>();
                ListarGradePedido(pPedidoCadastroModel);
            }
            catch (Exception ex)
            {
                pPedidoCadastroModel.ListaErros.Add(ex.Message);

            }


            return Json(DraraTro.Helpers.JsonHelper.ConverterParaJson(pPedidoCadastroModel));
        }


        #region Balanca


        /// <summary>
        /// Returns the serialized first scale with this id, or the serialization of null if none
        /// exists.
        /// </summary>
        [HttpPost]
        public JsonResult CarregarBalanca(int id_balanca)
        {
            var balanca = repositorio.Consulta<SIS_Balancas>(x => x.Id_Balanca == id_balanca).FirstOrDefault();

            return Json(JsonHelper.ConverterParaJson(balanca));
        }
        #endregion

        /// <summary>
        /// Prints an order after checking that it exists and has items; otherwise the thrown
        /// message ends up in ListaErros. When imprimirFechamento is false, the items are printed
        /// by sector, and when true, the closing receipt is printed. ListarPedidos then refreshes
        /// the posted model.
        /// </summary>
        [HttpPost]
        public JsonResult ImprimirPedido(PedidoModel pPedidoModel,int IdPedido ,bool imprimirFechamento)
        {
            try
            {
                var pedido = repositorio.Retorna<COM_Pedido_Venda>(IdPedido);

                if (pedido == null || (pedido!= null && pedido.ItensPedidoVenda.Count == 0))
                {
                    throw new Exception("Pedido não encontrado ou sem itens.");
                }

                if (!imprimirFechamento)
                {
                    ImprimirItensSetores(pedido, true);
                }
                else
                {
                    ImprimirFechamentoPedido(pedido);
                }
                ListarPedidos(pPedidoModel);
            }
            catch (Exception ex)
            {

                // Earlier errors are cleared, so only this exception's message is returned.
                pPedidoModel.ListaErros.Clear();
                pPedidoModel.ListaErros.Add(ex.Message);
            }
            return Json(DraraTro.Helpers.JsonHelper.ConverterParaJson(pPedidoModel));
        }
    }
}
