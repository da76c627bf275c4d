/*
 * Serves the tab (comanda) screen's navigation and closing actions. A selected hierarchy node
 * either fills the selection grid with its child nodes or, at a leaf, with its products'
 * variations and their add-ons, while a selected product is added to the tab. Cancelling and
 * concluding each check the request, change the tab's status and save it, update the table if one
 * is linked, and then clear the model. Every JSON action returns the same model it received, and
 * any failure is reported as the single entry in ListaErros. The printing actions read the saved
 * tab and record their errors in the file log.
 */
using SyveVio.Framework.Repositorio;
using DraraTro.Helpers;
using DraraTro.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Newtonsoft.Json;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Framework;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidade.Logistica;
using SyveVio.Framework.Util;
using System.Drawing;
using SyveVio.Dominio.Entidade.Pessoas;
using SyveVio.Dominio.Entidades.Comercial;
using NHibernate.Transform;
using SyveVio.Dominio.Entidades;
using System.Data.SqlClient;
using SyveVio.Dominio.Entidades.Sistema;
using SyveVio.Dominio.Entidade.Sistema;
using SyveVio.Relatorio;
using NHibernate.Linq;
using System.Data;

namespace DraraTro.Controllers
{
    public partial class ComandaController : Controller
    {
        private void CarregarItemSelecionado(ComandaModel pComandaModel, SelecaoItemPedido itemSelecionado)
        {
            // A non-empty IdHierarquia means the user tapped a grid tile, so the grid is rebuilt.
            // Otherwise the selection is treated as a product and both lists are left untouched.
            if (!string.IsNullOrEmpty(itemSelecionado.IdHierarquia)) // Selecionou Hierarquia
            {
                // Both lists are cleared before they are refilled, so stale tiles and add-ons from
                // the previous level never mix with the new ones.
                pComandaModel.ListaSelecaoItem.Clear();
                pComandaModel.ListaInsumos.Clear();
                // Only child nodes flagged Integrar are listed, ordered by Sequencia. If there are
                // none, the node is a leaf and its products are loaded instead.
                var retorno = (from x in this.repositorio.Consulta<LGT_Hierarquia_Produto>(x => x.Id_Hierarquia_Produto_Pai == itemSelecionado.IdHierarquia && x.Integrar == true)
                               orderby x.Sequencia
                               select x);


                if (retorno.Count() > 0)
                {
                    foreach (var hierarquia in retorno)
                    {
                        SelecaoItemPedido item = new SelecaoItemPedido();


                        // Labels are cut to 20 characters, and the full name goes to DescricaoItem
                        // only when a cut happened. A 25-character name gives a 20-character
                        // NomeItem and the full 25 as description. A 12-character name gives an
                        // empty description.
                        item.NomeItem = hierarquia.Nome.Length > 20 ? hierarquia.Nome.Substring(0, 20) : hierarquia.Nome;
                        item.DescricaoItem = item.NomeItem.Length == hierarquia.Nome.Length ? "" : hierarquia.Nome;
                        item.Quantidade_Partes = hierarquia.Quantidade_Partes;
                        item.IdHierarquia = hierarquia.Id_Hierarquia_Produto;
                        // The color string is parsed and written back out by ColorTranslator, so
                        // the view always receives ToHtml's form. An unparseable value makes
                        // FromHtml throw.
                        item.CorFundo = System.Drawing.ColorTranslator.ToHtml(System.Drawing.ColorTranslator.FromHtml(hierarquia.Cor_Padrao_Hierarquia));
                        item.CorFonte = System.Drawing.ColorTranslator.ToHtml(System.Drawing.ColorTranslator.FromHtml(hierarquia.Cor_Padrao_Texto_Hierarquia));

                        pComandaModel.ListaSelecaoItem.Add(item);
                    }
                }
                else //  Carregar produtos filhos desta hierarquia
                {
                    LGT_Produto aliasProduto = null;
                    LGT_Produto_Variacao aliasVariacao = null;
                    LGT_Hierarquia_Produto aliasHierarquia = null;

                    // Loads variations whose product belongs directly to the selected node, is
                    // flagged for the tablet and is active. The joins are needed because the
                    // filter uses product and hierarchy columns.
                    var lista = repositorio.RepositorioSession.QueryOver<LGT_Produto_Variacao>(() => aliasVariacao)
                        .JoinAlias(pv => pv.Produto, () => aliasProduto)
                        .JoinAlias(() => aliasProduto.Hierarquia_Produto, () => aliasHierarquia)
                        .Where(() => aliasHierarquia.Id_Hierarquia_Produto == itemSelecionado.IdHierarquia &&
                                      aliasProduto.Integrar_Tablet == true &&
                                      aliasProduto.Situacao == (short)Enumerados.SituacaoProduto.Ativo
                        ).List();
                    foreach (var produtoVariacao in lista)
                    {
                        SelecaoItemPedido item = new SelecaoItemPedido();

                        item.IdProduto = produtoVariacao.Produto.Id_Produto.ToString();
                        item.IdVariacao = produtoVariacao.Id_Variacao.ToString();
                        item.PossuiCasasDecimais = produtoVariacao.Produto.Unidade_Medida.Casas_Decimais > 0;
                        item.Preco = string.Format("(R$ {0})", produtoVariacao.Produto.Preco_Venda.ToString("n2"));

                        string nome = string.Empty;
                        string nomeSemCortar = string.Empty;
                        // A variation named "Diversos" is shown with the product name alone. Any
                        // other variation is shown as product name plus variation name, such as
                        // "Pizza Grande".
                        if (produtoVariacao.Nome.Equals("Diversos"))
                        {
                            nome = produtoVariacao.Produto.Nome;
                            nomeSemCortar = produtoVariacao.Produto.Nome;
                        }
                        else
                        {
                            nome = string.Format("{0} {1}", produtoVariacao.Produto.Nome, produtoVariacao.Nome);
                            nomeSemCortar = string.Format("{0} {1}", produtoVariacao.Produto.Nome, produtoVariacao.Nome);
                        }

                        // This is the same 20-character cut as for hierarchy tiles, applied to the
                        // combined name.
                        item.NomeItem = nome.Length > 20 ? nome.Substring(0, 20) : nome;
                        item.DescricaoItem = item.NomeItem.Length == nomeSemCortar.Length ? "" : nomeSemCortar;
                        // Colors and Quantidade_Partes come from the product's own hierarchy node,
                        // so every tile in one leaf shares them.
                        item.CorFundo = System.Drawing.ColorTranslator.ToHtml(System.Drawing.ColorTranslator.FromHtml(produtoVariacao.Produto.Hierarquia_Produto.Cor_Padrao_Hierarquia));
                        item.CorFonte = System.Drawing.ColorTranslator.ToHtml(System.Drawing.ColorTranslator.FromHtml(produtoVariacao.Produto.Hierarquia_Produto.Cor_Padrao_Texto_Hierarquia));
                        item.Quantidade_Partes = produtoVariacao.Produto.Hierarquia_Produto.Quantidade_Partes;

                        //Validar se o produto tem insumos
                        item.ProdutoInsumo = false;
                        // Add-ons with TipoInsumo 0 are excluded. The remaining ones mark the tile
                        // as having add-ons and are appended to the shared ListaInsumos, which
                        // therefore holds the add-ons of every product on this level.
                        List<LGT_Produto_Insumo> listaInsumos = this.repositorio.Consulta<LGT_Produto_Insumo>(x => x.Id_Produto == int.Parse(item.IdProduto) && x.TipoInsumo != 0).ToList();
                        if (listaInsumos.Count > 0)
                        {
                            item.ProdutoInsumo = true;
                            foreach (var insumo in listaInsumos)
                            {
                                // Each add-on is tagged with its parent's product and variation
                                // ids, so the view can tell which tile it belongs to.
                                InsumoModel insumoModel = new InsumoModel();
                                insumoModel.IdProduto = item.IdProduto;
                                insumoModel.IdVariacao = item.IdVariacao;

                                // Name and price come from the add-on's own product record,
                                // fetched once per add-on.
                                var produto = this.repositorio.Retorna<LGT_Produto>(insumo.Id_Produto_Insumo);
                                insumoModel.Nome = produto.Nome;
                                insumoModel.TipoInsumo = insumo.TipoInsumo;

                                insumoModel.Preco = string.Format("R$ {0}", produto.Preco_Venda.ToString("n2"));

                                insumoModel.Quantidade = 0;
                                // Add-ons of type 1 start out marked. All add-ons start with
                                // quantity 0.
                                if (insumo.TipoInsumo == 1)
                                {
                                    insumoModel.Marcado = true;
                                }

                                pComandaModel.ListaInsumos.Add(insumoModel);
                            }
                        }

                        pComandaModel.ListaSelecaoItem.Add(item);
                    }

                }
            }
            else  // Selecionou Produto
            {
                int id_produto = 0;
                int id_variacao = 0;
                // If an id does not parse, TryParse leaves it at 0, and AdicionarItem receives 0
                // for that id.
                int.TryParse(itemSelecionado.IdProduto, out id_produto);
                int.TryParse(itemSelecionado.IdVariacao, out id_variacao);
                int sequencia = 0;

                AdicionarItem(pComandaModel, id_produto, id_variacao, itemSelecionado.Quantidade, sequencia);

                // The tab's item list is reloaded after the addition, so the response shows the
                // current items.
                this.ListarItensComanda(pComandaModel);
            }
        }

