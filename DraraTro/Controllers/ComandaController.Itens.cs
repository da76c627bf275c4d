/*
 * Handles the item-level operations of a comanda (pre-sale order) for an MVC front end: adding
 * items by product or by barcode, cancelling items, applying per-item discounts and notes, editing
 * the order note and opening the order lookup screen. Each public POST action receives the
 * client's ComandaModel and calls a private helper that reads or writes entities through the
 * shared repositorio. It catches any exception into ListaErros, usually reloads the item list with
 * ListarItensComanda, and returns the model serialized as JSON. The barcode action decodes scale
 * labels into a quantity and then hands off to AdicionarItem, which does the lookup, sequencing,
 * pricing and saving.
 */
using SyveVio.Dominio;
using SyveVio.Dominio.Entidade.Sistema;
using SyveVio.Dominio.Entidades.Comercial;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;
using DraraTro.Helpers;
using DraraTro.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;

namespace DraraTro.Controllers
{
    public partial class ComandaController : Controller
    {

        #region Adicionar Item

        /// <summary>
        /// Creates and saves one order line. The product is found by the model's barcode when one
        /// is set, otherwise by idProduto and idVariacao. A null or zero sequencia starts a new
        /// line group. Passing an existing value places the item in that group, and ExcluirItem
        /// later cancels the whole group together.
        /// </summary>
        private void AdicionarItem(ComandaModel pComandaModel, int idProduto, int idVariacao, string quantidade, int? sequencia)
        {
            LGT_Produto_Variacao produtoVariacao;
            LGT_Produto_Sinonimo produtoSinonimo;

            // A failed parse leaves zero, which the quantity check below rejects.
            decimal quantidadeItem = 0;

            // The quantidade argument wins when non-empty, otherwise the model's QuantidadeAdicao
            // is used. decimal.TryParse here uses the current culture, so the decimal separator
            // must match the server culture.
            if (!string.IsNullOrEmpty(quantidade))
                decimal.TryParse(quantidade, out quantidadeItem);
            else
                decimal.TryParse(pComandaModel.QuantidadeAdicao, out quantidadeItem);

            COM_Pre_Venda comanda = this.repositorio.Retorna<COM_Pre_Venda>(pComandaModel.ComandaId);

            // On the barcode path the synonym is looked up first and the variation comes from it.
            // On the other path the variation is found first and the first synonym attached to it
            // is taken. In both cases the synonym's barcode and unit are copied onto the item.
            if (pComandaModel.CodigoBarras != null)
            {
                produtoSinonimo = this.repositorio.Consulta<LGT_Produto_Sinonimo>(x => x.Codigo_Barras.Equals(pComandaModel.CodigoBarras.Codigo)).FirstOrDefault();
                produtoVariacao = produtoSinonimo != null ? produtoSinonimo.Produto_Variacao : null;
            }
            else
            {
                produtoVariacao = this.repositorio.Consulta<LGT_Produto_Variacao>(x => x.Produto.Id_Produto == idProduto && x.Id_Variacao == idVariacao).FirstOrDefault();
                produtoSinonimo = this.repositorio.Consulta<LGT_Produto_Sinonimo>(x => x.Produto_Variacao == produtoVariacao).FirstOrDefault();
            }

            if (comanda == null)
                throw new Exception("Não foi possível carregar a Comanda");

            if (produtoVariacao == null)
                throw new Exception("Não foi possível carregar o produto");

            if (produtoSinonimo == null)
                throw new Exception("Não foi possível carregar o produto sinônimo");

            if (quantidadeItem <= 0)
                throw new Exception("A quantidade deve ser maior que zero");

            if (!sequencia.HasValue || (sequencia.HasValue && sequencia.Value == 0))
            {
                sequencia = 1;

                COM_Item_Pre_Venda ultimoItem = this.repositorio.Consulta<COM_Item_Pre_Venda>(x => x.Pre_Venda == comanda).OrderByDescending(x => x.Sequencia).FirstOrDefault();
                if (ultimoItem != null)
                    sequencia = ultimoItem.Sequencia + 1;
            }

            // The logistics record for the product in the synonym's unit supplies the factor that
            // converts the entered unit into the primary quantity. When no record exists, the
            // quantity is used unchanged.
            LGT_Cadastro_Logistico_Produto multiplicador = this.repositorio.Consulta<LGT_Cadastro_Logistico_Produto>(x => x.Id_Produto == produtoVariacao.Produto.Id_Produto && x.Sigla_Unidade_Logistica.Equals(produtoSinonimo.Sigla_Unidade_Logistica)).FirstOrDefault();

            // Fractional digits are counted on the invariant string, where '.' is always the
            // separator. The quantity is rounded only when they exceed the unit's Casas_Decimais:
            // 2.5678 with 2 decimals becomes 2.57, while 3 stays 3.
            string[] partesQuantidade = quantidadeItem.ToString(CultureInfo.InvariantCulture).Split('.');
            if (partesQuantidade.Length >= 2 && partesQuantidade[1].Length > produtoVariacao.Produto.Unidade_Medida.Casas_Decimais)
                quantidadeItem = Math.Round(quantidadeItem, produtoVariacao.Produto.Unidade_Medida.Casas_Decimais);

            COM_Item_Pre_Venda itemPreVenda = new COM_Item_Pre_Venda();
            itemPreVenda.Pre_Venda = comanda;
            itemPreVenda.Produto_Variacao = produtoVariacao;
            itemPreVenda.Numero_Serie = String.Empty;
            itemPreVenda.Codigo_Sinonimo = produtoSinonimo.Codigo_Barras;
            itemPreVenda.Sigla_Unidade_Logistica = produtoSinonimo.Sigla_Unidade_Logistica;
            itemPreVenda.Sigla_Unidade_Logistica_Secundaria = produtoSinonimo.Sigla_Unidade_Logistica;
            // Example: a box synonym with multiplier 6 and quantity 2 gives Quantidade_Primaria 12
            // and Quantidade_Secundaria 2. At a price of 10.00 the total is 120.00, because totals
            // use the primary quantity.
            itemPreVenda.Quantidade_Primaria = multiplicador != null ? quantidadeItem * multiplicador.Multiplicador : quantidadeItem;
            itemPreVenda.Quantidade_Secundaria = quantidadeItem;
            // Bruto and líquido start equal and only diverge when a discount is applied through
            // AdicionarDescontoItemComanda.
            itemPreVenda.Valor_Unitario_Bruto = Math.Round(produtoVariacao.Produto.Preco_Venda, 2);
            itemPreVenda.Valor_Unitario_Liquido = Math.Round(produtoVariacao.Produto.Preco_Venda, 2);
            itemPreVenda.Valor_Total_Liquido = Math.Round((itemPreVenda.Valor_Unitario_Liquido * itemPreVenda.Quantidade_Primaria), 2);
            itemPreVenda.Imprimir = true;

            // The addon price is per unit, so it raises both unit values and the total is
            // recomputed. A price of 10.00 plus a 1.50 addon with primary quantity 2 gives 23.00.
            if (pComandaModel.PrecoTotalInsumoAdicional > 0)
            {
                //Soma o valor do adicional calculado anteriormente na tela de montagem do pedido
                itemPreVenda.Valor_Unitario_Bruto += pComandaModel.PrecoTotalInsumoAdicional;
                itemPreVenda.Valor_Unitario_Liquido += pComandaModel.PrecoTotalInsumoAdicional;
                itemPreVenda.Valor_Total_Liquido = Math.Round(itemPreVenda.Valor_Unitario_Liquido * itemPreVenda.Quantidade_Primaria, 2);
            }


            itemPreVenda.Usuario_Vendedor = this.repositorio.Retorna<SIS_Usuario>(VendedorAutenticado(pComandaModel.Vendedor).Id);
            itemPreVenda.Nome_Completo_Item = pComandaModel.NomeCompletoItem;
            itemPreVenda.Sequencia = sequencia.Value;

            this.repositorio.Salva(itemPreVenda);

            // The id is read after Salva so the client can refer to the line just created.
            pComandaModel.IdUltimoItemAdicionado = itemPreVenda.Id_Item_Pre_Venda;
        }

