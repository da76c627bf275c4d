/*
 * Handles the money and item side of a sales order, keeping the caller's PedidoCadastroModel in
 * step with what is stored. Most endpoints read and write through the controller's repositorio and
 * return the same model as JSON via JsonHelper.ConverterParaJson, with failures reported in
 * ListaErros. Item insertion writes an item row and its grade row together inside one sessao
 * transaction. Balance, change and paid values are kept as formatted strings on the model;
 * AtualizarValoresTotais rebuilds them from stored payments, and FinalizarPedido only liberates
 * the order once PedidoTotalSaldo parses as zero.
 */
using SyveVio.Dominio.Entidade.Comercial;
using SyveVio.Dominio.Entidades.Comercial;
using static SyveVio.Dominio.Entidades.Enumerados;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Framework.Repositorio;
using SyveVio.Framework.Util;
using SyveVio.Relatorio;
using NHibernate;
using DraraTro.Helpers;
using DraraTro.Models;
using Microsoft.Reporting.WebForms;
using System;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Newtonsoft.Json;
using System.Security.Cryptography;
using NHibernate.Criterion;
using NHibernate.Linq;

namespace DraraTro.Controllers
{
    /// <summary>
    /// Controller do Pedido
    /// </summary>
    public partial class PedidoController : Controller
    {
        #region Métodos Auxiliares

        /// <summary>
        /// Atualiza o saldo considerando os pagamentos
        /// e os valores totais do modelo
        /// </summary>
        /// <param name="pPedidoCadastroModel"></param>
        public void AtualizarValoresTotais(PedidoCadastroModel pPedidoCadastroModel)
        {
            // Balance, change and paid amounts come from the sum of the order's stored payments,
            // not from the paid value the model already carries.
            decimal pedidoTotal = 0;
            decimal pedidoTotalPago = 0;
            decimal valorFrete = 0;

            // A missing or unparsable total leaves pedidoTotal at 0; parsing uses the current
            // culture.
            decimal.TryParse(pPedidoCadastroModel.PedidoTotal, out pedidoTotal);
            decimal.TryParse(pPedidoCadastroModel.PedidoTotalPago, out pedidoTotalPago);
            decimal.TryParse(pPedidoCadastroModel.ValorFrete.ToString(), out valorFrete);

            try
            {
                // Example: total 100 with payments of 70 and 50 gives a sum of 120, so the balance
                // is first written as -20.00.
                pPedidoCadastroModel.PedidoTotalSaldo = (pedidoTotal - repositorio.Consulta<COM_Pagamento_Pedido_Venda>(x => x.Pedido_Venda.Id_Pedido_Venda == pPedidoCadastroModel.IdPedido)
                    .Sum(x => x.Valor_Pagamento)).ToString("n2");

                // A negative balance means overpayment, so the balance is shown as zero instead;
                // in the example above it becomes "0,00".
                if ((pedidoTotal - repositorio.Consulta<COM_Pagamento_Pedido_Venda>(x => x.Pedido_Venda.Id_Pedido_Venda == pPedidoCadastroModel.IdPedido)
                    .Sum(x => x.Valor_Pagamento)) < 0)
                {
                    pPedidoCadastroModel.PedidoTotalSaldo = "0,00";
                }

                // Clears the entry field so the next payment starts empty.
                pPedidoCadastroModel.ValorPagamento = "";
                // Change is the reverse difference: 120 - 100 gives 20.00, while an underpaid
                // order would give a negative number, which the next check replaces with "0,00".
                pPedidoCadastroModel.PedidoTroco = (repositorio.Consulta<COM_Pagamento_Pedido_Venda>(x => x.Pedido_Venda.Id_Pedido_Venda == pPedidoCadastroModel.IdPedido)
                    .Sum(x => x.Valor_Pagamento) - pedidoTotal).ToString("n2");

                if (repositorio.Consulta<COM_Pagamento_Pedido_Venda>(x => x.Pedido_Venda.Id_Pedido_Venda == pPedidoCadastroModel.IdPedido)
                    .Sum(x => x.Valor_Pagamento) - pedidoTotal < 0)
                {
                    pPedidoCadastroModel.PedidoTroco = "0,00";
                }

                // The paid field shows the stored sum formatted with two decimals, 120.00 in the
                // example.
                pPedidoCadastroModel.PedidoTotalPago = repositorio.Consulta<COM_Pagamento_Pedido_Venda>(x => x.Pedido_Venda.Id_Pedido_Venda == pPedidoCadastroModel.IdPedido)
                    .Sum(x => x.Valor_Pagamento).ToString("n2");

            }catch (Exception)
            {
                // Any failure while querying leaves the whole total as balance, unformatted, and
                // paid and change at zero.
                pPedidoCadastroModel.PedidoTotalSaldo = pedidoTotal.ToString();
                pPedidoCadastroModel.PedidoTotalPago = "0,00";
                pPedidoCadastroModel.PedidoTroco = "0,00";
            }
        }

