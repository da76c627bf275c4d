/*
 * Builds the order screen's item and payment lists from stored grade and payment rows, reads and
 * saves the order's note and each item's note, and sends order items to the printers of their
 * sectors. Each POST action returns the whole model as JSON, and exceptions raised inside its try
 * block only add their message to ListaErros, so callers must check that list rather than the HTTP
 * status. The item-note flow runs in a fixed order: the note is loaded first, a non-null
 * ItemObservacaoPedido is guaranteed, and then each product classification is marked when its
 * description appears in that note. ImprimirItensSetores splits the items into runs that share a
 * printer and hands each run to ImprimirItemComanda.
 */
using SyveVio.Dominio;
using SyveVio.Dominio.Entidade.Comercial;
using static SyveVio.Dominio.Entidades.Enumerados;
using SyveVio.Dominio.Entidades.Sistema;
using SyveVio.Framework.Repositorio;
using DraraTro.Helpers;
using DraraTro.Models;
using Microsoft.Reporting.WebForms;
using NHibernate.Cfg;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace DraraTro.Controllers
{
    public partial class PedidoController : Controller
    {
        /// <summary>
        /// Rebuilds ListaItensPedido and the order totals from the stored grade rows of IdPedido.
        /// Grouped rows become one combined entry per grouping sequence and ungrouped rows become
        /// one entry each. The final list is sorted by item sequence.
        /// </summary>
        private void ListarGradePedido(PedidoCadastroModel pPedidoCadastroModel)
        {
            COM_Item_Pedido_Venda itemPedido = new COM_Item_Pedido_Venda();
            // Cleared first so that a repeated call does not append to the items the client
            // posted.
            pPedidoCadastroModel.ListaItensPedido.Clear();
            decimal quantidadeItem = 0;
            // Only a positive IdPedido loads anything; otherwise the list stays empty and the
            // totals keep their posted values.
            if(pPedidoCadastroModel.IdPedido > 0)
            {
                // All grade rows are read once and split in memory: a Sequencia_Agrupamento above
                // zero is grouped and zero is ungrouped. Each group keeps the product and item
                // sequence of its first row, sums quantities and gross totals, and prices one unit
                // as gross total over quantity, so rows of 0.5 with gross values 20 and 30 give
                // quantity 1 at 50.00. Each part's name gets a fraction prefix when
                // Quantidade_Partes is set and the part is not whole. With two parts and quantity
                // 0.5, 0.5*100/50 rounds to 1, and 1/2 is not 1, so the prefix is "1/2 ".
                var grades = repositorio.Consulta<COM_Grade_Pedido_Venda>(x => x.Pedido_Venda.Id_Pedido_Venda == pPedidoCadastroModel.IdPedido)
                    .ToList();

                //Agrupados
                pPedidoCadastroModel.ListaItensPedido = grades.Where(x => x.Sequencia_Agrupamento > 0)
                          .GroupBy(x => x.Sequencia_Agrupamento)
                          .Select(j => new SelecaoItemPedido
                          {
                              IdProduto = j.First().ProdutoVariacao.Produto.Id_Produto.ToString(),
                              SequenciaItem = j.First().Sequencia_Item,
                              SequenciaAgrupamento = j.First().Sequencia_Agrupamento.ToString(),
                              Quantidade = j.Sum(xj => xj.Quantidade).ToString(),
                              Preco = (j.Sum(xj => xj.Valor_Total_Bruto) / j.Sum(xj => xj.Quantidade)).ToString("n2"),
                              PrecoTotal = j.Sum(xj => xj.Valor_Total_Bruto).ToString("n2"),
                              PrecoTotalDecimal = j.Sum(xj => xj.Valor_Total_Bruto),
                              NomeItem = string.Join(" + ", j.Select(i => ((i.ProdutoVariacao.Produto.Hierarquia_Produto.Quantidade_Partes > 0 && 
                              Math.Round((i.Quantidade * 100) / decimal.Parse((100 / i.ProdutoVariacao.Produto.Hierarquia_Produto.Quantidade_Partes).ToString())) /
                              i.ProdutoVariacao.Produto.Hierarquia_Produto.Quantidade_Partes != 1) ? Math.Round((i.Quantidade * 100) / decimal.Parse((100 / i.ProdutoVariacao.Produto.Hierarquia_Produto.Quantidade_Partes).ToString())).ToString() + "/" + i.ProdutoVariacao.Produto.Hierarquia_Produto.Quantidade_Partes.ToString() + " " : " ") + i.ProdutoVariacao.Produto.Nome))
                          }).ToList();

                //Nao Agrupados
                if(grades.Count > 0)
                {
                    // Ungrouped rows take their price from the matching order item: the same order
                    // and sequence, not cancelled and not grouped. The grade row's own value
                    // fields are not read in this loop.
                    foreach(var grade in grades.Where(x => x.Sequencia_Agrupamento == 0))
                    {                        
                        itemPedido = repositorio.Consulta<COM_Item_Pedido_Venda>(x => x.Pedido_Venda == grade.Pedido_Venda && x.Sequencia_Item == grade.Sequencia_Item && x.Cancelado == false && (x.Sequencia_Agrupamento == null || x.Sequencia_Agrupamento == 0))
                            .FirstOrDefault();
                        // A cancelled item's grade row is not listed.
                        if (itemPedido == null)
                            continue;
                        // The quantity comes from the grade row, so an item spread over several
                        // ungrouped grade rows yields one entry per row.
                        quantidadeItem = grade.Quantidade;

                        var item = new SelecaoItemPedido();
                        item.IdProduto = grade.ProdutoVariacao.Produto.Id_Produto.ToString();
                        item.SequenciaItem = grade.Sequencia_Item;
                        item.SequenciaAgrupamento = grade.Sequencia_Agrupamento.ToString();
                        item.NomeItem = grade.ProdutoVariacao.Produto.Nome;
                        item.Quantidade = quantidadeItem.ToString();
                        // The discounted unit price is used whenever it is above zero. Otherwise
                        // the plain unit price is used, so quantity 2 with Valor_Unitario 10 and
                        // no discounted price gives a price of 10.00 and a total of 20.00.
                        item.Preco = itemPedido.Valor_Unitario_Com_Desconto > 0 ? itemPedido.Valor_Unitario_Com_Desconto.ToString("n2") : itemPedido.Valor_Unitario.ToString("n2");
                        item.PrecoTotal = itemPedido.Valor_Unitario_Com_Desconto > 0 ? (grade.Quantidade * itemPedido.Valor_Unitario_Com_Desconto).ToString("n2") : (grade.Quantidade * itemPedido.Valor_Unitario).ToString("n2");
                        item.PrecoTotalDecimal = itemPedido.Valor_Unitario_Com_Desconto > 0 ? (grade.Quantidade * itemPedido.Valor_Unitario_Com_Desconto) : (grade.Quantidade * itemPedido.Valor_Unitario);
                        item.Observacao = itemPedido.Observacao;
                        pPedidoCadastroModel.ListaItensPedido.Add(item);
                    }

                    // Discounts are summed over every grade row, grouped ones included, and
                    // subtracted once from the sum of the entry totals. Entries of 20 and 15 with
                    // discounts of 5 give a total of 30.00.
                    var desconto = grades.Sum(x => x.Valor_Total_Descontos);

                    var somaValores = pPedidoCadastroModel.ListaItensPedido.Sum(x => x.PrecoTotalDecimal);                    

                    pPedidoCadastroModel.PedidoTotal = (somaValores - desconto).ToString("n2"); 
                    // The balance starts equal to the total. The n2 format follows the current
                    // culture's separators.
                    pPedidoCadastroModel.PedidoTotalSaldo = pPedidoCadastroModel.PedidoTotal;

                }
                else
                {
                    var item = new SelecaoItemPedido();
                    item.Preco = "";
                    item.Quantidade = "";
                    item.PrecoTotal = "";
                    // With no grade rows, both totals become empty strings, so the client shows
                    // blanks instead of zero.
                    pPedidoCadastroModel.PedidoTotal = "";
                    pPedidoCadastroModel.PedidoTotalSaldo = "";
                }

                // Sorting by item sequence interleaves the grouped and ungrouped entries, which
                // were built separately.
                pPedidoCadastroModel.ListaItensPedido = pPedidoCadastroModel.ListaItensPedido.OrderBy(x => x.SequenciaItem).ToList();
            }
        }

        /// <summary>
        /// Rebuilds ListaMeiosPagamento with one entry per stored payment of the order, turning the
        /// payment method into its enum description through EnumHelper. The list stays empty when
        /// IdPedido is not positive.
        /// </summary>
        private void ListarMeiosPagamento(PedidoCadastroModel pPedidoCadastroModel)
        {
            COM_Pagamento_Pedido_Venda meiosPagamento = new COM_Pagamento_Pedido_Venda();
            pPedidoCadastroModel.ListaMeiosPagamento.Clear();
            if (pPedidoCadastroModel.IdPedido > 0)
            {
                foreach (var pagamento in repositorio.Consulta<COM_Pagamento_Pedido_Venda>(x => x.Pedido_Venda.Id_Pedido_Venda == pPedidoCadastroModel.IdPedido).ToList())
                {
                    var meio = new SelecaoItemPagamento();
                    meio.IdPagamento = pagamento.Id_Pagamento_Pedido_Venda;
                    meio.Nome = EnumHelper.RetornaDescricaoDoEnumerado(pagamento.Meio_Pagamento, typeof(MeioPagamento));
                    // The value uses the default ToString, not the n2 format used for item prices.
                    meio.Valor = pagamento.Valor_Pagamento.ToString();
                    pPedidoCadastroModel.ListaMeiosPagamento.Add(meio);
                }
            }
        }

        /// <summary>
        /// Saves the posted Observacao onto the order identified by IdPedido. An exception only
        /// adds its message to ListaErros, and the model is returned either way.
        /// </summary>
        [HttpPost]
        public JsonResult AdicionarPedidoObservacao(PedidoCadastroModel pPedidoCadastroModel)
        {      
            try
            {
                AdicionarObservacao(pPedidoCadastroModel);
            }
            catch (Exception ex)
            {
                pPedidoCadastroModel.ListaErros.Add(ex.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pPedidoCadastroModel));
        }

        private void AdicionarObservacao(PedidoCadastroModel pPedidoCadastroModel)
        {
            var pedidoVenda = repositorio.Retorna<COM_Pedido_Venda>(pPedidoCadastroModel.IdPedido);

            // The stored note is overwritten with the posted value as it is, even when that value
            // is null.
            pedidoVenda.Observacao = pPedidoCadastroModel.Observacao;

            repositorio.Salva<COM_Pedido_Venda>(pedidoVenda);
        }

        /// <summary>
        /// Returns the stored note of the order given by idPedido, which can differ from the
        /// model's IdPedido. A null result is sent as an empty string so the client always receives
        /// text.
        /// </summary>
        [HttpPost]
        public JsonResult CarregarPedidoObservacao(PedidoCadastroModel pPedidoCadastroModel, int idPedido)
        {
            try
            {
                pPedidoCadastroModel.Observacao = CarregarObservacao(pPedidoCadastroModel, idPedido);
                if (pPedidoCadastroModel.Observacao == null)
                {
                    pPedidoCadastroModel.Observacao = "";
                }
                

            }
            catch (Exception ex)
            {
                pPedidoCadastroModel.ListaErros.Add(ex.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pPedidoCadastroModel));
        }

        /// <summary>
        /// When no order matches, the note the client posted is returned unchanged.
        /// </summary>
        private string CarregarObservacao(PedidoCadastroModel pPedidoCadastroModel, int idPedido)
        {
            var pedidoVenda = repositorio.Retorna<COM_Pedido_Venda>(idPedido);
            if (pedidoVenda != null)
            {
                pPedidoCadastroModel.Observacao = pedidoVenda.Observacao;                
            }
            return pPedidoCadastroModel.Observacao;
        }

        /// <summary>
        /// Saves the note held in ItemObservacaoPedido onto the order item with sequence
        /// sequenciaItem, and mirrors it in the posted item list.
        /// </summary>
        [HttpPost]
        public JsonResult AdicionarObservacaoItemPedido(PedidoCadastroModel pPedidoCadastroModel, int sequenciaItem)
        {
            try
            {
                AdicionarObservacaoItemPedido(pPedidoCadastroModel, pPedidoCadastroModel.ItemObservacaoPedido, sequenciaItem);
            }
            catch (Exception ex)
            {
                pPedidoCadastroModel.ListaErros.Add(ex.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pPedidoCadastroModel));
        }

        /// <summary>
        /// The item is matched by order and sequence only, without a cancellation filter, and only
        /// the first match is updated. A null note is stored as an empty string.
        /// </summary>
        private void AdicionarObservacaoItemPedido(PedidoCadastroModel pPedidoCadastroModel, ItemObservacaoPedido itemObservacaoPedido, int sequencia)
        {
            var pedidoVenda = repositorio.Retorna<COM_Pedido_Venda>(pPedidoCadastroModel.IdPedido);

            if(pedidoVenda != null)
            {
                var itemPedidoVenda = repositorio.Consulta<COM_Item_Pedido_Venda>(x => x.Pedido_Venda == pedidoVenda && x.Sequencia_Item == sequencia).FirstOrDefault();

                if(itemPedidoVenda != null)
                {
                    if (itemObservacaoPedido.ObservacaoItem == null)
                    {
                        itemPedidoVenda.Observacao = string.Empty;
                    }
                    else {
                        itemPedidoVenda.Observacao = itemObservacaoPedido.ObservacaoItem;

                    }
                    repositorio.Salva<COM_Item_Pedido_Venda>(itemPedidoVenda);
                }
                
            }

            //Atualiza a variável geral para não ficar com as informações antigas de observação do pedido
            foreach (var item in pPedidoCadastroModel.ListaItensPedido)
            {
                // This update runs even when the order or the item was not found, so the returned
                // list shows the posted note whatever was saved.
                if(item.SequenciaItem == sequencia)
                {
                    if (itemObservacaoPedido.ObservacaoItem == null)
                    {
                        item.Observacao = string.Empty;
                    }
                    else
                    {
                        item.Observacao = itemObservacaoPedido.ObservacaoItem;
                    }
                }
            }
        }

        /// <summary>
        /// Loads one item's note and the classification checklist for its product. When idItem is
        /// not positive, nothing is loaded and the model goes back as posted.
        /// </summary>
        [HttpPost]
        public JsonResult CarregarItemPedidoObservacao(PedidoCadastroModel pPedidoCadastroModel, int idItem, int sequenciaItem, string nomeItem)
        {
            if (idItem > 0)
            {
                try
                {
                    pPedidoCadastroModel.ItemObservacaoPedido = CarregarItemObservacaoPedido(pPedidoCadastroModel, idItem, sequenciaItem, nomeItem);

                    // An empty placeholder is needed because CarregarClassificacaoItem reads
                    // ObservacaoItem from this object for every classification.
                    if(pPedidoCadastroModel.ItemObservacaoPedido == null)
                    {
                        pPedidoCadastroModel.ItemObservacaoPedido = new ItemObservacaoPedido();
                        pPedidoCadastroModel.ItemObservacaoPedido.ObservacaoItem = "";
                    }

                    // This must run after the note is loaded, since each classification's checked
                    // state is derived from that note.
                    CarregarClassificacaoItem(pPedidoCadastroModel, idItem);
                }
                catch (Exception ex)
                {
                    pPedidoCadastroModel.ListaErros.Add(ex.Message);
                }
            }

            return Json(JsonHelper.ConverterParaJson(pPedidoCadastroModel));
        }

        /// <summary>
        /// Finds the item by order, product id and sequence, and copies its note into a new
        /// ItemObservacaoPedido. Returns null when no item matches.
        /// </summary>
        private ItemObservacaoPedido CarregarItemObservacaoPedido(PedidoCadastroModel pPedidoCadastroModel, int idItem, int sequenciaItem, string nomeItem)
        {
            ItemObservacaoPedido itemObservacaoPedido = null;

            var itemPedidoBanco = repositorio.Consulta<COM_Item_Pedido_Venda>(x => x.Pedido_Venda.Id_Pedido_Venda == pPedidoCadastroModel.IdPedido && x.Produto.Id_Produto == idItem && x.Sequencia_Item == sequenciaItem)
                                  .FirstOrDefault();

            if (itemPedidoBanco != null)
            {
                repositorio.Atualizar(itemPedidoBanco);
                itemObservacaoPedido = new ItemObservacaoPedido();
                // IdItemPedido is parsed from the item's IdProduto string. A non-numeric value
                // throws FormatException, which the calling action records in ListaErros.
                itemObservacaoPedido.IdItemPedido = int.Parse(itemPedidoBanco.IdProduto);
                itemObservacaoPedido.ObservacaoItem = itemPedidoBanco.Observacao;
                itemObservacaoPedido.NomeItem = nomeItem;
            }

            return itemObservacaoPedido;
        }

        /// <summary>
        /// Replaces ListaItensClassificacaoPedido with one entry per classification linked to the
        /// product, and returns the same model instance it received. ItemObservacaoPedido must be
        /// non-null whenever the product has classifications.
        /// </summary>
        private PedidoCadastroModel CarregarClassificacaoItem(PedidoCadastroModel pPedidoCadastroModel, int idItem)
        {
            if (idItem > 0)
            {
                var listaClassificacao = repositorio.Consulta<SyveVio.Dominio.Entidades.Logistica.LGT_Produto_Classificacao>(x => x.Produto.Id_Produto == idItem)
                                        .ToList();

                pPedidoCadastroModel.ListaItensClassificacaoPedido.Clear();

                if (listaClassificacao.Count > 0)
                {
                    foreach (var produtoClassificacao in listaClassificacao)
                    {
                        var itemClassificado = new ItemClassificacaoPedido
                        {
                           DescricaoItemClassificacao = produtoClassificacao.Item_Classificacao.Descricao,
                           IdItemClassificacao = produtoClassificacao.Item_Classificacao.Id_Item,
                           IdProduto = produtoClassificacao.Produto.Id_Produto,
                           Marcado = VerificarClassificacaoMarcada(produtoClassificacao.Item_Classificacao, pPedidoCadastroModel.ItemObservacaoPedido.ObservacaoItem)
                        };

                        pPedidoCadastroModel.ListaItensClassificacaoPedido.Add(itemClassificado);
                    }
                }
            }

            return pPedidoCadastroModel;

        }

        /// <summary>
        /// A classification counts as checked when its description occurs anywhere in the note as a
        /// case-sensitive substring. The note "no ice, extra lemon" checks "extra lemon" but not
        /// "Extra Lemon". A null note is treated as having no text.
        /// </summary>
        private bool VerificarClassificacaoMarcada(SyveVio.Dominio.Entidades.Logistica.LGT_Item_Classificacao_Produto itemClassificacao, string observacaoItemPedido)
        {
            if (observacaoItemPedido == null)
            {
                observacaoItemPedido = "";
            }
            if (observacaoItemPedido.Contains(itemClassificacao.Descricao)
                )
            {
                return true;
            }

            return false;
            
        }

        /// <summary>
        /// Prints every non-cancelled item whose product sector has a printer, with one job for
        /// each run of consecutive items on the same printer, and then flags the order as printed.
        /// If no item qualifies, nothing is printed and the flag is left as it was.
        /// </summary>
        private void ImprimirItensSetores(COM_Pedido_Venda pedido, bool imprimirTodos)
        {

            // Sorting by sector keeps each sector's items together, so the runs follow sector
            // order. Sectors A and C on printer 1 with sector B on printer 2 between them produce
            // three jobs: 1, 2, 1.
            List<COM_Item_Pedido_Venda> listaItens = repositorio
                .Consulta<COM_Item_Pedido_Venda>(x => x.Pedido_Venda == pedido)
                .Where(x => x.Cancelado == false)
                .OrderBy(x => x.Produto.Hierarquia_Produto.Setor)
                .ToList();

            //testa se não tem algum item que vai realmente ser impresso, algum item que não está cancelado com impressora e setor definidos
            List<COM_Item_Pedido_Venda> listaItensComSetor = new List<COM_Item_Pedido_Venda>();

            foreach (var item in listaItens)
            {
                // Items whose sector or printer is missing are dropped here, so the batching below
                // can read the printer id without null checks.
                if (item.Produto.Hierarquia_Produto.Setor != null && item.Produto.Hierarquia_Produto.Setor.Impressora != null)
                {
                    listaItensComSetor.Add(item);
                }
            }

            if (listaItensComSetor.Count > 0)
            {
                int idImpressoraAtual = 0;
                List<COM_Item_Pedido_Venda> itensMesmaImpressora = new List<COM_Item_Pedido_Venda>();
                foreach (var item in listaItensComSetor)
                {

                    // A batch is flushed only when the printer id changes after the first item;
                    // the first item just sets the current id.
                    if (idImpressoraAtual > 0 && idImpressoraAtual != item.Produto.Hierarquia_Produto.Setor.Impressora.Id_Impressora)
                    {
                        var impressora = repositorio.Consulta<SIS_Impressoras>(x => x.Id_Impressora == idImpressoraAtual).FirstOrDefault();
                        ImprimirItemComanda(itensMesmaImpressora, impressora, false);
                        itensMesmaImpressora = new List<COM_Item_Pedido_Venda>();
                    }

                    idImpressoraAtual = item.Produto.Hierarquia_Produto.Setor.Impressora.Id_Impressora;
                    itensMesmaImpressora.Add(item);
                }

                // The last batch is never flushed inside the loop, so it is printed here with its
                // own printer lookup.
                var impressoraFinal = repositorio.Consulta<SIS_Impressoras>(x => x.Id_Impressora == idImpressoraAtual).FirstOrDefault();
                ImprimirItemComanda(itensMesmaImpressora, impressoraFinal, false);


                // The printed flag is saved only after every batch has been sent.
                pedido.Situacao_Impressao = true;
                repositorio.Salva<COM_Pedido_Venda>(pedido);
            }
        }

        /// <summary>
        /// Renders the items through GerarReport, passing resumoComanda on as its second argument,
        /// and sends the local report to the printer named by Nome_Impressora. The print helper is
        /// disposed when the using block ends.
        /// </summary>
        private void ImprimirItemComanda(List<COM_Item_Pedido_Venda> lista, SIS_Impressoras impressora, bool resumoComanda)
        {
            using (ReportViewer.ImpressaoReportViewerHelper _impressaoHelper = new ReportViewer.ImpressaoReportViewerHelper())
            {
                Microsoft.Reporting.WebForms.ReportViewer reportView = null;

                if (!resumoComanda)
                {
                    reportView = GerarReport(lista, false);
                }
                else
                {
                    reportView = GerarReport(lista, true);
                }

                _impressaoHelper.Imprimir(reportView.LocalReport, impressora.Nome_Impressora);
            }
        }
    }
}