        #endregion

        #region Excluir Item

        /// <summary>
        /// Cancels the line group of the chosen item and returns the refreshed list. A failure is
        /// reported in ListaErros, but the list is reloaded anyway so the client gets the current
        /// state.
        /// </summary>
        [HttpPost]
        public JsonResult ExcluirItem(ComandaModel pComandaModel, int idItemComanda)
        {
            try
            {
                this.ExcluirItem(idItemComanda);
            }
            catch (Exception e)
            {
                pComandaModel.ListaErros.Add(e.Message);
            }

            this.ListarItensComanda(pComandaModel);

            return Json(JsonHelper.ConverterParaJson(pComandaModel));
        }

        /// <summary>
        /// Cancels rather than deletes. Every item in the same comanda with the same Sequencia is
        /// flagged Cancelado and saved one by one, so a product and any items added into its
        /// sequence disappear together. Throws when the id does not resolve.
        /// </summary>
        private void ExcluirItem(int idItemComanda)
        {
            COM_Item_Pre_Venda itemPreVenda = this.repositorio.Retorna<COM_Item_Pre_Venda>(idItemComanda);

            if (itemPreVenda == null)
                throw new Exception("Não foi possível recuperar o item da comanda");

            foreach (COM_Item_Pre_Venda item in this.repositorio.Consulta<COM_Item_Pre_Venda>(x => x.Sequencia == itemPreVenda.Sequencia && x.Pre_Venda == itemPreVenda.Pre_Venda).ToList())
            {
                item.Cancelado = true;
                this.repositorio.Salva(item);
            }
        }