        #endregion

        #region Parcelas

        /// <summary>
        /// Carrega o parcelamento do Pedido
        /// </summary>
        /// <param name="pPedidoCadastroModel"></param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult CarregarParcelamento(PedidoCadastroModel pPedidoCadastroModel)
        {
            // The model is serialized back as received; no parcel data is computed here.
            return Json(JsonHelper.ConverterParaJson(pPedidoCadastroModel));
        }

        #endregion

        #region Meios de Pagamento

        /// <summary>
        /// Remove um meio de pagamento
        /// no banco de dados
        /// </summary>
        /// <param name="pPedidoCadastroModel"></param>
        /// <param name="IdPagamento"></param>
        /// <returns>Json com os meios de pagamentos</returns>
        [HttpPost]
        public JsonResult RemoverPagamento(PedidoCadastroModel pPedidoCadastroModel, int IdPagamento)
        {
            // A non-positive id skips the deletion and returns the model untouched.
            if (IdPagamento > 0)
            {
                try
                {
                    // The payment is deleted before the totals are rebuilt, so the sums in
                    // AtualizarValoresTotais no longer include it.
                    var pagamento = repositorio.Retorna<COM_Pagamento_Pedido_Venda>(IdPagamento);

                    repositorio.Exclui<COM_Pagamento_Pedido_Venda>(pagamento);

                    // The payment list is refreshed first, then balance, change and paid are
                    // recomputed from the remaining payments.
                    this.ListarMeiosPagamento(pPedidoCadastroModel);

                    this.AtualizarValoresTotais(pPedidoCadastroModel);

                }catch (Exception ex)
                {
                    // Only the message goes back to the client; the model keeps whatever values
                    // were set before the failure.
                    pPedidoCadastroModel.ListaErros.Add(ex.Message);
                }
               
            }

            return Json(JsonHelper.ConverterParaJson(pPedidoCadastroModel));            
        }       

        /// <summary>
        /// Validação dos valores de lançamento
        /// Verifica se o valor de pagamento é maior que o saldo
        /// Caso verdadeiro, o valor do troco é setado e o saldo é zerado
        /// </summary>
        /// <param name="pPedidoCadastroModel"></param>
        /// <param name="valorLancamento"></param>
        /// <returns></returns>
        public bool ValidarLancamentoPagamento(PedidoCadastroModel pPedidoCadastroModel, decimal valorLancamento)
        {
            // Works only on the model's strings; nothing is read from or written to the database.
            decimal saldoTotal = 0;
            decimal totalPagamento = 0;

            if (pPedidoCadastroModel != null)
            {
                // A null model or a zero or negative value leaves every field unchanged.
                if (valorLancamento > 0.0m)
                {
                    decimal.TryParse(pPedidoCadastroModel.PedidoTotalSaldo, out saldoTotal);
                    decimal.TryParse(pPedidoCadastroModel.PedidoTotal, out totalPagamento);
                    
                    // Example: balance 50 and a payment of 80 give change "30" and balance "0,00";
                    // a payment of 40 leaves the balance as it was.
                    if (valorLancamento > saldoTotal)
                    {
                        pPedidoCadastroModel.PedidoTroco = (valorLancamento - saldoTotal).ToString();
                        pPedidoCadastroModel.PedidoTotalSaldo = "0,00";
                    }
                    // The paid field takes this single payment's value, not a running total, and
                    // is written without two-decimal formatting.
                    pPedidoCadastroModel.PedidoTotalPago = valorLancamento.ToString();

                } 
            }
            // Returns true on every path; the outcome is carried by the model fields.
            return true;
        }

