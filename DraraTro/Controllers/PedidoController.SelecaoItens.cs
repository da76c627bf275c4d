/*
 * Runs the item picker and payment entry for an order, working on a PedidoCadastroModel that the
 * client posts in and gets back as JSON. Root product hierarchies fill the button list first.
 * Choosing a hierarchy replaces the buttons with its child hierarchies or, at a leaf, with its
 * active product variations and their supplies, and adds that hierarchy to a breadcrumb list that
 * RemoverItensMenuNavegacao cuts back. Choosing a product or scanning a barcode, including scale
 * labels, adds an item through AdicionarItem. Payments are saved as credit-card installments or as
 * one record in a transaction, and then totals are recalculated.
 */
using SyveVio.Dominio;
using SyveVio.Dominio.Entidade.Comercial;
using SyveVio.Dominio.Entidade.Logistica;
using SyveVio.Dominio.Entidade.Sistema;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Comercial;
using static SyveVio.Dominio.Entidades.Enumerados;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;
using SyveVio.Framework;
using SyveVio.Framework.Repositorio;
using DraraTro.Helpers;
using DraraTro.Models;
using NHibernate;
using NHibernate.Criterion;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Web.Mvc;
using Newtonsoft.Json;

namespace DraraTro.Controllers
{
    public partial class PedidoController : Controller
    {
        #region Métodos Privados

        /// <summary>
        /// Clears both the button list and the breadcrumb, then builds one button for each root
        /// hierarchy (one with no parent) that is flagged Integrar, in Sequencia order.
        /// </summary>
        private void ListarHierarquiasPai(PedidoCadastroModel pPedidoCadastroModel)
        {
            pPedidoCadastroModel.ListaSelecaoItem = new List<SelecaoItemPedido>();
            pPedidoCadastroModel.ListaItensNavegacao = new List<SelecaoItemPedido>();
            foreach (LGT_Hierarquia_Produto item in repositorio.Consulta<LGT_Hierarquia_Produto>(x => x.Id_Hierarquia_Produto_Pai == null && x.Integrar == true).OrderBy(x => x.Sequencia))
            {
                SelecaoItemPedido selecaoItens = new SelecaoItemPedido();
                selecaoItens.NomeItem = item.Nome;
                // Root names are not cut to 20 characters the way child names are, so the two
                // lengths always match here and DescricaoItem is always empty.
                selecaoItens.DescricaoItem = selecaoItens.NomeItem.Length == item.Nome.Length ? "" : item.Nome;
                selecaoItens.IdHierarquiaPai = item.Id_Hierarquia_Produto_Pai;
                selecaoItens.IdHierarquia = item.Id_Hierarquia_Produto;
                selecaoItens.Quantidade_Partes = item.Quantidade_Partes;
                // Parsing the stored color and writing it back turns it into HTML color notation
                // for the client. A value that FromHtml cannot parse raises an exception.
                selecaoItens.CorFundo = System.Drawing.ColorTranslator.ToHtml(System.Drawing.ColorTranslator.FromHtml(item.Cor_Padrao_Hierarquia));
                selecaoItens.CorFonte = System.Drawing.ColorTranslator.ToHtml(System.Drawing.ColorTranslator.FromHtml(item.Cor_Padrao_Texto_Hierarquia));
                pPedidoCadastroModel.ListaSelecaoItem.Add(selecaoItens);
            }
        }

        /// <summary>
        /// Handles a breadcrumb click. Entries after the clicked one are dropped, and then the
        /// buttons are rebuilt for the entry that is now last. Any exception becomes a ListaErros
        /// entry instead of failing the request.
        /// </summary>
        public JsonResult RemoverItensMenuNavegacao(PedidoCadastroModel pPedidoCadastroModel, SelecaoItemPedido itemSelecionado)
        {
            try
            {
                this.RemoverItensNavegacao(pPedidoCadastroModel, itemSelecionado);
                // If the clicked entry was found, it is now the last one, so its children are
                // reloaded. If the breadcrumb is empty, LastOrDefault gives null and
                // CarregarItemSelecionado reports "Nenhum produto foi localizado".
                CarregarItemSelecionado(pPedidoCadastroModel, pPedidoCadastroModel.ListaItensNavegacao.LastOrDefault());
            }
            catch (Exception e)
            {
                pPedidoCadastroModel.ListaErros.Add(e.Message);
            }
            return Json(DraraTro.Helpers.JsonHelper.ConverterParaJson(pPedidoCadastroModel));
        }