        #endregion

        #region Adicionar Item por Codigo De Barras

        /// <summary>
        /// Adds an item from a typed or scanned barcode, passing a null sequence so the item starts
        /// a new line group. A code may be a 13-character scale label that starts with the
        /// configured weighable-product identifier, with the product code length and label content
        /// type both set. Such a label is split into a product code and a five-digit value, and the
        /// value is turned into the quantity.
        /// </summary>
        [HttpPost]
        public JsonResult AdicionarItemCodigobarras(ComandaModel pComandaModel, SelecaoItemPedido itemSelecionado)
        {
            try
            {
                string Valor = "";
                // Only the first general parameters record is read, and its settings drive the
                // scale-label decoding.
                SIS_Parametros_Gerais_Sistema paramsGerais = repositorio.Consulta<SIS_Parametros_Gerais_Sistema>().FirstOrDefault();

                //CÓDIGO DE BARRAS 
                if (pComandaModel.CodigoBarrasInformado != null)
                {
                    if (paramsGerais.Identificador_Produto_Pesavel.HasValue)
                    {
                        if (pComandaModel.CodigoBarrasInformado.StartsWith(paramsGerais.Identificador_Produto_Pesavel.Value.ToString()))
                        {
                            if (pComandaModel.CodigoBarrasInformado.Length == 13)
                            {
                                if (paramsGerais.Caracteres_Codigo_Produto_Balanca.HasValue)
                                {
                                    if (paramsGerais.Tipo_Informacao_Etiqueta_Balanca.HasValue)
                                    {
                                        // The product code starts right after the first character
                                        // and spans Caracteres_Codigo_Produto_Balanca characters.
                                        // The value is always positions 7 to 11, and the final
                                        // character is not read. Example with length 5:
                                        // "2001230025006" gives product code "00123" and value
                                        // "02500".
                                        string codigoProdutoBalanca = pComandaModel.CodigoBarrasInformado.Substring(1, paramsGerais.Caracteres_Codigo_Produto_Balanca.Value);

                                        Valor = pComandaModel.CodigoBarrasInformado.Substring(7, 5);

                                        int codigoProduto;
                                        // Parsing to int drops leading zeros, so "00123" becomes
                                        // "123" before it is compared with Codigo_Barras. An
                                        // unparsable code becomes "0".
                                        int.TryParse(codigoProdutoBalanca, out codigoProduto);
                                        pComandaModel.CodigoBarrasInformado = codigoProduto.ToString();
                                    }
                                }
                            }
                        }
                    }
                }


                //BUSCA PRODUTO E ANALISA QUANTIDADE
                LGT_Produto_Sinonimo produtoSinonimo = null;

                // Typed codes are looked up by CodigoBarrasInformado, which the label decoding may
                // have rewritten. Otherwise the model's CodigoBarras object must carry a code.
                // Both lookups accept only active products flagged Integrar_Tablet whose hierarchy
                // is flagged Integrar.
                if (pComandaModel.CodigoBarrasDigitado)
                {
                    produtoSinonimo = this.repositorio.Consulta<LGT_Produto_Sinonimo>(x => x.Codigo_Barras.Equals(pComandaModel.CodigoBarrasInformado) && x.Produto.Integrar_Tablet == true && x.Produto.Hierarquia_Produto.Integrar == true && x.Produto.Situacao == (short)SyveVio.Dominio.Entidades.Enumerados.SituacaoProduto.Ativo).FirstOrDefault();

                    if (produtoSinonimo == null)
                        throw new Exception("Produto não encontrado");
                }
                else
                {

                    if (pComandaModel.CodigoBarras == null || string.IsNullOrEmpty(pComandaModel.CodigoBarras.Codigo))
                        throw new Exception("Código de barras é obrigatório");

                    produtoSinonimo = this.repositorio.Consulta<LGT_Produto_Sinonimo>(x => x.Codigo_Barras.Equals(pComandaModel.CodigoBarras.Codigo) && x.Produto.Integrar_Tablet == true && x.Produto.Hierarquia_Produto.Integrar == true && x.Produto.Situacao == (short)SyveVio.Dominio.Entidades.Enumerados.SituacaoProduto.Ativo).FirstOrDefault();

                    if (produtoSinonimo == null)
                        throw new Exception("Produto não encontrado");

                }

                //Se digitou o valor de 5 caracteres (P1 => 00250), terá que calcular o valoar para peso na hora
                if (Valor != "")
                {
                    // Converts the label value into kilograms rounded to three decimals. For Peso,
                    // grams become kilograms, so 02500 gives 2.5. For PrecoTotal, cents become
                    // currency and are divided by the unit price, so 02500 gives 25.00, which at
                    // 10.00 per kilo is 2.5.
                    double CalculaValorTotal = (double)produtoSinonimo.Produto.Preco_Venda;
                    double valorEtiqueta = 0;

                    double.TryParse(Valor, out valorEtiqueta);

                    switch (paramsGerais.Tipo_Informacao_Etiqueta_Balanca.Value)
                    {
                        case (short)TipoInformacaoEtiquetaBalanca.Peso:
                            CalculaValorTotal = Math.Round(valorEtiqueta / 1000, 3); //calcula kilo
                            break;
                        case (short)TipoInformacaoEtiquetaBalanca.PrecoTotal:
                            CalculaValorTotal = Math.Round(valorEtiqueta / 100, 2); // passa a dar o valor em reais
                            CalculaValorTotal = Math.Round(CalculaValorTotal / (double)produtoSinonimo.Produto.Preco_Venda, 3, MidpointRounding.AwayFromZero); //transforma o resultado em kilo
                            break;
                    }
                    // The string uses the current culture, matching the current-culture parse in
                    // AdicionarItem. When Valor stays empty, AdicionarItem falls back to
                    // QuantidadeAdicao.
                    Valor = CalculaValorTotal.ToString();
                }
                //ADICIONA O ITEM NA COMANDA
                AdicionarItem(pComandaModel, produtoSinonimo.Produto_Variacao.Produto.Id_Produto, produtoSinonimo.Produto_Variacao.Id_Variacao, Valor, null);
            }
            catch (Exception ex)
            {
                pComandaModel.ListaErros.Add(ex.Message);
            }

            //LISTA ITENS DA COMANDA
            this.ListarItensComanda(pComandaModel);

            // Clears the barcode so the returned model does not carry it into the next scan.
            pComandaModel.CodigoBarras = null;
            return Json(JsonHelper.ConverterParaJson(pComandaModel));
        }