        #endregion

        #region Itens Pedido

        private void AdicionarItem(PedidoCadastroModel pPedidoCadastroModel, int idProduto, int idVariacao, string quantidade, int? sequenciaAgrupamento)
        {
            // The order is loaded once and used for the sequence lookup, the item lookup and the
            // new rows.
            var pedido = repositorio.Retorna<COM_Pedido_Venda>(pPedidoCadastroModel.IdPedido);
            LGT_Produto produto;
            LGT_Produto_Variacao produtoVariacao;
            LGT_Produto_Sinonimo produtoSinonimo;

            // With a bar code, product and variation are found through the bar-code synonym, and
            // idProduto and idVariacao are ignored.
            if (pPedidoCadastroModel.CodigoBarras != null)
            {
                produtoSinonimo = repositorio.Consulta<LGT_Produto_Sinonimo>(x => x.Codigo_Barras.Equals(pPedidoCadastroModel.CodigoBarras.Codigo)).FirstOrDefault();
                if (produtoSinonimo == null)
                    throw new Exception("Produto não encontrado");
                produtoVariacao = produtoSinonimo.Produto_Variacao;
                produto = repositorio.Retorna<LGT_Produto>(produtoVariacao.Produto.Id_Produto);
            }
            else
            {
                // Without a bar code, the variation comes from the product and variation ids, and
                // its first synonym is fetched for the unit check further down.
                produtoVariacao = repositorio.Consulta<LGT_Produto_Variacao>(x => x.Produto.Id_Produto == idProduto && x.Id_Variacao == idVariacao).FirstOrDefault();
                produto = repositorio.Retorna<LGT_Produto>(idProduto);
                produtoSinonimo = repositorio.Consulta<LGT_Produto_Sinonimo>(x => x.Produto_Variacao == produtoVariacao).FirstOrDefault();
            }

            // A missing or zero grouping starts a new group numbered one past the highest in the
            // order, or 1 for an empty order; for example, groups up to 3 make this item group 4.
            if(!sequenciaAgrupamento.HasValue || (sequenciaAgrupamento.HasValue && sequenciaAgrupamento.Value == 0))
            {
                sequenciaAgrupamento = 1;

                var ultimoItem = repositorio.Consulta<COM_Item_Pedido_Venda>(x => x.Pedido_Venda == pedido).OrderByDescending(x => x.Sequencia_Agrupamento).FirstOrDefault();

                if(ultimoItem != null)
                {
                    sequenciaAgrupamento = ultimoItem.Sequencia_Agrupamento + 1;
                }
            }
            
            decimal quantidadePedido = 0;

            // A non-empty quantidade takes a direct path that always adds a new item with its own
            // grade row; an empty one uses QuantidadeAdicao, validates it and may merge into an
            // existing item.
            if(!string.IsNullOrEmpty(quantidade))
            {
                // Unparsable text leaves the quantity at 0 here.
                decimal.TryParse(quantidade, out quantidadePedido);
                using (var t = this.sessao.BeginTransaction())
                { 
                    try
                    {
                        // Item and grade row are saved in one transaction so that neither is
                        // stored without the other.
                        COM_Item_Pedido_Venda itemPedido = new COM_Item_Pedido_Venda();
                        itemPedido.Pedido_Venda = pedido;
                        itemPedido.Sequencia_Item = this.Retorna_Sequencia(pedido);
                        itemPedido.Sequencia_Agrupamento = sequenciaAgrupamento.Value;
                        itemPedido.Produto = produtoVariacao.Produto;
                        decimal valorAdicionais = 0;
                        // Only a positive add-on price is added to the product's sale price.
                        if (pPedidoCadastroModel.PrecoTotalInsumoAdicional > 0)
                        {
                            valorAdicionais = pPedidoCadastroModel.PrecoTotalInsumoAdicional;
                        }
                        // Example: sale price 10.00 plus add-ons 2.50 gives a unit price of 12.50;
                        // the discounted and taxable unit prices are the same value because no
                        // discount is applied.
                        itemPedido.Valor_Unitario = produtoVariacao.Produto.Preco_Venda + valorAdicionais;
                        itemPedido.Valor_Unitario_Com_Desconto = (produtoVariacao.Produto.Preco_Venda + valorAdicionais) - (0);
                        itemPedido.Valor_Unitario_Liquido_Tributavel = itemPedido.Valor_Unitario_Com_Desconto;
                        itemPedido.Hash_Md5 = string.Empty;
                        itemPedido.Observacao = !string.IsNullOrEmpty(pPedidoCadastroModel.nomeCompletoItem) ? pPedidoCadastroModel.nomeCompletoItem : string.Empty;

                        this.sessao.SaveOrUpdate(itemPedido);
                        // The name is cleared so that it does not carry over to the next item
                        // added with the same model.
                        pPedidoCadastroModel.nomeCompletoItem = string.Empty;

                        COM_Grade_Pedido_Venda gradePedido = new COM_Grade_Pedido_Venda();
                        gradePedido.Pedido_Venda = pedido;
                        gradePedido.Sequencia_Item = itemPedido.Sequencia_Item;
                        gradePedido.ProdutoVariacao = produtoVariacao;
                        gradePedido.Sequencia_Agrupamento = sequenciaAgrupamento.Value;
                        // The grade row is new, so the += starts from its default quantity and the
                        // stored quantity equals the requested one.
                        gradePedido.Quantidade += quantidadePedido;
                        gradePedido.Quantidade_Original += quantidadePedido;
                        gradePedido.Quantidade_Tributavel = gradePedido.Quantidade;
                        gradePedido.Quantidade_Entrega = 0;
                        gradePedido.Sigla_Unidade_Logistica = produto.Unidade_Medida.Sigla;
                        gradePedido.Sigla_Unidade_Logistica_Tributavel = produto.Unidade_Medida.Sigla;
                        gradePedido.Situacao_Entrega = SituacaoEntregaPedido.EmSeparacao;
                        // Example: 3 × 12.50 gives gross, taxable and net totals of 37.50, each
                        // rounded to two places, so the discount total is 0.
                        gradePedido.Valor_Total_Bruto = Math.Round(gradePedido.Quantidade * itemPedido.Valor_Unitario, 2);
                        gradePedido.Valor_Total_Tributavel = Math.Round(gradePedido.Quantidade_Tributavel * itemPedido.Valor_Unitario_Liquido_Tributavel, 2);
                        gradePedido.Valor_Total_Liquido = Math.Round(gradePedido.Quantidade * itemPedido.Valor_Unitario_Com_Desconto, 2);
                        gradePedido.Valor_Total_Descontos = gradePedido.Valor_Total_Bruto - gradePedido.Valor_Total_Liquido;

                        this.sessao.SaveOrUpdate(gradePedido);

                        // Flushing before the commit sends both inserts inside the open
                        // transaction.
                        this.sessao.Flush();
                        t.Commit();

                        pPedidoCadastroModel.QuantidadeAdicao = "";
                    }
                    catch (Exception e)
                    { 
                        
                        // The error is logged and the transaction rolled back before the exception
                        // goes back to the caller.
                        FileLog.GravarLog("Mensagem do erro: "  + e.Message);
                        t.Rollback();
                        throw e;
                    }
                }
            }
            else
            {
                // An empty QuantidadeAdicao means one unit; non-numeric text makes decimal.Parse
                // throw before any transaction is opened.
                quantidadePedido = !string.IsNullOrEmpty(pPedidoCadastroModel.QuantidadeAdicao) ? decimal.Parse(pPedidoCadastroModel.QuantidadeAdicao) : 1m;

                // Order, variation, synonym and a positive quantity are all checked before
                // anything is written.
                if (pedido == null)
                {
                    throw new Exception("Não foi possível carregar o Pedido");
                }

                if (produtoVariacao == null)
                {
                    throw new Exception("Não foi possível carregar o produto");
                }

                if (produtoSinonimo == null)
                {
                    throw new Exception("Não foi possível carregar o produto sinônimo");
                }

                if (quantidadePedido <= 0)
                {
                    throw new Exception("A quantidade deve ser maior que zero");
                }

                var produtoLogistico = repositorio.Consulta<LGT_Cadastro_Logistico_Produto>(x => x.Id_Produto == produtoVariacao.Produto.Id_Produto && x.Sigla_Unidade_Logistica.Equals(produtoSinonimo.Sigla_Unidade_Logistica)).FirstOrDefault();

                // The decimal part is measured in invariant text: 1.255 splits into "1" and "255",
                // and three digits against Casas_Decimais 2 is rejected. Trailing zeros kept in
                // the decimal's scale count as well, so 1.50 has two digits.
                string[] partesQuantidade = quantidadePedido.ToString(CultureInfo.InvariantCulture).Split('.');
                if (partesQuantidade.Length >= 2)
                {
                    if (partesQuantidade[1].Length > produtoVariacao.Produto.Unidade_Medida.Casas_Decimais)
                    {
                        String mensagem = "O produto não aceita casas decimais";
                        if (produtoVariacao.Produto.Unidade_Medida.Casas_Decimais > 0)
                        {
                            mensagem = string.Format("O produto inserido só aceita {0} casas decimais.", produtoVariacao.Produto.Unidade_Medida.Casas_Decimais);
                        }
                        throw new Exception(mensagem);
                    }
                }

                // Looks for an item of this order with the same product whose Observacao equals
                // the item name, so the same product with different names stays on separate lines.
                var itemPedido = repositorio.Consulta<COM_Item_Pedido_Venda>(x => x.Pedido_Venda == pedido && x.Produto.Id_Produto == produtoVariacao.Produto.Id_Produto && x.Observacao.Equals(pPedidoCadastroModel.nomeCompletoItem)).FirstOrDefault();

                using (var t = this.sessao.BeginTransaction())
                { 
                    try
                    {
                        // A match with a non-empty name adds one unit to the existing item instead
                        // of the requested quantity; otherwise a new item row is created.
                        if(itemPedido != null && !string.IsNullOrEmpty(pPedidoCadastroModel.nomeCompletoItem) && itemPedido.Observacao != null)
                        {
                            if (pPedidoCadastroModel.nomeCompletoItem.Equals(itemPedido.Observacao))
                            {
                                quantidadePedido = 1;
                            }
                            else
                            {
                                itemPedido = new COM_Item_Pedido_Venda();
                                itemPedido.Pedido_Venda = pedido;
                                itemPedido.Sequencia_Item = this.Retorna_Sequencia(pedido);
                                itemPedido.Sequencia_Agrupamento = sequenciaAgrupamento.Value;
                                itemPedido.Produto = produtoVariacao.Produto;
                                decimal valorAdicionais = 0;
                                if (pPedidoCadastroModel.PrecoTotalInsumoAdicional > 0)
                                {
                                    valorAdicionais = pPedidoCadastroModel.PrecoTotalInsumoAdicional;
                                }
                                itemPedido.Valor_Unitario = produtoVariacao.Produto.Preco_Venda + valorAdicionais;
                                itemPedido.Valor_Unitario_Com_Desconto = (produtoVariacao.Produto.Preco_Venda + valorAdicionais) - (0);
                                itemPedido.Valor_Unitario_Liquido_Tributavel = itemPedido.Valor_Unitario_Com_Desconto;
                                itemPedido.Hash_Md5 = string.Empty;
                                itemPedido.Observacao = pPedidoCadastroModel.nomeCompletoItem;

                                this.sessao.SaveOrUpdate(itemPedido);
                            }
                            
                        }

                        // With no match, a new item is created in the same way as on the direct
                        // path.
                        if (itemPedido == null)
                        {

                            itemPedido = new COM_Item_Pedido_Venda();
                            itemPedido.Pedido_Venda = pedido;
                            itemPedido.Sequencia_Item = this.Retorna_Sequencia(pedido);
                            itemPedido.Sequencia_Agrupamento = sequenciaAgrupamento.Value;
                            itemPedido.Produto = produtoVariacao.Produto;
                            decimal valorAdicionais = 0;
                            if (pPedidoCadastroModel.PrecoTotalInsumoAdicional > 0)
                            {
                                valorAdicionais = pPedidoCadastroModel.PrecoTotalInsumoAdicional;
                            }
                            itemPedido.Valor_Unitario = produtoVariacao.Produto.Preco_Venda + valorAdicionais;
                            itemPedido.Valor_Unitario_Com_Desconto = (produtoVariacao.Produto.Preco_Venda + valorAdicionais) - (0);
                            itemPedido.Valor_Unitario_Liquido_Tributavel = itemPedido.Valor_Unitario_Com_Desconto;
                            itemPedido.Hash_Md5 = string.Empty;
                            itemPedido.Observacao = !string.IsNullOrEmpty(pPedidoCadastroModel.nomeCompletoItem) ? pPedidoCadastroModel.nomeCompletoItem : string.Empty;

                            this.sessao.SaveOrUpdate(itemPedido);
                        }

                        // Cleared after it has been used for both the lookup and the new item, so
                        // the next addition starts without a name.
                        pPedidoCadastroModel.nomeCompletoItem = string.Empty;

                        // The grade row is keyed by order, variation and item sequence, so a
                        // reused item gets more quantity on its existing row instead of a second
                        // row.
                        COM_Grade_Pedido_Venda gradePedido = repositorio.Consulta<COM_Grade_Pedido_Venda>(x => x.Pedido_Venda == pedido && x.ProdutoVariacao == produtoVariacao && x.Sequencia_Item == itemPedido.Sequencia_Item).FirstOrDefault(); ;

                        if (gradePedido == null)
                        {
                            gradePedido = new COM_Grade_Pedido_Venda();
                        }

                        gradePedido.Pedido_Venda = pedido;
                        gradePedido.Sequencia_Item = itemPedido.Sequencia_Item;
                        gradePedido.Sequencia_Agrupamento = sequenciaAgrupamento.Value;
                        gradePedido.ProdutoVariacao = produtoVariacao;
                        gradePedido.Sequencia_Item = itemPedido.Sequencia_Item;
                        // Quantities accumulate: an existing row with 2 plus 1 becomes 3, and
                        // every total below is recomputed from the full 3, not from the added unit
                        // alone.
                        gradePedido.Quantidade += quantidadePedido;
                        gradePedido.Quantidade_Original += quantidadePedido;
                        gradePedido.Quantidade_Tributavel = gradePedido.Quantidade;
                        // Each addition resets the delivered quantity to 0 and the delivery state
                        // to being separated.
                        gradePedido.Quantidade_Entrega = 0;
                        gradePedido.Sigla_Unidade_Logistica = produto.Unidade_Medida.Sigla;
                        gradePedido.Sigla_Unidade_Logistica_Tributavel = produto.Unidade_Medida.Sigla;
                        gradePedido.Situacao_Entrega = SituacaoEntregaPedido.EmSeparacao;
                        gradePedido.Valor_Total_Bruto = Math.Round(gradePedido.Quantidade * itemPedido.Valor_Unitario, 2);
                        gradePedido.Valor_Total_Tributavel = Math.Round(gradePedido.Quantidade_Tributavel * itemPedido.Valor_Unitario_Liquido_Tributavel, 2);
                        gradePedido.Valor_Total_Liquido = Math.Round(gradePedido.Quantidade * itemPedido.Valor_Unitario_Com_Desconto, 2);
                        gradePedido.Valor_Total_Descontos = gradePedido.Valor_Total_Bruto - gradePedido.Valor_Total_Liquido;

                        this.sessao.SaveOrUpdate(gradePedido);

                        // The flush pushes both the item and the grade changes before the commit.
                        this.sessao.Flush();
                        t.Commit();

                        pPedidoCadastroModel.QuantidadeAdicao = "";
                    }
                    catch (Exception ex)
                    {

                        // Logged and rolled back; the exception is then rethrown to the caller.
                        FileLog.GravarLog("Mensagem do erro: " + ex.Message);
                        t.Rollback();

                        throw ex;
                    }
                }
            }
        }


