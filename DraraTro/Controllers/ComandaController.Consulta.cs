/*
 * Serves the waiter-tab screens: searching tabs with totals, cancelling, concluding or printing a
 * tab from the search grid, client autocomplete, and moving items from one tab to another. Each
 * JSON action takes the page model, rechecks the seller with VendedorAutenticado where it needs a
 * permission, and runs the work. Errors go into the model's ListaErros instead of escaping, and
 * the model goes back as JSON. Cancel, conclude and print actions then call ListarComandas, so
 * each reply carries a refreshed grid. Items are moved by marking the original cancelled and
 * saving a copy on the target tab, so every query here that skips cancelled items no longer sees
 * them on the source tab.
 */
using SyveVio.Dominio;
using SyveVio.Dominio.Entidade.Comercial;
using SyveVio.Dominio.Entidade.Pessoas;
using SyveVio.Dominio.Entidades.Comercial;
using static SyveVio.Dominio.Entidades.Enumerados;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidades.Sistema;
using SyveVio.Framework.Repositorio;
using SyveVio.Framework.Util;
using Microsoft.Reporting.WebForms;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web.Mvc;
using Newtonsoft.Json;
using DraraTro.Helpers;
using NHibernate.Criterion;
using System.Data;
using DraraTro.Models;
using SyveVio.Dominio.Entidades;
using NHibernate.Transform;
using NHibernate;
using SyveVio.Relatorio;
using SyveVio.Framework;


namespace DraraTro.Controllers
{
    public partial class ComandaController : Controller
    {
        #region ConsultaComandas
        