        [HttpPost]
        public JsonResult CancelarComanda(ComandaModel pComandaModel)
        {
            try
            {
                // The seller typed for cancellation is resolved first, and the PodeCancelar
                // permission of that seller gates the action, not that of the logged-in seller.
                pComandaModel.VendedorCancelamento = VendedorAutenticado(pComandaModel.VendedorCancelamento);
                if (!pComandaModel.VendedorCancelamento.Permissao.PodeCancelar)
                {
                    throw new Exception("O usuário informado não pode cancelar comandas");
                }
                this.CancelarComanda(pComandaModel.ComandaId, pComandaModel.VendedorCancelamento.Id);
                // The model is cleared only after a successful cancel. On failure the tab stays on
                // screen together with the error message.
                this.LimparCamposComandaModel(pComandaModel);
            }
            catch (Exception ex)
            {
                // Earlier messages are discarded, so the response carries exactly the message of
                // this exception.
                pComandaModel.ListaErros.Clear();
                pComandaModel.ListaErros.Add(ex.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pComandaModel));
        }

        /// <summary>
        /// After a tab is cancelled or concluded, the screen starts a new one: the tab's fields
        /// are cleared, the seller and the messages stay.
        /// </summary>
        private void LimparCamposComandaModel(ComandaModel pComandaModel)
        {
            pComandaModel.ComandaId = 0;
            pComandaModel.ComandaCodigo = null;
            pComandaModel.ComandaCodigoBusca = null;
            pComandaModel.ComandaCliente = null;
            pComandaModel.ComandaConcluida = false;
            pComandaModel.CancelarComanda = false;
            pComandaModel.Cliente = new AutoCompleteHelper.ClienteAutoCompleteItem();
            pComandaModel.Mesa = new MesaComanda();
            pComandaModel.VendedorCancelamento = new UsuarioVendedor();
            pComandaModel.Observacao = null;
            pComandaModel.QuantidadeAdicao = "1";
            pComandaModel.ItemDesconto = new ItemDesconto();
            pComandaModel.ItemObservacao = new ItemObservacao();
            pComandaModel.ListaComandaItens = new List<ItemComanda>();
            pComandaModel.ComandaTotal = 0;
            pComandaModel.ComandaDesconto = 0;
            pComandaModel.ComandaLiquido = 0;
            pComandaModel.ComandaTaxaServico = 0;
        }