        #endregion

        /// <summary>
        /// Método para salvar os dados de entrega do pedido
        /// </summary>
        /// <param name="pPedidoCadastroModel"></param>
        /// <returns></returns>
        public JsonResult SalvarDadosEntrega(PedidoCadastroModel pPedidoCadastroModel)
        {
            // The stored order must exist, or the error is returned and nothing else runs.
            COM_Pedido_Venda pedidoVenda = repositorio.Retorna<COM_Pedido_Venda>(pPedidoCadastroModel.IdPedido);

            if (pedidoVenda == null)
            {
                pPedidoCadastroModel.ListaErros.Add("Não foi possível carregar o Pedido");

                return Json(JsonHelper.ConverterParaJson(pPedidoCadastroModel));
            }

            try
            {
                // Errors already present on the incoming model stop the save, and the model goes
                // back unchanged.
                if (pPedidoCadastroModel.ListaErros.Count() <= 0)
                {
                    if (pPedidoCadastroModel.Cliente.Id > 0)
                    {
                        // Only client records whose street, number, complement, district and
                        // postal code are all empty strings get the delivery address; a client
                        // with any address data keeps it.
                        var entidades = repositorio.Consulta<PES_Entidade>(x => x.Id_Entidade == pPedidoCadastroModel.Cliente.Id && x.Logradouro.Equals("") && x.Numero_Endereco.Equals("") && x.Complemento.Equals("") && x.Bairro.Equals("") && x.Cep.Equals("")).ToList();

                        if (entidades.Count > 0)
                        {
                            foreach (PES_Entidade e in entidades)
                            {
                                // Cidade must be set on the model, because its Id is read both
                                // here and for the order.
                                e.Cidade = repositorio.Retorna<PES_Cidade>(pPedidoCadastroModel.Cidade.Id);
                                e.Logradouro = pPedidoCadastroModel.Logradouro == null ? "" : pPedidoCadastroModel.Logradouro;
                                e.Numero_Endereco = pPedidoCadastroModel.Numero == null ? "" : pPedidoCadastroModel.Numero;
                                e.Complemento = string.IsNullOrEmpty(pPedidoCadastroModel.Complemento) ? "" : pPedidoCadastroModel.Complemento;
                                e.Bairro = pPedidoCadastroModel.Bairro == null ? "" : pPedidoCadastroModel.Bairro;
                                e.Cep = pPedidoCadastroModel.Cep == null ? "" : pPedidoCadastroModel.Cep;
                                e.Fone1_Ddd = pPedidoCadastroModel.DddTelefone;
                                e.Fone1_Numero = pPedidoCadastroModel.NumeroTelefone;
                                e.Celular_Ddd = pPedidoCadastroModel.DddCelular;
                                e.Celular_Numero = pPedidoCadastroModel.NumeroCelular;

                                repositorio.Salva<PES_Entidade>(e);
                            }
                        }
                    }

                    // The delivery address is copied onto the order, with null parts stored as
                    // empty strings.
                    pedidoVenda.Id_Cidade_Cliente_Orcamento = pPedidoCadastroModel.Cidade.Id;
                    pedidoVenda.Logradouro_Cliente_Orcamento = pPedidoCadastroModel.Logradouro == null ? "" : pPedidoCadastroModel.Logradouro;
                    pedidoVenda.Numero_Endereco_Cliente_Orcamento = pPedidoCadastroModel.Numero == null ? "" : pPedidoCadastroModel.Numero;
                    pedidoVenda.Complemento_Cliente_Orcamento = string.IsNullOrEmpty(pPedidoCadastroModel.Complemento) ? "" : pPedidoCadastroModel.Complemento;
                    pedidoVenda.Bairro_Cliente_Orcamento = pPedidoCadastroModel.Bairro == null ? "" : pPedidoCadastroModel.Bairro;
                    pedidoVenda.Cep_Cliente_Orcamento = pPedidoCadastroModel.Cep == null ? "" : pPedidoCadastroModel.Cep;

                    // The date uses DateTime.Parse with the current culture and fills both the
                    // first and the last expected delivery dates.
                    if (!string.IsNullOrEmpty(pPedidoCadastroModel.DataEntrega))
                    {
                        pedidoVenda.Data_Previsao_Entrega_Inicial = DateTime.Parse(pPedidoCadastroModel.DataEntrega);
                        pedidoVenda.Data_Previsao_Entrega_Final = DateTime.Parse(pPedidoCadastroModel.DataEntrega);
                    }

                    // The carrier is set only when one is chosen with a positive id; otherwise the
                    // order keeps its current carrier.
                    if (pPedidoCadastroModel.Transportadora != null && pPedidoCadastroModel.Transportadora.Id > 0)
                    {
                        var transportadora = repositorio.Retorna<PES_Entidade>(pPedidoCadastroModel.Transportadora.Id);
                        pedidoVenda.Entidade_Transportadora = transportadora;
                    }

                    pedidoVenda.Valor_Frete = pPedidoCadastroModel.ValorFrete;
                    // The freight type is set to FOB on every save that reaches this point.
                    pedidoVenda.Tipo_Frete = (short)TipoFretePedidoVenda.FOB;

                    // Freight is added to the model's total and balance: total "100" with freight
                    // 15 becomes "115" for both; zero freight or an empty total leaves them as
                    // they are.
                    if (!string.IsNullOrEmpty(pPedidoCadastroModel.PedidoTotal) && pPedidoCadastroModel.ValorFrete > 0)
                    {
                        decimal pedidoTotal = 0;
                        decimal.TryParse(pPedidoCadastroModel.PedidoTotal, out pedidoTotal);
                        pedidoTotal += pPedidoCadastroModel.ValorFrete;

                        pPedidoCadastroModel.PedidoTotal = pedidoTotal.ToString();
                        pPedidoCadastroModel.PedidoTotalSaldo = pedidoTotal.ToString();
                    }

                    // The client update and the order save are separate repositorio calls, so a
                    // failure on one does not undo the other.
                    repositorio.Salva<COM_Pedido_Venda>(pedidoVenda);
                }
                else
                {
                    return Json(JsonHelper.ConverterParaJson(pPedidoCadastroModel));
                }
            }
            catch (Exception e)
            {
                // The failure is logged and its message added to ListaErros, and the model is
                // still returned.
                FileLog.GravarLog("Mensagem do erro: " + e.Message);
                pPedidoCadastroModel.ListaErros.Add(e.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pPedidoCadastroModel));
        }
        