        /// <summary>
        /// Filters in two stages: the database query narrows by creation date and the seller's
        /// branch, and the situation, code, client and table filters then run in memory on that
        /// list. It fills ListaComandas with display rows and sets the five totals on the model.
        /// </summary>
        private void ListarComandas(ComandaConsultaModel pComandaConsultaModel)
        {
            DateTime dataInicial;
            DateTime dataFinal;
            pComandaConsultaModel.ListaComandas = new List<Comanda>();
            short situacao;

            // A date that will not parse falls back to today, so an empty form searches only the
            // current day.
            dataInicial = DateTime.TryParse(pComandaConsultaModel.DataInicial, out dataInicial) ? dataInicial : DateTime.Now.Date;
            dataFinal = DateTime.TryParse(pComandaConsultaModel.DataFinal, out dataFinal) ? dataFinal : DateTime.Now.Date;
            // An unreadable situation defaults to EmEdicao (open tabs). The "0" option from
            // CarregarSituacoes parses to 0, which the check below treats as "no situation
            // filter".
            situacao = short.TryParse(pComandaConsultaModel.ComandaSituacao, out situacao) ? situacao : (short)SituacaoPreVenda.EmEdicao;

            // The upper bound is the day after DataFinal, exclusive, so the whole final day is
            // included: with the same start and end day the range runs from that midnight up to,
            // but not including, the next midnight.
            List<COM_Pre_Venda> comandas = repositorio
                .Consulta<COM_Pre_Venda>(x => x.Data_Hora_Cadastro >= dataInicial
                && x.Data_Hora_Cadastro < dataFinal.AddDays(1) 
                && x.Filial.Id_Filial == pComandaConsultaModel.Vendedor.IdFilial)
                .OrderByDescending(x => x.Data_Hora_Cadastro)
                .ToList();

            if (situacao > 0)
            {
                comandas = comandas.Where(x => x.Situacao == situacao).ToList();
            }

            if (!string.IsNullOrEmpty(pComandaConsultaModel.CodigoComanda))
            {
                comandas = comandas.Where(x => x.Codigo_Localizador.Equals(pComandaConsultaModel.CodigoComanda)).ToList();
            }

            // If no client with the given Id is found, the client filter is skipped and tabs of
            // all clients stay in the list.
            if (pComandaConsultaModel.ClienteSelecionado != null && pComandaConsultaModel.ClienteSelecionado.Id > 0)
            {
                PES_Entidade cliente = repositorio.Retorna<PES_Entidade>(pComandaConsultaModel.ClienteSelecionado.Id);
                if (cliente != null)
                {
                    comandas = comandas.Where(x => x.Entidade_Cliente == cliente).ToList();
                }
            }

            // The model's Mesa.Id is matched against Codigo_Mesa, the table number, not against a
            // key. If no table has that number, mesa is null, and only tabs without a table
            // remain.
            if (pComandaConsultaModel.Mesa.Id > 0)
            {
                COM_Mesa mesa = repositorio.Consulta<COM_Mesa>(x => x.Codigo_Mesa == pComandaConsultaModel.Mesa.Id).FirstOrDefault();
                comandas = comandas.Where(x => x.Mesa == mesa).ToList();
            }

            foreach(COM_Pre_Venda comanda in comandas)
            {
                repositorio.Atualizar(comanda);

                Comanda itemComanda = new Comanda();
                itemComanda.Id = comanda.Id_Pre_Venda;
                itemComanda.CodigoLocalizador = comanda.Codigo_Localizador;
                itemComanda.Situacao = EnumHelper.RetornaDescricaoDoEnumerado((SituacaoPreVenda)comanda.Situacao, typeof(SituacaoPreVenda));
                itemComanda.SituacaoEnum = (SituacaoPreVenda)comanda.Situacao;
                itemComanda.DataHoraCadastro = comanda.Data_Hora_Cadastro.ToString("dd/MM/yy HH:mm");
                itemComanda.UsuarioCadastro = comanda.Usuario_Cadastro.Nome;
                itemComanda.DataHoraAlteracao = comanda.Data_Hora_Alteracao.HasValue ? comanda.Data_Hora_Alteracao.ToString() : string.Empty;
                itemComanda.Cliente = comanda.Entidade_Cliente != null ? comanda.Entidade_Cliente.Nome : "Cliente não informado";
                // -1 marks a tab with no table in the row sent to the page.
                short semMesa = -1;
                itemComanda.Mesa = comanda.Mesa != null ? comanda.Mesa.Codigo_Mesa : semMesa;

                if (comanda.ItensPreVenda != null)
                {
                    // Items are reloaded with cancelled ones left out, so items moved away by
                    // TransferirItensComanda, which are cancelled on the source, no longer count
                    // toward this tab's total.
                    List<COM_Item_Pre_Venda> itensPreVenda = repositorio
                        .Consulta<COM_Item_Pre_Venda>(x => x.Pre_Venda.Id_Pre_Venda == comanda.Id_Pre_Venda && x.Cancelado == false)
                        .ToList();

                    if(itensPreVenda.Count > 0)
                    {
                        itensPreVenda.ToList().ForEach(x => repositorio.Atualizar(x));
                        itemComanda.Total = itensPreVenda.Sum(x => x.Valor_Total_Liquido);

                        // Settings are loaded again for each tab that has active items, before
                        // configuracaoFilial is read for the service charge.
                        CarregarConfiguracoes();

                        if(configuracaoFilial.Percentual_Taxa_Servico > 0)
                        {
                            // The service charge is a percentage of the net item sum: a 10 percent
                            // rate on a 50.00 total adds 5.00, giving 55.00. A rate of zero or
                            // less adds nothing.
                            decimal taxa = configuracaoFilial.Percentual_Taxa_Servico / 100 * itemComanda.Total;
                            itemComanda.Total += taxa;
                        } 
                    }                    

                    // The print flag is set when at least one non-cancelled item is marked
                    // Imprimir.
                    itemComanda.Imprimir = itensPreVenda.Where(x => x.Imprimir).Count() > 0;
                }

                pComandaConsultaModel.ListaComandas.Add(itemComanda);
            }

            // TotalComandas covers every listed tab whatever its situation, while the next four
            // sums each take only the tabs of one situation. Tabs in a situation outside these
            // four count only in the overall total.
            pComandaConsultaModel.TotalComandas = pComandaConsultaModel.ListaComandas.Sum(x => x.Total);
            pComandaConsultaModel.TotalComandasEmAberto = pComandaConsultaModel.ListaComandas.Where(x => x.SituacaoEnum == SituacaoPreVenda.EmEdicao).Sum(x => x.Total);
            pComandaConsultaModel.TotalComandasConcluidas = pComandaConsultaModel.ListaComandas.Where(x => x.SituacaoEnum == SituacaoPreVenda.Concluida).Sum(x => x.Total);
            pComandaConsultaModel.TotalComandasCanceladas = pComandaConsultaModel.ListaComandas.Where(x => x.SituacaoEnum == SituacaoPreVenda.Cancelada).Sum(x => x.Total);
            pComandaConsultaModel.TotalComandasPagas = pComandaConsultaModel.ListaComandas.Where(x => x.SituacaoEnum == SituacaoPreVenda.PagamentoRealizado).Sum(x => x.Total);
        }