        private void CancelarComanda(int idComanda, short idUsuarioCancelamento)
        {
            // Checks run in order: an invalid id, then a missing record. The tab is changed only
            // when both pass.
            if (idComanda <= 0)
            {
                throw new Exception("Não foi possível localizar a comanda, pois o código é inválido");
            }
            COM_Pre_Venda comanda = this.repositorio.Retorna<COM_Pre_Venda>(idComanda);
            if (comanda == null)
            {
                throw new Exception("Não foi possível localizar a comanda");
            }

            comanda.Situacao = (short)Enumerados.SituacaoPreVenda.Cancelada;
            // DateTime.Now is read separately for each field, so the two timestamps can differ by
            // a few ticks. The same user is written as both canceller and last editor.
            comanda.Data_Hora_Cancelamento = DateTime.Now;
            comanda.Data_Hora_Alteracao = DateTime.Now;
            comanda.Usuario_Cancelamento = this.repositorio.Retorna<SIS_Usuario>(idUsuarioCancelamento);
            comanda.Usuario_Alteracao = this.repositorio.Retorna<SIS_Usuario>(idUsuarioCancelamento);
            repositorio.Salva(comanda);


            // The table status is updated only after the cancelled tab has been saved, and only
            // when a table is linked.
            if (comanda.Mesa != null)
            {
                this.AtualizarStatusMesa(comanda.Mesa);
            }
        }

        [HttpPost]
        public JsonResult ImprimirComanda(ComandaModel pComandaModel)
        {

            try
            {
                COM_Pre_Venda comanda = this.repositorio.Retorna<COM_Pre_Venda>(pComandaModel.ComandaId);
                // Only the closing bill is printed here. Errors are both logged and returned to
                // the screen.
                this.ImprimirFechamentoComanda(comanda);
            }
            catch(Exception erro)
            {
                FileLog.GravarLog(erro, "ImprimirComanda");
                pComandaModel.ListaErros.Clear();
                pComandaModel.ListaErros.Add(erro.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pComandaModel));
        }