        /// <summary>
        /// Finaliza o pedido trocando situação de orçamento para pedido
        /// </summary>
        /// <param name="pPedidoCadastroModel"></param>
        /// <returns></returns>
        public JsonResult FinalizarPedido(PedidoCadastroModel pPedidoCadastroModel)
        {
            COM_Pedido_Venda pedidoConvertido = new COM_Pedido_Venda();
            decimal pedidoTotalSaldo = 0;

            // The balance comes from the model's text, so it must have been refreshed first; empty
            // or unparsable text parses as zero and takes the same path.
            decimal.TryParse(pPedidoCadastroModel.PedidoTotalSaldo, out pedidoTotalSaldo);

            if (pedidoTotalSaldo == 0)
            {
                // A zero balance with a stored order marks it Liberado and saves it.
                if (pPedidoCadastroModel.IdPedido > 0)
                {
                    pedidoConvertido = repositorio.Retorna<COM_Pedido_Venda>(pPedidoCadastroModel.IdPedido);
                    pedidoConvertido.Situacao = (short)SituacaoPedidoVenda.Liberado;
                    repositorio.Salva<COM_Pedido_Venda>(pedidoConvertido);
                }
                else
                {
                    // With no order id, an empty JsonResult is returned instead of the model.
                    return new JsonResult();
                }
            }
            else
            {
                // A remaining balance, positive or negative, blocks finalization and is reported
                // through ListaErros.
                pPedidoCadastroModel.ListaErros.Add("O pedido não pode ser finalizado pois ainda existe saldo!");
            }

            return Json(JsonHelper.ConverterParaJson(pPedidoCadastroModel));
        }   
    }
}