        /// <summary>
        /// Builds the situation drop-down: first an "all situations" entry with value "0", which
        /// ListarComandas reads as no filter, then one entry per SituacaoPreVenda value with its
        /// description.
        /// </summary>
        private void CarregarSituacoes(ComandaConsultaModel pComandaConsultaModel)
        {
            var item = new ComandaSituacao();
            item.Valor = "0";
            item.Descricao = "(todas as situações)";
            pComandaConsultaModel.Situacoes.Add(item);

            foreach (var itemEnumerado in EnumHelper.RetornaListaDeItensDoEnumerado(typeof(SituacaoPreVenda)))
            {
                var situacao = new ComandaSituacao();
                situacao.Valor = itemEnumerado.ID.ToString();
                situacao.Descricao = itemEnumerado.Descricao;
                pComandaConsultaModel.Situacoes.Add(situacao);
            }
        }

        /// <summary>
        /// Search endpoint. The seller is rechecked on every call and needs PodeConsultar. Without
        /// it, or on any failure, the message goes into ListaErros and the list stays as
        /// ListarComandas left it, possibly empty.
        /// </summary>
        [HttpPost]
        public JsonResult ConsultarComandas(ComandaConsultaModel pComandaConsultaModel)
        {
            try
            {
                pComandaConsultaModel.Vendedor = VendedorAutenticado(pComandaConsultaModel.Vendedor);
                if (!pComandaConsultaModel.Vendedor.Permissao.PodeConsultar)
                {
                    throw new Exception("O vendedor não pode consultar as comandas");
                }

                ListarComandas(pComandaConsultaModel);
            }
            catch (Exception ex)
            {
                pComandaConsultaModel.ListaErros.Add(ex.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pComandaConsultaModel));
        }
        #endregion

        #region Auto Complete

        /// <summary>
        /// Client autocomplete. Empty input returns a single "not found" entry with Id -1.
        /// Otherwise it returns up to 20 active people whose name contains the text, or an empty
        /// list if none match.
        /// </summary>
        [HttpPost]
        public JsonResult ConsultaAC_Clientes(string parametros)
        {
            IList<AutoCompleteHelper.ClienteAutoCompleteItem> lista = new List<AutoCompleteHelper.ClienteAutoCompleteItem>();

            if (string.IsNullOrEmpty(parametros))
            {
                lista.Add(new AutoCompleteHelper.ClienteAutoCompleteItem { Id = -1, Nome = "Não localizado" });
                return Json(JsonHelper.ConverterParaJson(lista));
            }

            var entidades = repositorio.Consulta<PES_Entidade>(x => x.Nome.Contains(parametros) && x.Ativo == true).Take(20);
            foreach (PES_Entidade entidade in entidades)
            {
                AutoCompleteHelper.ClienteAutoCompleteItem item = new AutoCompleteHelper.ClienteAutoCompleteItem();
                item.Id = entidade.Id_Entidade;
                item.Nome = entidade.Nome;
                // Shows both the landline and the mobile number in one string, as "(area) number
                // ou (area) number".
                item.Telefone = string.Format("({0}) {1} ou ({2}) {3}", entidade.Fone1_Ddd, entidade.Fone1_Numero, entidade.Celular_Ddd, entidade.Celular_Numero);
                lista.Add(item);
            }

            return Json(JsonHelper.ConverterParaJson(lista));
        }
        #endregion