        private void RemoverItensNavegacao(PedidoCadastroModel pPedidoCadastroModel, SelecaoItemPedido itemSelecionado)
        {
            // Matches on both IdHierarquia and NomeItem. NomeItem is the full name from the
            // database that AdicionarItemSelecionadoNavegacao stored, so the client must send back
            // the breadcrumb entry as it received it.
            SelecaoItemPedido item = pPedidoCadastroModel.ListaItensNavegacao.Where(x => x.IdHierarquia.Equals(itemSelecionado.IdHierarquia)
                                                                                      && x.NomeItem.Equals(itemSelecionado.NomeItem)).FirstOrDefault();

            int index = pPedidoCadastroModel.ListaItensNavegacao.IndexOf(item);
            if (index >= 0)
            {
                // Keeps the clicked entry and removes everything after it. For example, with
                // [A,B,C,D] and B clicked, index becomes 2, count is 4-2=2, and C and D are
                // removed. Clicking the last entry gives count 0 and removes nothing, and an entry
                // that is not found leaves the list unchanged.
                index++;
                int count = pPedidoCadastroModel.ListaItensNavegacao.Count - index;
                pPedidoCadastroModel.ListaItensNavegacao.RemoveRange(index, count);
            }
        }

        /// <summary>
        /// Rebuilds ListaInsumos for the product in CodigoBarras, using its Id as the product id.
        /// If CodigoBarras is null, the list is returned untouched.
        /// </summary>
        [HttpPost]
        public JsonResult CarregarInsumos(PedidoCadastroModel pPedidoCadastroModel)
        {
            if (pPedidoCadastroModel.CodigoBarras != null)
            {
                int idProduto = pPedidoCadastroModel.CodigoBarras.Id;
                // Only links with a TipoInsumo other than 0 count as supplies. The first variation
                // found for the product is stamped on every supply model.
                List<LGT_Produto_Insumo> listaInsumos = repositorio.Consulta<LGT_Produto_Insumo>(x => x.Id_Produto == idProduto && x.TipoInsumo != 0).ToList();
                LGT_Produto_Variacao variacao = repositorio.Consulta<LGT_Produto_Variacao>(x => x.Produto.Id_Produto == idProduto).FirstOrDefault();
                pPedidoCadastroModel.ListaInsumos.Clear();

                if (listaInsumos.Count > 0)
                {
                    foreach (LGT_Produto_Insumo insumo in listaInsumos)
                    {
                        InsumoModel insumoModel = new InsumoModel();
                        insumoModel.IdProduto = idProduto.ToString();
                        insumoModel.IdVariacao = variacao.Id_Variacao.ToString();
                        // Each supply is loaded as its own product so that its name and sale price
                        // can be shown. Prices are formatted with "n2", which follows the current
                        // culture.
                        var produtoInsumo = repositorio.Retorna<LGT_Produto>(insumo.Id_Produto_Insumo);
                        insumoModel.Nome = produtoInsumo.Nome;
                        insumoModel.TipoInsumo = insumo.TipoInsumo;
                        insumoModel.Preco = string.Format("R$ {0}", produtoInsumo.Preco_Venda.ToString("n2"));
                        insumoModel.Quantidade = 0;
                        // Type 1 supplies start checked. Other nonzero types start unchecked, and
                        // every quantity starts at 0.
                        if (insumo.TipoInsumo == 1)
                        {
                            insumoModel.Marcado = true;
                        }
                        pPedidoCadastroModel.ListaInsumos.Add(insumoModel);
                    }

                }
            }

            return Json(DraraTro.Helpers.JsonHelper.ConverterParaJson(pPedidoCadastroModel));
        }