        #endregion

        #region Adicionar Desconto Item Comanda

        /// <summary>
        /// Loads the item into the discount form. A missing item becomes an error message.
        /// </summary>
        [HttpPost]
        public JsonResult CarregarItemComandaDesconto(ComandaModel pComandaModel, int idItemComanda)
        {
            try
            {
                pComandaModel.ItemDesconto = CarregarItemDesconto(idItemComanda);

                if (pComandaModel.ItemDesconto == null)
                    throw new Exception("Não foi possível carregar o item");

            }
            catch (Exception ex)
            {
                pComandaModel.ListaErros.Add(ex.Message);
            }


            return Json(JsonHelper.ConverterParaJson(pComandaModel));
        }

        /// <summary>
        /// Builds the discount form data from a stored item and returns null when the id does not
        /// resolve. Desconto is the percentage of bruto removed in líquido: bruto 10.00 and líquido
        /// 8.00 give 20. A zero bruto yields 0 instead of dividing by zero.
        /// </summary>
        private ItemDesconto CarregarItemDesconto(int idItemComanda)
        {

            ItemDesconto itemDesconto = null;

            COM_Item_Pre_Venda itemPreVenda = this.repositorio.Retorna<COM_Item_Pre_Venda>(idItemComanda);

            if (itemPreVenda != null)
            {
                this.repositorio.Atualizar(itemPreVenda);

                itemDesconto = new ItemDesconto();
                itemDesconto.IdItemComanda = itemPreVenda.Id_Item_Pre_Venda;
                itemDesconto.NomeItem = String.Format("{0} {1}", itemPreVenda.Produto_Variacao.Produto.Nome, itemPreVenda.Produto_Variacao.Nome);
                itemDesconto.ValorUnitarioBruto = itemPreVenda.Valor_Unitario_Bruto;
                itemDesconto.ValorUnitarioLiquido = itemPreVenda.Valor_Unitario_Liquido;
                itemDesconto.Quantidade = itemPreVenda.Quantidade_Primaria;
                itemDesconto.Total = itemPreVenda.Valor_Total_Liquido;
                itemDesconto.Desconto = itemDesconto.ValorUnitarioBruto > 0 ? (((itemDesconto.ValorUnitarioBruto - itemDesconto.ValorUnitarioLiquido) / itemDesconto.ValorUnitarioBruto)) * 100 : 0;
            }


            return itemDesconto;

        }