        /// <summary>
        /// Cancels the tab chosen in the grid and returns the refreshed list. ComandaAcaoId is
        /// cleared only on success; after an error it keeps the chosen tab.
        /// </summary>
        [HttpPost]
        public JsonResult CancelarComandaConsulta(ComandaConsultaModel pComandaConsultaModel)
        {
            try
            {
                pComandaConsultaModel.Vendedor = VendedorAutenticado(pComandaConsultaModel.Vendedor);
                CancelarComanda(pComandaConsultaModel.ComandaAcaoId, pComandaConsultaModel.Vendedor.Id);
                ListarComandas(pComandaConsultaModel);
                pComandaConsultaModel.ComandaAcaoId = 0;
            }
            catch (Exception ex)
            {
                pComandaConsultaModel.ListaErros.Add(ex.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pComandaConsultaModel));
        }

        /// <summary>
        /// Concludes the chosen tab and relists, with the same rule for ComandaAcaoId as the cancel
        /// action.
        /// </summary>
        [HttpPost]
        public JsonResult ConcluirComandaConsulta(ComandaConsultaModel pComandaConsultaModel)
        {
            try
            {
                pComandaConsultaModel.Vendedor = VendedorAutenticado(pComandaConsultaModel.Vendedor);
                ConcluirComanda(pComandaConsultaModel.ComandaAcaoId, pComandaConsultaModel.Vendedor.Id);
                ListarComandas(pComandaConsultaModel);
                pComandaConsultaModel.ComandaAcaoId = 0;
            }
            catch (Exception ex)
            {
                pComandaConsultaModel.ListaErros.Add(ex.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pComandaConsultaModel));
        }

        /// <summary>
        /// Logs a seller in on the search screen. Missing login or password, bad credentials, or no
        /// PodeConsultar permission all end in the catch, which clears the seller and sets keypad
        /// mode "1" so the page asks for credentials again.
        /// </summary>
        [HttpPost]
        public JsonResult AutenticarVendedorConsulta(ComandaConsultaModel pComandaConsultaModel)
        {
            try
            {
                if (string.IsNullOrEmpty(pComandaConsultaModel.Vendedor.Login) || string.IsNullOrEmpty(pComandaConsultaModel.Vendedor.Senha))
                {
                    throw new Exception("Informe todas as credenciais");
                }

                pComandaConsultaModel.Vendedor = ValidarCredenciaisVendedor(pComandaConsultaModel.Vendedor.Login, pComandaConsultaModel.Vendedor.Senha);

                if (!pComandaConsultaModel.Vendedor.Permissao.PodeConsultar)
                {
                    throw new Exception("O vendedor não pode consultar as comandas");
                }
            }
            catch (Exception ex)
            {
                pComandaConsultaModel.ListaErros.Add(ex.Message);
                pComandaConsultaModel.Vendedor = new UsuarioVendedor();
                pComandaConsultaModel.ModoOperacaoTecladoNumerico = "1";
            }

            return Json(JsonHelper.ConverterParaJson(pComandaConsultaModel));
        }

        #region Impressao
        /// <summary>
        /// Prints the closing slip of the chosen tab and relists. A tab that does not exist or has
        /// no items is refused before printing.
        /// </summary>
        [HttpPost]
        public JsonResult ImprimirComandaConsulta(ComandaConsultaModel pComandaConsultaModel)
        {
            try
            {
                var comanda = repositorio.Retorna<COM_Pre_Venda>(pComandaConsultaModel.ComandaAcaoId);
                if (comanda == null || (comanda != null && comanda.ItensPreVenda.Count == 0))
                {
                    throw new Exception("Comanda não encontrada ou sem itens.");
                }

                ImprimirFechamentoComanda(comanda);
                ListarComandas(pComandaConsultaModel);
            }
            catch (Exception ex)
            {
                FileLog.GravarLog(ex, "ImprimirComandaConsulta");
                // Earlier messages are cleared so the reply shows only this failure. This action
                // also writes the exception to the file log.
                pComandaConsultaModel.ListaErros.Clear();
                pComandaConsultaModel.ListaErros.Add(ex.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pComandaConsultaModel));
        }