        /// <summary>
        /// Handles a button click. The click either opens a hierarchy or adds a product to the
        /// order, and errors go into ListaErros.
        /// </summary>
        [HttpPost]
        public JsonResult CarregarItem(PedidoCadastroModel pPedidoCadastroModel, SelecaoItemPedido itemSelecionado)
        {
            try
            {
                CarregarItemSelecionado(pPedidoCadastroModel, itemSelecionado);
                // This runs after the load, so if loading throws, the breadcrumb does not grow.
                // Product buttons have no IdHierarquia, so they are never added to the breadcrumb.
                AdicionarItemSelecionadoNavegacao(pPedidoCadastroModel, itemSelecionado);
            }
            catch (Exception e)
            {
                pPedidoCadastroModel.ListaErros.Add(e.Message);
            }
            return Json(DraraTro.Helpers.JsonHelper.ConverterParaJson(pPedidoCadastroModel));
        }

        /// <summary>
        /// Records a payment of the given meio type and then calls ListarMeiosPagamento.
        /// ListarMeiosPagamento is skipped only when an exception escapes; it still runs after the
        /// early returns inside CarregarPagamentoSelecionado.
        /// </summary>
        public JsonResult CarregarMeioPagamento(PedidoCadastroModel pPedidoCadastroModel, int Pagamento)
        {
            try
            {
                this.CarregarPagamentoSelecionado(pPedidoCadastroModel, Pagamento);
                this.ListarMeiosPagamento(pPedidoCadastroModel);
            }
            catch (Exception e)
            {
                pPedidoCadastroModel.ListaErros.Add(e.Message);
            }
            return Json(DraraTro.Helpers.JsonHelper.ConverterParaJson(pPedidoCadastroModel));
        }