        /// <summary>
        /// Applies the discount in ItemDesconto and resets the form only on success, so a rejected
        /// entry stays on screen. The item list is reloaded either way.
        /// </summary>
        [HttpPost]
        public JsonResult AdicionarDescontoItemComanda(ComandaModel pComandaModel)
        {
            try
            {
                this.AdicionarDescontoItemComanda(pComandaModel.ItemDesconto);

                pComandaModel.ItemDesconto = new ItemDesconto();
            }
            catch (Exception ex)
            {
                pComandaModel.ListaErros.Add(ex.Message);
            }

            this.ListarItensComanda(pComandaModel);

            return Json(JsonHelper.ConverterParaJson(pComandaModel));

        }

        #endregion

        #region Adicionar Observacao Item Comanda
        /// <summary>
        /// Saves the note for one item, clears the note form on success and reloads the list.
        /// </summary>
        [HttpPost]
        public JsonResult AdicionarObservacaoItem(ComandaModel pComandaModel, int idItemComanda)
        {
            try
            {
                this.AdicionarObservacaoItemComanda(idItemComanda, pComandaModel.ItemObservacao);

                pComandaModel.ItemObservacao = new ItemObservacao();
            }
            catch (Exception ex)
            {
                pComandaModel.ListaErros.Add(ex.Message);
            }

            this.ListarItensComanda(pComandaModel);

            return Json(JsonHelper.ConverterParaJson(pComandaModel));

        }

        /// <summary>
        /// Replaces the item's Observacoes with the submitted text rather than appending to it.
        /// </summary>
        private void AdicionarObservacaoItemComanda(int idItemComanda, ItemObservacao itemObservacao)
        {
            COM_Item_Pre_Venda itemPreVenda = this.repositorio.Retorna<COM_Item_Pre_Venda>(idItemComanda);
            itemPreVenda.Observacoes = itemObservacao.ObservacaoItem;
            this.repositorio.Salva(itemPreVenda);

        }

        /// <summary>
        /// Ignores ids of zero or less and returns the model unchanged. Otherwise it fills the note
        /// form, using an empty note when the item is missing, and builds the classification
        /// checklist from the item's current note.
        /// </summary>
        [HttpPost]
        public JsonResult CarregarItemComandaObservacao(ComandaModel pComandaModel, int idItemComanda, string nomeItem)
        {
            if (idItemComanda > 0)
            {
                try
                {
                    pComandaModel.ItemObservacao = CarregarItemObservacao(idItemComanda, nomeItem);

                    if (pComandaModel.ItemObservacao == null)
                        pComandaModel.ItemObservacao = new ItemObservacao() { ObservacaoItem = "" };

                    CarregarClassificacaoItem(pComandaModel, idItemComanda);
                }
                catch (Exception ex)
                {
                    pComandaModel.ListaErros.Add(ex.Message);
                }
            }


            return Json(JsonHelper.ConverterParaJson(pComandaModel));
        }