        /// <summary>
        /// Sends the chosen tab's items to the sector printers and relists, with the same check
        /// that the tab exists and has items. Failures are not written to the file log.
        /// </summary>
        [HttpPost]
        public JsonResult ImprimirComandaSetor(ComandaConsultaModel pComandaConsultaModel)
        {
            try
            {
                var comanda = repositorio.Retorna<COM_Pre_Venda>(pComandaConsultaModel.ComandaAcaoId);
                if (comanda == null || (comanda != null && comanda.ItensPreVenda.Count == 0))
                {
                    throw new Exception("Comanda não encontrada ou sem itens.");
                }

                ImprimirItensSetores(comanda, true);
                ListarComandas(pComandaConsultaModel);
            }
            catch (Exception ex)
            {
                pComandaConsultaModel.ListaErros.Clear();
                pComandaConsultaModel.ListaErros.Add(ex.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pComandaConsultaModel));
        }
        #endregion

        /// <summary>
        /// Opens the item-transfer page with the numeric keypad shown for login. When loginInicial
        /// is set after CarregarConfiguracoes, the logged user's stored credentials are validated
        /// and the keypad is hidden. Only transferenciaModel is serialized into the view.
        /// </summary>
        [Authorize]
        public ActionResult ComandaTransferenciaItens()
        {
            ComandaTransferenciaItensModel transferenciaModel = new ComandaTransferenciaItensModel();
            transferenciaModel.ExibirTecladoNumerico = true;
            transferenciaModel.ModoOperacaoTecladoNumerico = "1";

            ComandaTransferenciaComandasModel transferenciaComandasModel = new ComandaTransferenciaComandasModel();
            transferenciaComandasModel.ExibirTecladoNumerico = true;
            transferenciaComandasModel.ModoOperacaoTecladoNumerico = "1";

            CarregarConfiguracoes();
            if (loginInicial)
            {
                transferenciaModel.UsuarioTransferencia = ValidarCredenciaisVendedor(usuarioLogado.Login, usuarioLogado.Senha);
                transferenciaModel.ExibirTecladoNumerico = false;

                transferenciaComandasModel.UsuarioTransferencia = ValidarCredenciaisVendedor(usuarioLogado.Login, usuarioLogado.Senha);
                transferenciaComandasModel.ExibirTecladoNumerico = false;
            }

            var json = JsonHelper.ConverterParaJson(transferenciaModel);
            return View("ComandaTransferenciaItens", "", json);
        }

        /// <summary>
        /// First step of a transfer: checks the seller and PodeTransferirItens, then loads the
        /// source tab's items. Any failure leaves ComandaOriginalCarregada false so the page does
        /// not move on to choosing items.
        /// </summary>
        [HttpPost]
        public JsonResult CarregarComandaOriginal(ComandaTransferenciaItensModel transferenciaModel)
        {            
            try
            {
                transferenciaModel.UsuarioTransferencia = VendedorAutenticado(transferenciaModel.UsuarioTransferencia);
                if (!transferenciaModel.UsuarioTransferencia.Permissao.PodeTransferirItens)
                {
                    throw new Exception("Este usuário não tem permissão para transferir itens");
                }

                CarregarDadosComandaOriginal(transferenciaModel);
            }
            catch (Exception ex)
            {
                transferenciaModel.ListaErros = new List<string>();
                transferenciaModel.ListaErros.Add(ex.Message);
                transferenciaModel.ComandaOriginalCarregada = false;
            }

            return Json(JsonHelper.ConverterParaJson(transferenciaModel));
        }