        /// <summary>
        /// Adds a product by barcode, either typed (CodigoBarrasInformado) or chosen
        /// (CodigoBarras). On a scale label, the quantity is read from the code itself.
        /// </summary>
        [HttpPost]
        public JsonResult AdicionarItemCodigobarras(PedidoCadastroModel pPedidoCadastroModel, SelecaoItemPedido itemSelecionado)
        {
            try
            {

                string preco = "";
                // General parameters are read from the first row. If there is none, the use of
                // parametros below throws, and the exception is reported through ListaErros.
                SIS_Parametros_Gerais_Sistema parametros = repositorio.Consulta<SIS_Parametros_Gerais_Sistema>().FirstOrDefault();
                if (pPedidoCadastroModel.CodigoBarrasInformado != null)
                {
                    if (parametros.Identificador_Produto_Pesavel != null)
                    {
                        // A barcode counts as a scale label only when it has exactly 13
                        // characters, begins with the weighed-product identifier, and both scale
                        // parameters are set. Otherwise preco stays empty and the barcode is
                        // looked up as typed.
                        if (pPedidoCadastroModel.CodigoBarrasInformado.StartsWith(parametros.Identificador_Produto_Pesavel.ToString()) && pPedidoCadastroModel.CodigoBarrasInformado.Length == 13)
                        {
                            if (parametros.Caracteres_Codigo_Produto_Balanca != null)
                            {
                                if (parametros.Tipo_Informacao_Etiqueta_Balanca != null)
                                {
                                    // The product code always starts at index 1 and runs for the
                                    // configured length, and the label value is always the five
                                    // characters at 7–11. For example, "2001234012507" with length
                                    // 5 gives codigo "00123" and preco "01250".
                                    string codigo = pPedidoCadastroModel.CodigoBarrasInformado.Substring(1, (int)parametros.Caracteres_Codigo_Produto_Balanca);
                                    preco = pPedidoCadastroModel.CodigoBarrasInformado.Substring(7, 5);

                                    int codigoInt;
                                    int.TryParse(codigo, out codigoInt);

                                    // Parsing to an int drops leading zeros, so "00123" becomes
                                    // "123" for the synonym lookup. A code that is not numeric
                                    // becomes "0".
                                    pPedidoCadastroModel.CodigoBarrasInformado = codigoInt.ToString();
                                }

                            }
                        }
                    }
                }

                LGT_Produto_Sinonimo produtoSinonimo = null;
                // The scale rewrite above only affects the typed path. The chosen path always
                // looks up CodigoBarras.Codigo exactly as given.
                if (pPedidoCadastroModel.CodigoBarrasDigitado)
                {
                    produtoSinonimo = repositorio.Consulta<LGT_Produto_Sinonimo>(x => x.Codigo_Barras.Equals(pPedidoCadastroModel.CodigoBarrasInformado)).FirstOrDefault();
                    if (produtoSinonimo == null)
                    {
                        throw new Exception("Produto não encontrado");
                    }
                }
                else
                {
                    if (pPedidoCadastroModel.CodigoBarras == null || String.IsNullOrEmpty(pPedidoCadastroModel.CodigoBarras.Codigo))
                    {
                        throw new Exception("Código de barras é obrigatório");
                    }
                    produtoSinonimo = repositorio.Consulta<LGT_Produto_Sinonimo>(x => x.Codigo_Barras.Equals(pPedidoCadastroModel.CodigoBarras.Codigo)).FirstOrDefault();
                    if (produtoSinonimo == null)
                    {
                        throw new Exception("Produto não encontrado");
                    }
                }
                // For scale labels, preco ends up holding the item quantity, not a price. Label
                // types other than Peso and PrecoTotal leave the product's sale price in
                // preco_venda.
                if (preco != "")
                {
                    double preco_venda = (double)produtoSinonimo.Produto.Preco_Venda;
                    double valorEtiqueta = 0;
                    double.TryParse(preco, out valorEtiqueta);
                    switch (parametros.Tipo_Informacao_Etiqueta_Balanca.Value)
                    {
                        // The weight is read in thousandths. For example, "01250" gives 1250 /
                        // 1000 = 1.25.
                        case (short)TipoInformacaoEtiquetaBalanca.Peso:
                            preco_venda = Math.Round(valorEtiqueta / 1000.00, 3);
                            break;

                        // The label's total is read in cents and divided by the unit sale price to
                        // get the quantity. For example, "01250" gives 12.50, and at a price of
                        // 10.00 that is a quantity of 1.25, rounded to 3 places.
                        case (short)TipoInformacaoEtiquetaBalanca.PrecoTotal:
                            preco_venda = Math.Round(valorEtiqueta / 100.00, 2);
                            preco_venda = Math.Round(preco_venda / (double)produtoSinonimo.Produto.Preco_Venda, 3, MidpointRounding.AwayFromZero);
                            break;
                    }
                    preco = preco_venda.ToString();

                }

                // The ids come from the synonym's variation, while the scale calculation above
                // uses the synonym's Produto price. preco is empty for ordinary barcodes.
                AdicionarItem(pPedidoCadastroModel, produtoSinonimo.Produto_Variacao.Produto.Id_Produto, produtoSinonimo.Produto_Variacao.Id_Variacao, preco, null);
            }
            catch (Exception e)
            {
                pPedidoCadastroModel.ListaErros.Add(e.Message);
            }
            // This runs outside the try, so the order grid is refreshed and the chosen barcode is
            // cleared even when the lookup failed. Each scan therefore starts from a clean state.
            this.ListarGradePedido(pPedidoCadastroModel);
            pPedidoCadastroModel.CodigoBarras = null;

            return Json(DraraTro.Helpers.JsonHelper.ConverterParaJson(pPedidoCadastroModel));
        }

        /// <summary>
        /// Adds a hierarchy click to the breadcrumb. The posted object is refreshed from the
        /// database first, so the entry carries the full, untruncated name and the real parent id.
        /// </summary>
        private void AdicionarItemSelecionadoNavegacao(PedidoCadastroModel pPedidoCadastroModel, SelecaoItemPedido itemSelecionado)
        {
            if (itemSelecionado != null && !String.IsNullOrEmpty(itemSelecionado.IdHierarquia))
            {
                LGT_Hierarquia_Produto pai = repositorio.Consulta<LGT_Hierarquia_Produto>(x => x.Id_Hierarquia_Produto.Equals(itemSelecionado.IdHierarquia)).FirstOrDefault();
                itemSelecionado.IdHierarquiaPai = pai.Id_Hierarquia_Produto_Pai;
                itemSelecionado.IdHierarquia = pai.Id_Hierarquia_Produto;
                itemSelecionado.NomeItem = pai.Nome;
                itemSelecionado.Quantidade_Partes = pai.Quantidade_Partes;
                pPedidoCadastroModel.ListaItensNavegacao.Add(itemSelecionado);
            }
        }