        [HttpPost]
        public void ImprimirComandaThread(ComandaModel pComandaModel)
        {
            // Ticks divided by TicksPerMillisecond (10,000) gives milliseconds. A difference of
            // 12,340,000 ticks is logged as 1234.
            long tempoInicial = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

            try
            {
                COM_Pre_Venda comanda = this.repositorio.Retorna<COM_Pre_Venda>(pComandaModel.ComandaId);

                // Sector items are printed first, with false as the flag. The closing bill follows
                // only when the branch's configuration has Imprimir_Fechamento_Concluir set.
                this.ImprimirItensSetores(comanda, false);

                /* Imprimir Fechamento Conta */
                PES_Configuracao_Filial configuracao = this.repositorio.Consulta<PES_Configuracao_Filial>(x => x.Id_Filial == comanda.Filial.Id_Filial).FirstOrDefault();
                if (configuracao.Imprimir_Fechamento_Concluir)
                {
                    this.ImprimirFechamentoComanda(comanda);
                }

            }
            catch (Exception ex)
            {
                // Because the method returns nothing, errors are only written to the file log and
                // the caller gets no report of them.
                FileLog.GravarLog(ex, "ImprimirComandaThread");

            }

            long tempoFinal = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond - tempoInicial;
            FileLog.GravarLog("Método: ImprimirComandaThread() Tempo de execução: " + tempoFinal);

            // Forces a full garbage collection at the end of every call, whether or not the call
            // failed.
            GC.Collect();
        }

        [HttpPost]
        public JsonResult ConcluirComanda(ComandaModel pComandaModel)
        {
            long tempoInicial = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            try
            {
                // VendedorAutenticado runs before the private ConcluirComanda validates anything,
                // so a failure to resolve the seller comes first. No permission flag is checked
                // here, unlike in cancellation.
                this.ConcluirComanda(pComandaModel.ComandaId, VendedorAutenticado(pComandaModel.Vendedor).Id);
                this.LimparCamposComandaModel(pComandaModel);
            }
            catch (Exception ex)
            {
                pComandaModel.ListaErros.Clear();
                pComandaModel.ListaErros.Add(ex.Message);
            }

            long tempoFinal = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond - tempoInicial;
            FileLog.GravarLog("Método: ConcluirComanda() Tempo de execução: " + tempoFinal);

            // The elapsed time is logged and a collection is forced even when the conclusion
            // failed.
            GC.Collect();

            return Json(JsonHelper.ConverterParaJson(pComandaModel));
        }

        private void ConcluirComanda(int idComanda, short idUsuarioConclusao)
        {
            if (idComanda <= 0)
            {
                throw new Exception("Não foi possível localizar a comanda, pois o código é inválido");
            }
            COM_Pre_Venda comanda = this.repositorio.Retorna<COM_Pre_Venda>(idComanda);
            if (comanda == null)
            {
                throw new Exception("Não foi possível localizar a comanda");
            }

            // The items are read from the repository, not from the model, so only saved items
            // count.
            List<COM_Item_Pre_Venda> itensComanda = this.repositorio.Consulta<COM_Item_Pre_Venda>(x => x.Pre_Venda.Id_Pre_Venda == idComanda).ToList();
            if (itensComanda.Count <= 0)
            {
                throw new Exception("Não é possível finalizar a comanda, pois ela não possui itens");
            }
            // The tab is rejected when its items' net totals add up to zero or less. For example,
            // two items of 0.00 each give a sum of 0 and raise the "total é igual a zero" message.
            if (itensComanda.Sum(x => x.Valor_Total_Liquido) <= 0)
            {
                throw new Exception("Não é possível finalizar a comanda, pois o total é igual a zero");
            }

            // Only the status, the conclusion time and the last editor are set.
            // Data_Hora_Alteracao and the cancellation fields are left as they are.
            comanda.Situacao = (short)Enumerados.SituacaoPreVenda.Concluida;
            comanda.Data_Hora_Conclusao = DateTime.Now;
            comanda.Usuario_Alteracao = this.repositorio.Retorna<SIS_Usuario>(idUsuarioConclusao);
            repositorio.Salva(comanda);

            // As in cancellation, a linked table is updated after the save.
            if (comanda.Mesa != null)
            {
                this.AtualizarStatusMesa(comanda.Mesa);
            }
        }
    }
}