        /// <summary>
        /// The source tab is found by its code among open (EmEdicao) or concluded tabs of the
        /// seller's branch only. FirstOrDefault takes the first match if several tabs share the
        /// code.
        /// </summary>
        private void CarregarDadosComandaOriginal(ComandaTransferenciaItensModel transferenciaModel)
        {
            if (string.IsNullOrEmpty(transferenciaModel.CodigoLocalizadorOriginal))
            {
                throw new Exception("Código localizador da comanda original é inválido");
            }

            COM_Pre_Venda comandaOriginal =
                    repositorio
                    .Consulta<COM_Pre_Venda>(
                    x => x.Codigo_Localizador.Equals(transferenciaModel.CodigoLocalizadorOriginal)
                    && (x.Situacao == (short)SituacaoPreVenda.EmEdicao || x.Situacao == (short)SituacaoPreVenda.Concluida)
                    && x.Filial.Id_Filial == transferenciaModel.UsuarioTransferencia.IdFilial)
                    .FirstOrDefault();

            if (comandaOriginal == null)
            {
                throw new Exception("Comanda não localizada");
            }

            transferenciaModel.ListaItensComanda = CarregarItensComandaOriginal(comandaOriginal);
            transferenciaModel.ComandaOriginalCarregada = true;
        }

        /// <summary>
        /// Returns the source tab's non-cancelled items as display rows, or throws if there are
        /// none, so an empty tab cannot reach the selection step.
        /// </summary>
        private List<ItemComanda> CarregarItensComandaOriginal(COM_Pre_Venda comanda)
        {
            List<COM_Item_Pre_Venda> itensComanda =
                repositorio
                .Consulta<COM_Item_Pre_Venda>(x => x.Pre_Venda.Id_Pre_Venda == comanda.Id_Pre_Venda && x.Cancelado == false)
                .ToList();

            if (itensComanda.Count <= 0)
            {
                throw new Exception("A comanda não possui itens para transferência");
            }

            List<ItemComanda> itensOriginal = new List<ItemComanda>();
            foreach (COM_Item_Pre_Venda item in itensComanda)
            {
                ItemComanda itemComanda = new ItemComanda();
                itemComanda.IdItemComanda = item.Id_Item_Pre_Venda;
                itemComanda.NomeItem = string.Format("{0} {1}", item.Produto_Variacao.Produto.Nome, item.Produto_Variacao.Nome);
                itemComanda.DescricaoItem = item.Produto_Variacao.Produto.Nome;
                itemComanda.ValorUnitario = item.Valor_Unitario_Bruto;
                itemComanda.Quantidade = item.Quantidade_Primaria;
                // Discount is per unit, gross minus net unit price: a gross price of 10.00 and a
                // net price of 8.00 give 2.00.
                itemComanda.Desconto = item.Valor_Unitario_Bruto - item.Valor_Unitario_Liquido;
                itemComanda.Total = item.Valor_Total_Liquido;
                itemComanda.Cancelado = item.Cancelado;

                itensOriginal.Add(itemComanda);
            }

            return itensOriginal;
        }

        /// <summary>
        /// Second step of a transfer. After success the model is replaced with a fresh one, which
        /// clears the item list and the codes so the page starts over; when loginInicial is set the
        /// logged user is logged in again. After a failure the submitted model goes back with the
        /// error.
        /// </summary>
        [HttpPost]
        public JsonResult TransferirItens(ComandaTransferenciaItensModel transferenciaModel)
        {
            try
            {
                transferenciaModel.UsuarioTransferencia = VendedorAutenticado(transferenciaModel.UsuarioTransferencia);
                if (!transferenciaModel.UsuarioTransferencia.Permissao.PodeTransferirItens)
                {
                    throw new Exception("Este usuário não tem permissão para transferir itens");
                }

                TransferirItensComanda(transferenciaModel);

                transferenciaModel = new ComandaTransferenciaItensModel();
                transferenciaModel.MensagemSucesso = "Itens transferidos com sucesso";

                CarregarConfiguracoes();
                if (loginInicial)
                {
                    transferenciaModel.ExibirTecladoNumerico = false;
                    transferenciaModel.UsuarioTransferencia = ValidarCredenciaisVendedor(usuarioLogado.Login, usuarioLogado.Senha);
                }
            }
            catch (Exception ex)
            {
                transferenciaModel.ListaErros = new List<string>();
                transferenciaModel.ListaErros.Add(ex.Message);
            }

            return Json(JsonHelper.ConverterParaJson(transferenciaModel));
        }