        /// <summary>
        /// nomeItem is passed through from the client rather than read from the item. Returns null
        /// when the id does not resolve.
        /// </summary>
        private ItemObservacao CarregarItemObservacao(int idItemComanda, string nomeItem)
        {

            ItemObservacao itemObservacao = null;

            COM_Item_Pre_Venda itemPreVenda = this.repositorio.Retorna<COM_Item_Pre_Venda>(idItemComanda);

            if (itemPreVenda != null)
            {

                this.repositorio.Atualizar(itemPreVenda);

                itemObservacao = new ItemObservacao();
                itemObservacao.IdItemComanda = itemPreVenda.Id_Item_Pre_Venda;
                itemObservacao.NomeItem = nomeItem;
                itemObservacao.ObservacaoItem = itemPreVenda.Observacoes;
            }

            return itemObservacao;

        }

        /// <summary>
        /// Has two modes. In percentage mode Desconto must be above 0 and at most 99, fractions
        /// allowed: bruto 10.00 at 15 gives líquido 8.50, and the total is 8.50 times the primary
        /// quantity. In value mode the new líquido must lie between 0 and bruto inclusive. Neither
        /// result is rounded, unlike in AdicionarItem. Bruto is never changed, so a later discount
        /// is computed from the original price instead of stacking.
        /// </summary>
        private void AdicionarDescontoItemComanda(ItemDesconto itemDesconto)
        {

            COM_Item_Pre_Venda itemPreVenda = this.repositorio.Retorna<COM_Item_Pre_Venda>(itemDesconto.IdItemComanda);

            if (itemPreVenda == null)
                throw new Exception("Não foi possível recuperar o item da comanda");

            if (itemDesconto.DescontoPercentual)
            {
                if (itemDesconto.Desconto <= 0 || itemDesconto.Desconto > 99)
                    throw new Exception("O percentual de desconto deve estar entre 1 e 99%");


                itemPreVenda.Valor_Unitario_Liquido = itemPreVenda.Valor_Unitario_Bruto - ((itemPreVenda.Valor_Unitario_Bruto) * (itemDesconto.Desconto / 100));
                itemPreVenda.Valor_Total_Liquido = itemPreVenda.Valor_Unitario_Liquido * itemPreVenda.Quantidade_Primaria;
            }
            else
            {

                if (itemDesconto.ValorUnitarioLiquido > itemPreVenda.Valor_Unitario_Bruto)
                    throw new Exception("O valor de desconto deve ser menor ou igual ao valor unitário bruto");

                if (itemDesconto.ValorUnitarioLiquido < 0)
                    throw new Exception("O valor unitário com desconto não pode ser negativo");


                itemPreVenda.Valor_Unitario_Liquido = itemDesconto.ValorUnitarioLiquido;
                itemPreVenda.Valor_Total_Liquido = itemDesconto.ValorUnitarioLiquido * itemPreVenda.Quantidade_Primaria;
            }

            this.repositorio.Salva(itemPreVenda);
        }

        #endregion

        #region Adicionar Observacao Comanda

        /// <summary>
        /// Saves the comanda-level note. Unlike the item actions, it does not reload the item list.
        /// </summary>
        [HttpPost]
        public JsonResult AdicionarObservacaoComanda(ComandaModel pComandaModel)
        {
            try
            {
                this.AdicionarObservacao(pComandaModel);
                pComandaModel.ItemObservacao = new ItemObservacao();
            }
            catch (Exception ex)
            {
                pComandaModel.ListaErros.Add(ex.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pComandaModel));

        }

        /// <summary>
        /// Replaces Observacoes of the comanda identified by ComandaId.
        /// </summary>
        private void AdicionarObservacao(ComandaModel pComandaModel)
        {
            COM_Pre_Venda prevenda = this.repositorio.Retorna<COM_Pre_Venda>(pComandaModel.ComandaId);
            prevenda.Observacoes = pComandaModel.Observacao;
            this.repositorio.Salva(prevenda);
        }


        /// <summary>
        /// A null result becomes an empty string so the client always receives text.
        /// </summary>
        [HttpPost]
        public JsonResult CarregarComandaObservacao(ComandaModel pComandaModel, int idComanda)
        {

            try
            {
                pComandaModel.Observacao = this.CarregarObservacao(pComandaModel, idComanda);

                if (pComandaModel.Observacao == null)
                    pComandaModel.Observacao = "";
            }
            catch (Exception ex)
            {
                pComandaModel.ListaErros.Add(ex.Message);
            }


            return Json(JsonHelper.ConverterParaJson(pComandaModel));
        }

