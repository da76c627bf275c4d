/*
 * Backs the comanda transfer screens: it authenticates a seller for item transfers, loads the open
 * comandas of an occupied table with their totals, and moves the selected comandas to another
 * table in the same branch. Each JSON action receives a view model, validates it, and returns it
 * through JsonHelper.ConverterParaJson. Errors are caught and copied into ListaErros rather than
 * propagated. CarregarConfiguracoes copies branch settings into controller fields, and the service
 * fee total and the loginInicial reauthentication read those fields, so it must run first. The
 * file also builds a print payload, appends split items topped up to a quantity of one, and
 * returns scale records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using SyveVio.Dominio;
using SyveVio.Dominio.Entidade.Comercial;
using SyveVio.Dominio.Entidade.Pessoas;
using SyveVio.Dominio.Entidades.Comercial;
using static SyveVio.Dominio.Entidades.Enumerados;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidades.Sistema;
using SyveVio.Framework.Repositorio;
using SyveVio.Relatorio;
using DraraTro.Helpers;
using DraraTro.Models;
using System.Drawing.Imaging;
using System.Net.Http;
using Newtonsoft.Json;
using System.Data.SqlClient;
using System.Data;

using Newtonsoft.Json;

namespace DraraTro.Controllers
{
    public partial class ComandaController : Controller
    {
        #region atributos

        /// <summary>
        /// Every query and save here goes through this repository, which RepositorioFactory creates
        /// when the controller is built; the entity type is chosen per call to Consulta, Retorna or
        /// Salva.
        /// </summary>
        public IRepositorio<IEntidade> repositorio = RepositorioFactory<IEntidade>.CriarRepositorio();
        public string proximoCodigoLocalizadorComanda = "";

        #endregion

        #region construtores

        public ComandaController() { }

        #endregion

        #region metodos

              
        /// <summary>
        /// Sets the comanda with this locator to PagamentoRealizado once none of its items is still
        /// active. An unknown locator, or a comanda with even one non-cancelled item, is left
        /// untouched. If several comandas share the locator, only the first one returned is
        /// checked.
        /// </summary>
        private void VerificarSituacaoComandaOriginal(string codigoLocalizador)
        {
            var comandaOriginal = repositorio.Consulta<COM_Pre_Venda>(x => x.Codigo_Localizador.Equals(codigoLocalizador)).FirstOrDefault();

            if (comandaOriginal != null)
            {
                var itensComanda = repositorio.Consulta<COM_Item_Pre_Venda>
                    (x => x.Pre_Venda.Id_Pre_Venda == comandaOriginal.Id_Pre_Venda && !x.Cancelado).ToList();

                // Zero means every item is cancelled or the comanda has no items at all.
                if (itensComanda.Count <= 0)
                {
                    comandaOriginal.Situacao = (short)SituacaoPreVenda.PagamentoRealizado;
                    repositorio.Salva<COM_Pre_Venda>(comandaOriginal);
                }
            }
        }

        /// <summary>
        /// Returns an open comanda for the locator in the user's branch, and calls CriarNovaComanda
        /// only when none matches. An empty locator throws before any query runs.
        /// </summary>
        private COM_Pre_Venda CarregarNovaComanda(string codigoLocalizador, UsuarioVendedor usuario)
        {
            if (string.IsNullOrEmpty(codigoLocalizador))
            {
                throw new Exception("Informe o código localizador da nova comanda");
            }

            // Only EmEdicao and Concluida comandas count, so a locator that belongs only to closed
            // or paid comandas leads to a new comanda instead of reopening an old one.
            var novaComanda = repositorio.Consulta<COM_Pre_Venda>
                (x => x.Codigo_Localizador.Equals(codigoLocalizador) && (x.Situacao == (short)SituacaoPreVenda.EmEdicao
                || x.Situacao == (short)SituacaoPreVenda.Concluida) && x.Filial.Id_Filial == usuario.IdFilial).FirstOrDefault();

            if (novaComanda == null)
            {
                novaComanda = CriarNovaComanda(codigoLocalizador, usuario);
            }

            return novaComanda;
        }

        [HttpPost]
        public JsonResult AutenticarVendedorTransferencia(ComandaTransferenciaItensModel pComandaModel)
        {
            try
            {
                // Both login and password must be non-empty before any credential lookup is
                // attempted.
                if (string.IsNullOrEmpty(pComandaModel.UsuarioTransferencia.Login) || string.IsNullOrEmpty(pComandaModel.UsuarioTransferencia.Senha))
                {
                    throw new Exception("Informe todas as credenciais");
                }

                // The posted user is replaced by the validated seller, whose Permissao is checked
                // next.
                pComandaModel.UsuarioTransferencia = ValidarCredenciaisVendedor(pComandaModel.UsuarioTransferencia.Login, pComandaModel.UsuarioTransferencia.Senha);

                if (!pComandaModel.UsuarioTransferencia.Permissao.PodeTransferirItens)
                {
                    throw new Exception("Este usuário não tem permissão para transferir itens");
                }

                pComandaModel.ExibirTecladoNumerico = false;
            }
            catch (Exception ex)
            {
                // Clearing first leaves exactly one message. Resetting UsuarioTransferencia means
                // a failed attempt returns no authenticated seller.
                pComandaModel.ListaErros.Clear();
                pComandaModel.ListaErros.Add(ex.Message);
                pComandaModel.UsuarioTransferencia = new UsuarioVendedor();
            }

            return Json(JsonHelper.ConverterParaJson(pComandaModel));
        }

        [HttpPost]
        public JsonResult FinalizarEdicaoTransferenciaItens(ComandaTransferenciaItensModel transferenciaModel)
        {
            // The posted model is discarded; the response is always a fresh model that shows the
            // numeric keypad in mode "1".
            transferenciaModel = new ComandaTransferenciaItensModel();
            transferenciaModel.ExibirTecladoNumerico = true;
            transferenciaModel.ModoOperacaoTecladoNumerico = "1";

            // Must run before loginInicial and usuarioLogado are read below.
            CarregarConfiguracoes();

            // When the branch uses initial login, the logged user is validated again and returned
            // as the transfer user, so the keypad is hidden.
            if (this.loginInicial)
            {
                transferenciaModel.ExibirTecladoNumerico = false;
                transferenciaModel.UsuarioTransferencia = ValidarCredenciaisVendedor(usuarioLogado.Login, usuarioLogado.Senha);
            }

            return Json(JsonHelper.ConverterParaJson(transferenciaModel));
        }


        [HttpPost]
        public JsonResult CarregarMesaOriginal(ComandaTransferenciaComandasModel transferenciaModel)
        {
            try
            {
                // The client-sent seller is resolved again on every call. Comanda transfers are
                // gated by the same PodeTransferirItens flag as item transfers.
                transferenciaModel.UsuarioTransferencia = VendedorAutenticado(transferenciaModel.UsuarioTransferencia);
                if (!transferenciaModel.UsuarioTransferencia.Permissao.PodeTransferirItens)
                {
                    throw new Exception("Este usuário não tem permissão para transferir comandas");
                }

                // An empty code becomes 0 and fails the checks below, while non-numeric text makes
                // int.Parse throw into the catch. For example, "12" becomes 12.
                var codigoMesaAntiga = !string.IsNullOrEmpty(transferenciaModel.CodigoMesaOriginal.ToString()) ? int.Parse(transferenciaModel.CodigoMesaOriginal.ToString()):0;
                var codigoMesaNova = !string.IsNullOrEmpty(transferenciaModel.CodigoMesaNova.ToString()) ? int.Parse(transferenciaModel.CodigoMesaNova.ToString()):0;
                if (codigoMesaAntiga <= 0)
                {
                    throw new Exception("Informe uma mesa antiga!");
                }

                if (codigoMesaNova <= 0)
                {
                    throw new Exception("Informe uma mesa nova!");
                }

                // These lookups are not filtered by branch, so the Filial comparison below is what
                // rejects a pair of tables from different branches.
                var mesaOriginal = repositorio
                        .Consulta<COM_Mesa>(x => x.Codigo_Mesa == short.Parse(codigoMesaAntiga.ToString())).FirstOrDefault();

                var mesaNova = repositorio
                        .Consulta<COM_Mesa>(x => x.Codigo_Mesa == short.Parse(codigoMesaNova.ToString())).FirstOrDefault();

                if (mesaOriginal == null || mesaNova == null)
                {
                    throw new Exception("Código de mesa não cadastrado");
                }

                if (mesaOriginal.Filial != mesaNova.Filial)
                {
                    throw new Exception("Informe mesas que sejam da mesma filial! ");
                }


                // Comandas are loaded only after both tables have passed validation.
                CarregarDadosMesaOriginal(transferenciaModel);
            }
            catch (Exception ex)
            {
                // The error list is replaced rather than cleared, and MesaOriginalCarregada is set
                // to false so the response reports no loaded table.
                transferenciaModel.ListaErros = new List<string>();
                transferenciaModel.ListaErros.Add(ex.Message);
                transferenciaModel.MesaOriginalCarregada = false;
            }

            return Json(JsonHelper.ConverterParaJson(transferenciaModel));
        }

     
        /// <summary>
        /// Finds the original table within the transfer user's branch, rejects free tables, and
        /// fills ListaComandas. Any failure throws back to CarregarMesaOriginal.
        /// </summary>
        private void  CarregarDadosMesaOriginal(ComandaTransferenciaComandasModel transferenciaModel)
        {
            if (string.IsNullOrEmpty(transferenciaModel.CodigoMesaOriginal))
            {
                throw new Exception("Código localizador da mesa original é inválido.");
            }

            var mesaOriginal = repositorio
                        .Consulta<COM_Mesa>(x => x.Codigo_Mesa == short.Parse(transferenciaModel.CodigoMesaOriginal) && x.Filial.Id_Filial == transferenciaModel.UsuarioTransferencia.IdFilial).FirstOrDefault();

            if (mesaOriginal == null)
            {
                throw new Exception("Mesa não localizada.");
            }

            // A Livre table has nothing to transfer.
            if (mesaOriginal.Situacao == SituacaoMesa.Livre)
            {
                throw new Exception("A mesa não esta em uso.");
            }
            transferenciaModel.ListaComandas = CarregarComandasMesaOriginal(mesaOriginal);
            transferenciaModel.MesaOriginalCarregada = true;
        }

        /// <summary>
        /// Builds one Comanda summary for each open pre-sale on the table. The Id is what
        /// TransferirComanda later uses to reload the selected entries.
        /// </summary>
        private List<Comanda> CarregarComandasMesaOriginal(COM_Mesa mesa)
        {
            var comandasMesa = repositorio.Consulta<COM_Pre_Venda>
                (x => x.Mesa.Id_Mesa == mesa.Id_Mesa && (x.Situacao == (short)SituacaoPreVenda.EmEdicao
                    || x.Situacao == (short)SituacaoPreVenda.Concluida)).ToList();

            // An occupied table with no open comanda is still reported as an error.
            if (comandasMesa.Count <= 0)
            {
                throw new Exception("A mesa não possui comandas para transferência");
            }

            // Loads configuracaoFilial, which the loop reads to decide whether to add the service
            // fee.
            CarregarConfiguracoes();

            List<Comanda> listaComandas = new List<Comanda>();
            foreach (var comanda in comandasMesa)
            {
                Comanda item = new Comanda();
                item.Id = comanda.Id_Pre_Venda;
                item.CodigoLocalizador = comanda.Codigo_Localizador;

                var itensComanda = repositorio.Consulta<COM_Item_Pre_Venda>
                     (x => x.Pre_Venda.Id_Pre_Venda == comanda.Id_Pre_Venda && !x.Cancelado).ToList();

                // The total sums Valor_Total_Liquido of the non-cancelled items only. For example,
                // items of 30.00 and 12.50 give 42.50.
                decimal valorTotalComanda = 0;
                foreach (var itemPreVenda in itensComanda)
                {
                    valorTotalComanda += itemPreVenda.Valor_Total_Liquido;
                }

                item.Total = valorTotalComanda;

                // The fee is added only when the branch charges a percentage and the comanda has a
                // stored value. Continuing the example, a fee of 4.25 makes Total 46.75; otherwise
                // Total stays the item sum.
                if (configuracaoFilial.Percentual_Taxa_Servico > 0)
                {
                    if (comanda.Valor_Taxa_Servico != null)
                    {
                        item.Total = valorTotalComanda + comanda.Valor_Taxa_Servico.Value;
                    }
                }



                listaComandas.Add(item);
            }

            return listaComandas;
        }

        /// <summary>
        /// On success the model is replaced by a fresh one that carries the success message and,
        /// under initial login, the revalidated user. On failure the posted model is returned with
        /// the error, so the client keeps its selection.
        /// </summary>
        [HttpPost]
        public JsonResult TransferirComandas(ComandaTransferenciaComandasModel transferenciaModel)
        {
            try
            {
                transferenciaModel.UsuarioTransferencia = VendedorAutenticado(transferenciaModel.UsuarioTransferencia);
                if (!transferenciaModel.UsuarioTransferencia.Permissao.PodeTransferirItens)
                {
                    throw new Exception("Este usuário não tem permissão para transferir comandas");
                }

                TransferirComanda(transferenciaModel);
                transferenciaModel = new ComandaTransferenciaComandasModel();
                transferenciaModel.MensagemSucesso = "Comandas transferidas com sucesso";
                CarregarConfiguracoes();

                if (this.loginInicial)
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
        /// Points each selected comanda at the destination table and saves it, then refreshes the
        /// status of both tables. mesaAntiga ends up as the table of the last selected comanda
        /// processed.
        /// </summary>
        private void TransferirComanda(ComandaTransferenciaComandasModel transferenciaModel)
        {
            var mesaAntiga = new COM_Mesa();
            // Throws if the code is empty or does not match a table in the user's branch.
            var mesaNova = CarregarNovaMesa(transferenciaModel.CodigoMesaNova, transferenciaModel.UsuarioTransferencia);


            // Validar se mesa ativa
            if (!mesaNova.Ativa)
            {
                throw new Exception("A mesa de destino esta inativa ou não existe");
            }

            foreach (var comanda in transferenciaModel.ListaComandas)
            {
                if (comanda.Selecionado)
                {
                    var comandaOriginal = repositorio.Retorna<COM_Pre_Venda>(comanda.Id);

                    // Ids that no longer resolve are skipped without an error.
                    if (comandaOriginal != null)
                    {
                        mesaAntiga = comandaOriginal.Mesa;
                        comandaOriginal.Mesa = mesaNova;

                        repositorio.Salva<COM_Pre_Venda>(comandaOriginal);
                    }
                }
            }

            // Both tables are refreshed only after all saves, so each status is computed from the
            // final assignment of comandas.
            AtualizarStatusMesa(mesaNova);
            AtualizarStatusMesa(mesaAntiga);

        }

        /// <summary>
        /// short.Parse throws on non-numeric or out-of-range codes such as "40000", and the calling
        /// action reports that message.
        /// </summary>
        private COM_Mesa CarregarNovaMesa(string codigoNovaMesa, UsuarioVendedor usuario)
        {
            if (string.IsNullOrEmpty(codigoNovaMesa))
            {
                throw new Exception("Informe o código da nova mesa");
            }

            var novaMesa = repositorio
                    .Consulta<COM_Mesa>(x => x.Codigo_Mesa == short.Parse(codigoNovaMesa) && x.Filial.Id_Filial == usuario.IdFilial).FirstOrDefault();

            if (novaMesa == null)
            {
                throw new Exception("Código de mesa não cadastrado");
            }

            return novaMesa;
        }

        /// <summary>
        /// Resets the comanda transfer screen in the same way FinalizarEdicaoTransferenciaItens
        /// resets the item screen.
        /// </summary>
        [HttpPost]
        public JsonResult FinalizarEdicaoTransferenciaComandas(ComandaTransferenciaComandasModel transferenciaModel)
        {
            transferenciaModel = new ComandaTransferenciaComandasModel();
            transferenciaModel.ExibirTecladoNumerico = true;
            transferenciaModel.ModoOperacaoTecladoNumerico = "1";

            CarregarConfiguracoes();

            if (this.loginInicial)
            {
                transferenciaModel.ExibirTecladoNumerico = false;
                transferenciaModel.UsuarioTransferencia = ValidarCredenciaisVendedor(usuarioLogado.Login, usuarioLogado.Senha);
            }



            return Json(JsonHelper.ConverterParaJson(transferenciaModel));
        }

        /// <summary>
        /// Reads the current user's branch configuration into controller fields. The flags are only
        /// ever set to true here and are never set back to false.
        /// </summary>
        private void CarregarConfiguracoes()
        {
            var usuarioAtual = UsuarioHelper.UsuarioLogado;
            var configuracaoFilial = repositorio.Retorna<PES_Configuracao_Filial>(usuarioAtual.Filial_Trabalho.Id_Filial);

            if (configuracaoFilial.Login_Inicial == true)
            {
                this.loginInicial = true;
            }

            if (configuracaoFilial.Habilitar_Controle_Mesas == true)
            {
                this.habilitarControleMesas = true;
            }


            if (configuracaoFilial.Gerar_Numero_Comandas == true)
            {
                this.gerarNumeroComandas = true;
            }

            // The maximum comanda number is taken only when it is positive and comanda numbers are
            // generated.
            if (configuracaoFilial.Numero_Maximo_Comanda > 0 && configuracaoFilial.Gerar_Numero_Comandas == true)
            {
                this.numeroMaximoComanda = configuracaoFilial.Numero_Maximo_Comanda;
            }

            // These fields are what later steps read, such as the service fee check and the
            // initial login reauthentication.
            this.usuarioLogado = usuarioAtual;
            this.configuracaoFilial = configuracaoFilial;
        }

        /// <summary>
        /// Maps the posted comanda model into the print payload. Monetary values use the "0.00"
        /// pattern, so 12.5 prints as "12.50", with the decimal separator taken from the current
        /// culture.
        /// </summary>
        [HttpPost]
        public JsonResult GetPedidoImpressao(ComandaModel pComandaModel)
        {
            var resultado = new PedidoImpressaoModel();
            if (pComandaModel.Vendedor != null)
            {
                resultado.atendente = pComandaModel.Vendedor.Nome;
            }
            
            resultado.cnpj = "12345678000195";
            resultado.codigo = pComandaModel.ComandaCodigo.ToString();

            resultado.endereco = "Rua Exemplo 100 Centro Cidade Exemplo UF";
            resultado.fone = "5400000000";
          
            

            // The table is filled only for a positive code; otherwise the mesa field is left
            // unset.
            if (pComandaModel.Mesa != null && pComandaModel.Mesa.CodigoMesa > 0)
            {
                resultado.mesa = pComandaModel.Mesa.CodigoMesa.ToString();
            }

            resultado.nomefilial = "Filial Exemplo";
            resultado.valortotal = string.Format("{0:0.00}", pComandaModel.ComandaLiquido);
            resultado.valorsubtotal = string.Format("{0:0.00}", pComandaModel.ComandaTotal);
            resultado.valortaxaservico = string.Format("{0:0.00}", pComandaModel.ComandaTaxaServico);


            foreach (var item in pComandaModel.ListaComandaItens)
            {
                PedidoItemImpressaoModel itemImpressao = new PedidoItemImpressaoModel();

                itemImpressao.descricao = item.NomeItem;
                // Discount and quantity use the default ToString, unlike the monetary fields.
                itemImpressao.desconto = item.Desconto.ToString();
                itemImpressao.qtde = item.Quantidade.ToString();
                itemImpressao.valor = string.Format("{0:0.00}" ,item.Total);

                resultado.list.Add(itemImpressao);
            }

            return Json(JsonHelper.ConverterParaJson(resultado));
        }



        /// <summary>
        /// Appends the split parts of an item to the comanda, adjusting the last part so the
        /// quantities add up to one whole unit.
        /// </summary>
        [HttpPost]
        public JsonResult AdicionarListaItensDivisao(ComandaModel pComandaModel, List<SelecaoItemPedido> listaItensDivisao)
        {
            try
            {
                // New items start one after the highest existing Sequencia, or at 1 when the
                // comanda has no items.
                int sequenciaItem = 1;
                var comanda = repositorio.Retorna<COM_Pre_Venda>(pComandaModel.ComandaId);
                var ultimoItemComanda = repositorio.Consulta<COM_Item_Pre_Venda>
                        (x => x.Pre_Venda == comanda).OrderByDescending(x => x.Sequencia).FirstOrDefault();

                if (ultimoItemComanda != null)
                {
                    sequenciaItem = ultimoItemComanda.Sequencia + 1;
                }

                decimal quantidadeTotal = 0;
                decimal quantidadeUltimoItem = 0;

                foreach (var item in listaItensDivisao)
                {
                    // Each part is rounded to two decimals before summing.
                    quantidadeTotal += Math.Round(decimal.Parse(item.Quantidade), 2);
                }

                // altera a quantidade do ultimo item para poder arredondar para 1

                quantidadeUltimoItem = Math.Round(1 - quantidadeTotal, 2);


                // For example, three parts of "0.33" sum to 0.99; the remaining 0.01 is added to
                // the last part, which becomes "0.34". When the sum is already one or more,
                // nothing changes. An empty list reaches Last() and throws, and that error goes
                // into ListaErros.
                if (quantidadeUltimoItem > 0)
                {
                    listaItensDivisao.Last().Quantidade = (decimal.Parse(listaItensDivisao.Last().Quantidade) + quantidadeUltimoItem).ToString();
                }

                // insere cada item na comanda
                foreach (var item in listaItensDivisao)
                {
                    int produtoId = 0;
                    int variacaoId = 0;

                    // Ids that cannot be parsed become 0.
                    int.TryParse(item.IdProduto, out produtoId);
                    int.TryParse(item.IdVariacao, out variacaoId);


                    // Every part is passed the same sequenciaItem value computed above.
                    AdicionarItem(pComandaModel, produtoId, variacaoId, item.Quantidade, sequenciaItem);
                }
             
                // The pending split list is cleared before the comanda's items are reloaded into
                // the model.
                pComandaModel.ListaItensDivisao = new List<SelecaoItemPedido>();
                ListarItensComanda(pComandaModel);
            }
            catch (Exception ex)
            {
                // The message is appended, so earlier errors in the model are kept.
                pComandaModel.ListaErros.Add(ex.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pComandaModel));
        }

        #endregion

        /// <summary>
        /// Returns the first scale with this id, or a serialized null when none exists.
        /// </summary>
        [HttpPost]
        public JsonResult CarregarBalanca(int id_balanca)
        {
            SIS_Balancas retorno = repositorio.Consulta<SIS_Balancas>(x =>  x.Id_Balanca == id_balanca).FirstOrDefault();

            return Json(JsonHelper.ConverterParaJson(retorno));
        }
    }
}