        /// <summary>
        /// The target tab is loaded before any item is touched, so if that lookup throws, nothing
        /// has been moved yet. The item list and its Selecionado flags come from the page, so each
        /// item is fetched again and checked against the stored data before it moves.
        /// </summary>
        private void TransferirItensComanda(ComandaTransferenciaItensModel transferenciaModel)
        {
            COM_Pre_Venda comandaNova = CarregarNovaComanda(transferenciaModel.CodigoLocalizadorNovo, transferenciaModel.UsuarioTransferencia);

            foreach (ItemComanda itemSelecionado in transferenciaModel.ListaItensComanda)
            {
                if (itemSelecionado.Selecionado)
                {
                    COM_Item_Pre_Venda item = repositorio.Retorna<COM_Item_Pre_Venda>(itemSelecionado.IdItemComanda);
                    // Only items still on the original tab move: not cancelled, of that open tab of the branch.
                    if (item != null && !item.Cancelado && item.Pre_Venda.Codigo_Localizador.Equals(transferenciaModel.CodigoLocalizadorOriginal)
                        && (item.Pre_Venda.Situacao == (short)SituacaoPreVenda.EmEdicao || item.Pre_Venda.Situacao == (short)SituacaoPreVenda.Concluida) && item.Pre_Venda.Filial.Id_Filial == transferenciaModel.UsuarioTransferencia.IdFilial)
                    {
                        // The original item is marked cancelled and saved, not deleted. This takes
                        // it out of the source tab's total and out of the source's item queries.
                        item.Cancelado = true;
                        repositorio.Salva(item);

                        // The copy takes the quantities, prices, discount data and print flag of
                        // the original, so the target tab's total rises by exactly what the source
                        // lost. The target tab becomes its Pre_Venda, and it is saved as not
                        // cancelled.
                        COM_Item_Pre_Venda novoItemPreVenda = new COM_Item_Pre_Venda();
                        novoItemPreVenda.Pre_Venda = comandaNova;
                        novoItemPreVenda.Codigo_Sinonimo = item.Codigo_Sinonimo;
                        novoItemPreVenda.Data_Controle_Restaurante = item.Data_Controle_Restaurante;
                        novoItemPreVenda.Entregue = item.Entregue;
                        novoItemPreVenda.Id_Motivo_Desconto = item.Id_Motivo_Desconto;
                        novoItemPreVenda.Id_Promocao = item.Id_Promocao;
                        novoItemPreVenda.Id_Variacao = item.Id_Variacao;
                        novoItemPreVenda.Imprimir = item.Imprimir;
                        novoItemPreVenda.Nome_Completo_Item = item.Nome_Completo_Item;
                        novoItemPreVenda.Numero_Serie = item.Numero_Serie;
                        novoItemPreVenda.Produto_Variacao = item.Produto_Variacao;
                        novoItemPreVenda.Quantidade_Primaria = item.Quantidade_Primaria;
                        novoItemPreVenda.Quantidade_Secundaria = item.Quantidade_Secundaria;
                        novoItemPreVenda.Sigla_Unidade_Logistica = item.Sigla_Unidade_Logistica;
                        novoItemPreVenda.Sigla_Unidade_Logistica_Secundaria = item.Sigla_Unidade_Logistica_Secundaria;
                        novoItemPreVenda.Usuario_Desconto = item.Usuario_Desconto;
                        novoItemPreVenda.Usuario_Vendedor = item.Usuario_Vendedor;
                        novoItemPreVenda.Valor_Total_Liquido = item.Valor_Total_Liquido;
                        novoItemPreVenda.Valor_Unitario_Bruto = item.Valor_Unitario_Bruto;
                        novoItemPreVenda.Valor_Unitario_Liquido = item.Valor_Unitario_Liquido;
                        novoItemPreVenda.Cancelado = false;
                        repositorio.Salva(novoItemPreVenda);
                    }
                }
            }

            // Runs once after the loop with the source tab's code, after every selected item has
            // been handled.
            VerificarSituacaoComandaOriginal(transferenciaModel.CodigoLocalizadorOriginal);
        }
    }
}