        /// <summary>
        /// When the comanda is found, its note replaces the model's. Otherwise the Observacao the
        /// model already held is returned.
        /// </summary>
        private string CarregarObservacao(ComandaModel pComandaModel, int idComanda)
        {

            COM_Pre_Venda prevenda = repositorio.Retorna<COM_Pre_Venda>(idComanda);

            if (prevenda != null)
            {
                pComandaModel.Observacao = prevenda.Observacoes;
            }

            return pComandaModel.Observacao;
        }

        #endregion

        #region Classificacao do Item
        /// <summary>
        /// Rebuilds ListaItensClassificacao with one entry per classification linked to the item's
        /// product. The list is cleared first so repeated calls do not duplicate entries. Returns
        /// the same model instance it received.
        /// </summary>
        private ComandaModel CarregarClassificacaoItem(ComandaModel pComandaModel, int idItemComanda)
        {
            if (idItemComanda > 0)
            {
                int produtoId = 0;
                COM_Item_Pre_Venda itemPreVenda = repositorio.Retorna<COM_Item_Pre_Venda>(idItemComanda);
                produtoId = itemPreVenda.Produto_Variacao.Produto.Id_Produto;
                List<LGT_Produto_Classificacao> retorno = this.repositorio.Consulta<LGT_Produto_Classificacao>(x => x.Produto.Id_Produto == produtoId).ToList<LGT_Produto_Classificacao>();
                pComandaModel.ListaItensClassificacao.Clear();

                if (retorno.Count > 0)
                {
                    foreach (LGT_Produto_Classificacao produtoClassificacao in retorno)
                    {
                        ItemClassificacao itemClas = new ItemClassificacao()
                        {
                            DescricaoItemClassificacao = produtoClassificacao.Item_Classificacao.Descricao,
                            IdItemClassificacao = produtoClassificacao.Item_Classificacao.Id_Item,
                            IdProduto = produtoClassificacao.Produto.Id_Produto,
                            Marcado = VerificarClassificacaoMarcada(produtoClassificacao.Item_Classificacao, itemPreVenda.Observacoes)                            
                        };

                        pComandaModel.ListaItensClassificacao.Add(itemClas);
                    }
                }

            }
            return pComandaModel;
        }

        /// <summary>
        /// Marks a classification as selected when its description appears anywhere in the item's
        /// note. The match is an ordinal, case-sensitive substring test: the note "sem cebola, bem
        /// passado" marks "sem cebola" but not "Sem Cebola". A null note counts as empty, so
        /// nothing is marked.
        /// </summary>
        private bool VerificarClassificacaoMarcada(LGT_Item_Classificacao_Produto itemClassificacao, string observacaoItemComanda)
        {
            if (observacaoItemComanda == null)
                observacaoItemComanda = "";

            if (observacaoItemComanda.Contains(itemClassificacao.Descricao))
                return true;
            else
                return false;
        }
        #endregion

        #region Consulta
        /// <summary>
        /// Opens the lookup screen, showing the numeric keypad by default so the seller can
        /// identify. When loginInicial is set, the logged-in user's credentials are validated
        /// instead and the keypad is hidden. If that seller may consult, comandas are listed. The
        /// model goes to the view as a JSON string, with an empty master name.
        /// </summary>
        [AuthorizeAttribute]
        public ActionResult ComandaConsulta()
        {
            ComandaConsultaModel comandaConsultaModel = new ComandaConsultaModel();
            comandaConsultaModel.ExibirTecladoNumerico = true;
            comandaConsultaModel.ModoOperacaoTecladoNumerico = "1";

            this.CarregarSituacoes(comandaConsultaModel);

            CarregarConfiguracoes();

            if (loginInicial)
            {   
                //Seguranca
                try
                {
                    comandaConsultaModel.Vendedor = ValidarCredenciaisVendedor(usuarioLogado.Login, usuarioLogado.Senha);
                    comandaConsultaModel.ExibirTecladoNumerico = false;

                    if (!comandaConsultaModel.Vendedor.Permissao.PodeConsultar)
                        throw new Exception("O vendedor não pode consultar as comandas");

                    this.ConsultarComandas(comandaConsultaModel);
                }
                catch (Exception ex)
                {
                    comandaConsultaModel.ListaErros.Add(ex.Message);
                }
            }

            string info = JsonHelper.ConverterParaJson(comandaConsultaModel);

            return View("ComandaConsulta", "", info);
        } 

        #endregion

    }
}