        /// <summary>
        /// Shared by button clicks and breadcrumb clicks. An item with an IdHierarquia opens that
        /// level; an item without one is treated as a product and added to the order.
        /// </summary>
        private void CarregarItemSelecionado(PedidoCadastroModel pPedidoCadastroModel, SelecaoItemPedido itemSelecionado)
        {
            if (itemSelecionado == null)
            {
                throw new Exception("Nenhum produto foi localizado");
            }
            if (!String.IsNullOrEmpty(itemSelecionado.IdHierarquia))
            {
                //Produtos filhos
                pPedidoCadastroModel.ListaSelecaoItem.Clear();
                // Supplies from the previous level are cleared together with the buttons, so the
                // client only sees supplies for the level now shown.
                pPedidoCadastroModel.ListaInsumos.Clear();
                var filhos = repositorio.Consulta<LGT_Hierarquia_Produto>(x => x.Id_Hierarquia_Produto_Pai == itemSelecionado.IdHierarquia && x.Integrar == true).OrderBy(x => x.Sequencia);
                if (filhos.Count() > 0)
                {
                    foreach (LGT_Hierarquia_Produto hierarquiaFilha in filhos)
                    {
                        SelecaoItemPedido selecaoItensFilhos = new SelecaoItemPedido();
                        selecaoItensFilhos.IdProduto = itemSelecionado.IdProduto;
                        // Button labels are cut to 20 characters. DescricaoItem keeps the full
                        // name only when it was cut: a 25-character name gives a 20-character
                        // label plus the full description, and a 12-character name gives an empty
                        // description.
                        selecaoItensFilhos.NomeItem = hierarquiaFilha.Nome.Length > 20 ? hierarquiaFilha.Nome.Substring(0, 20) : hierarquiaFilha.Nome;
                        selecaoItensFilhos.DescricaoItem = selecaoItensFilhos.NomeItem.Length == hierarquiaFilha.Nome.Length ? "" : hierarquiaFilha.Nome;
                        selecaoItensFilhos.Quantidade_Partes = hierarquiaFilha.Quantidade_Partes;
                        selecaoItensFilhos.IdHierarquia = hierarquiaFilha.Id_Hierarquia_Produto;
                        selecaoItensFilhos.CorFundo = System.Drawing.ColorTranslator.ToHtml(System.Drawing.ColorTranslator.FromHtml(hierarquiaFilha.Cor_Padrao_Hierarquia));
                        selecaoItensFilhos.CorFonte = System.Drawing.ColorTranslator.ToHtml(System.Drawing.ColorTranslator.FromHtml(hierarquiaFilha.Cor_Padrao_Texto_Hierarquia));
                        pPedidoCadastroModel.ListaSelecaoItem.Add(selecaoItensFilhos);
                    }
                }
                else
                {
                    // Used when a hierarchy has no integrated children. It lists variations whose
                    // product belongs directly to that hierarchy, is flagged Integrar_Tablet, and
                    // is active, and whose own situation is also active.
                    LGT_Produto aliasProduto = null;
                    LGT_Produto_Variacao aliasVariacao = null;
                    LGT_Hierarquia_Produto aliasHierarquia = null;
                    //Produtos 
                    List<LGT_Produto_Variacao> produtos = repositorio.RepositorioSession.QueryOver<LGT_Produto_Variacao>(() => aliasVariacao)
                        .JoinAlias(pv => pv.Produto, () => aliasProduto)
                        .JoinAlias(() => aliasProduto.Hierarquia_Produto, () => aliasHierarquia)
                        .Where(() => aliasHierarquia.Id_Hierarquia_Produto == itemSelecionado.IdHierarquia &&
                                    aliasProduto.Integrar_Tablet == true &&
                                    aliasProduto.Situacao == (short)SituacaoProduto.Ativo &&
                                    aliasVariacao.Situacao == (short)SituacaoProduto.Ativo)
                        .List().ToList();

                    foreach (LGT_Produto_Variacao p in produtos)
                    {
                        SelecaoItemPedido item = new SelecaoItemPedido();
                        item.IdProduto = p.Produto.Id_Produto.ToString();
                        item.IdVariacao = p.Id_Variacao.ToString();
                        // Products whose unit of measure has decimal places are flagged, so the
                        // client can accept fractional quantities for them.
                        item.PossuiCasasDecimais = p.Produto.Unidade_Medida.Casas_Decimais > 0 ? true : false;
                        string preco = string.Format("(R$ {0})", p.Produto.Preco_Venda.ToString("n2"));
                        item.Preco = preco;

                        string nomeItem = string.Empty;
                        string descricaoItem = string.Empty;
                        // se vier diversos no nome da variação ele traz somente o nome do produto, para que não fique duplicado.
                        if (p.Nome.Equals("Diversos"))
                        {
                            nomeItem = p.Produto.Nome;
                            descricaoItem = p.Produto.Nome;
                        }
                        else
                        {
                            nomeItem = string.Format("{0} {1}", p.Produto.Nome, p.Nome);
                            descricaoItem = string.Format("{0} {1}", p.Produto.Nome, p.Nome);
                        }

                        // For example, product "Pizza" with variation "Grande" gives "Pizza
                        // Grande". A "Diversos" variation gives just "Pizza". Labels are then cut
                        // to 20 characters with the same description rule as the child
                        // hierarchies.
                        item.NomeItem = nomeItem.Length > 20 ? nomeItem.Substring(0, 20) : nomeItem;
                        item.DescricaoItem = item.NomeItem.Length == descricaoItem.Length ? "" : descricaoItem;
                        item.CorFundo = System.Drawing.ColorTranslator.ToHtml(System.Drawing.ColorTranslator.FromHtml(p.Produto.Hierarquia_Produto.Cor_Padrao_Hierarquia));
                        item.CorFonte = System.Drawing.ColorTranslator.ToHtml(System.Drawing.ColorTranslator.FromHtml(p.Produto.Hierarquia_Produto.Cor_Padrao_Texto_Hierarquia));
                        item.Quantidade_Partes = p.Produto.Hierarquia_Produto.Quantidade_Partes;
                        item.ProdutoInsumo = false;
                        // Supplies are queried once per variation. Every product's supplies are
                        // added to the one shared ListaInsumos, each tagged with its IdProduto and
                        // IdVariacao so it can be matched to its button.
                        List<LGT_Produto_Insumo> listaInsumos = repositorio.Consulta<LGT_Produto_Insumo>(x => x.Id_Produto == int.Parse(item.IdProduto) && x.TipoInsumo != 0).ToList();
                        if (listaInsumos.Count > 0)
                        {
                            item.ProdutoInsumo = true;
                            foreach (LGT_Produto_Insumo insumo in listaInsumos)
                            {
                                InsumoModel insumoModel = new InsumoModel();
                                insumoModel.IdProduto = item.IdProduto;
                                insumoModel.IdVariacao = item.IdVariacao;
                                var produtoInsumo = repositorio.Retorna<LGT_Produto>(insumo.Id_Produto_Insumo);
                                insumoModel.Nome = produtoInsumo.Nome;
                                insumoModel.TipoInsumo = insumo.TipoInsumo;
                                insumoModel.Preco = string.Format("R$ {0}", produtoInsumo.Preco_Venda.ToString("n2"));
                                insumoModel.Quantidade = 0;
                                if (insumo.TipoInsumo == 1)
                                {
                                    insumoModel.Marcado = true;
                                }
                                pPedidoCadastroModel.ListaInsumos.Add(insumoModel);
                            }
                        }
                        pPedidoCadastroModel.ListaSelecaoItem.Add(item);
                    }
                }
            }
            else
            {
                //Adicionar item ao pedido
                int produtoId = 0;
                // Ids that are not numeric parse to 0. The empty price string means no scale
                // quantity is passed to AdicionarItem, unlike the barcode path.
                int variacaoId = 0;
                int.TryParse(itemSelecionado.IdProduto, out produtoId);
                int.TryParse(itemSelecionado.IdVariacao, out variacaoId);
                AdicionarItem(pPedidoCadastroModel, produtoId, variacaoId, "", null);
                // Only the order grid is refreshed here. The button list and breadcrumb are left
                // as they were, so the user stays on the same level.
                ListarGradePedido(pPedidoCadastroModel);
            }
        }


        /// <summary>
        /// Saves a payment for an existing order. Nothing happens when idPagamento or IdPedido is
        /// not positive, and validation failures return early before the card operator and
        /// installment fields are reset.
        /// </summary>
        private void CarregarPagamentoSelecionado(PedidoCadastroModel pPedidoCadastroModel, int idPagamento)
        {
            decimal valorPagamento = new decimal();
            if (idPagamento > 0)
            {
                if (pPedidoCadastroModel.IdPedido > 0)
                {
                    COM_Pagamento_Pedido_Venda pagamentoAVista = new COM_Pagamento_Pedido_Venda();
                    // The payment-method list is cleared before validation, so it comes back empty
                    // even when the method returns early with an error.
                    pPedidoCadastroModel.ListaMeiosPagamento.Clear();
                    if (String.IsNullOrEmpty(pPedidoCadastroModel.ValorPagamento))
                    {

                        pPedidoCadastroModel.ListaErros.Add("Informe um valor a ser pago!");
                        return;
                    }

                    // An unparseable value leaves valorPagamento at 0, and that 0 is what gets
                    // validated. The records below parse ValorPagamento again with Decimal.Parse,
                    // which throws on such input.
                    decimal.TryParse(pPedidoCadastroModel.ValorPagamento, out valorPagamento);

                    //Validar se as formas de pagamento informadas não excedem o valor do pedido.                    
                    if (!ValidarLancamentoPagamento(pPedidoCadastroModel, valorPagamento))
                    {
                        return;
                    }

                    //gerar os pagamentos, caso seja forma de pagamento parcelado
                    if ((Int16)idPagamento == (Int16)MeioPagamento.CartaoCredito)
                    {
                        // With zero installments, no card payment is saved, but the fields are
                        // still reset and the totals recalculated below.
                        if (pPedidoCadastroModel.NumeroParcelas > 0)
                        {
                            decimal valorParcela = new decimal();
                            // No rounding is applied. For example, 300.00 in 3 installments gives
                            // 100.00 each, and 100.00 in 3 gives 33.3333… each.
                            valorParcela = Decimal.Parse(pPedidoCadastroModel.ValorPagamento) / pPedidoCadastroModel.NumeroParcelas;
                            for (int i = 1; i <= pPedidoCadastroModel.NumeroParcelas; i++)
                            {
                                COM_Pagamento_Pedido_Venda pagamento = new COM_Pagamento_Pedido_Venda();

                                pagamento.Pedido_Venda = repositorio.Retorna<COM_Pedido_Venda>(pPedidoCadastroModel.IdPedido);
                                pagamento.Operadora_Cartao = pPedidoCadastroModel.OperadoraCartao != null ? repositorio.Retorna<PDV_Operadora_Cartao>(Int16.Parse(pPedidoCadastroModel.OperadoraCartao)) : null;
                                pagamento.Indicador_Forma_Pagamento = IndicadorFormaPagamento.PagamentoAprazo;
                                pagamento.Meio_Pagamento = (MeioPagamento)(Int16)idPagamento;
                                pagamento.Valor_Pagamento = valorParcela;
                                pagamento.Tipo_Integracao = null;
                                pagamento.Cnpj_Credenciadora_Cartao = "";
                                pagamento.Codigo_Autorizacao = "";
                                pagamento.Gerar_Fatura_Nf = false;
                                pagamento.Pago = false;
                                // Installment i is due i times the operator's days to first due
                                // date, counted from now. Without such an operator it falls back
                                // to i × 30 days, so with 3 installments the due dates are +30,
                                // +60 and +90 days.
                                if (pagamento.Operadora_Cartao != null && pagamento.Operadora_Cartao.Quantidade_Dias_Primeiro_Venc != null && pagamento.Operadora_Cartao.Quantidade_Dias_Primeiro_Venc > 0)
                                {
                                    int qtdDias = i * pagamento.Operadora_Cartao.Quantidade_Dias_Primeiro_Venc.Value;
                                    pagamento.Data_Vencimento = DateTime.Now.AddDays(qtdDias);
                                }
                                else
                                {
                                    int qtdDias = i * 30;
                                    pagamento.Data_Vencimento = DateTime.Now.AddDays(qtdDias);
                                }
                                // Each installment is saved on its own through the repository,
                                // outside the explicit transaction that the single-payment branch
                                // uses.
                                repositorio.Salva(pagamento);
                            }
                        }
                    }
                    else
                    {
                        using (var transaction = sessao.BeginTransaction())
                        {
                            try
                            {
                                // A single payment is recorded as paid and à vista. Its due date
                                // comes from DataVencimento when one is given.
                                pagamentoAVista.Pedido_Venda = repositorio.Retorna<COM_Pedido_Venda>(pPedidoCadastroModel.IdPedido);
                                pagamentoAVista.Operadora_Cartao = pPedidoCadastroModel.OperadoraCartao != null ? repositorio.Retorna<PDV_Operadora_Cartao>(Int16.Parse(pPedidoCadastroModel.OperadoraCartao)) : null;
                                pagamentoAVista.Indicador_Forma_Pagamento = IndicadorFormaPagamento.PagamentoAvista;
                                pagamentoAVista.Meio_Pagamento = (MeioPagamento)(Int16)idPagamento;
                                pagamentoAVista.Valor_Pagamento = Decimal.Parse(pPedidoCadastroModel.ValorPagamento);
                                pagamentoAVista.Tipo_Integracao = null;
                                pagamentoAVista.Cnpj_Credenciadora_Cartao = "";
                                pagamentoAVista.Codigo_Autorizacao = "";
                                pagamentoAVista.Gerar_Fatura_Nf = false;
                                pagamentoAVista.Pago = true;

                                if (!String.IsNullOrEmpty(pPedidoCadastroModel.DataVencimento))
                                {
                                    pagamentoAVista.Data_Vencimento = DateTime.Parse(pPedidoCadastroModel.DataVencimento);
                                }
                                else
                                {
                                    pagamentoAVista.Data_Vencimento = null;
                                }
                                // Cash and debit payments never keep a due date, even when
                                // DataVencimento was sent.
                                if ((Int16)idPagamento == (Int16)MeioPagamento.Dinheiro || (Int16)idPagamento == (Int16)MeioPagamento.CartaoDebio)
                                {
                                    pagamentoAVista.Data_Vencimento = null;
                                }
                                // "SemPagamento" is stored as an unpaid à prazo entry due 30 days
                                // from now, overriding the fields set above.
                                if ((Int16)idPagamento == (Int16)MeioPagamento.SemPagamento)
                                {
                                    pagamentoAVista.Indicador_Forma_Pagamento = IndicadorFormaPagamento.PagamentoAprazo;
                                    pagamentoAVista.Data_Vencimento = DateTime.Now.AddDays(30);
                                    pagamentoAVista.Pago = false;
                                }

                                sessao.SaveOrUpdate(pagamentoAVista);


                                // The save is flushed before the commit. On an exception, the
                                // message goes into ListaErros, and the transaction is disposed
                                // without a commit, which rolls it back in NHibernate.
                                sessao.Flush();
                                transaction.Commit();
                            }
                            catch (Exception e)
                            {
                                pPedidoCadastroModel.ListaErros.Add(e.Message);

                            }
                        }
                    }
                    // The card operator and installment count are reset for the next entry, and
                    // the order totals are recalculated with the new payment.
                    pPedidoCadastroModel.OperadoraCartao = "-1";
                    pPedidoCadastroModel.NumeroParcelas = 1;
                    AtualizarValoresTotais(pPedidoCadastroModel);
                }
            }
        }
        #endregion
    }
}
