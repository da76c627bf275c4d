/*
 * Prints sales orders and supports editing them. ImprimirPedidoThread reloads an order by id and
 * passes it to ImprimirItensSetores; when the order's branch configuration asks for it, it also
 * passes it to ImprimirFechamentoPedido, which picks a printer through ImpressoraRN and then marks
 * the order as printed. GerarReport builds an RDLC local report from order items, using either a
 * per-sector layout or a closing layout with two subreports. While looping over the items it sets
 * the shared IdPedido field, which the subreport handlers read when the report is processed, so
 * that field must be set before rendering. The remaining methods load branch settings into
 * controller fields, compute the next item sequence, and change a line's quantity and recompute
 * its totals.
 */
using SyveVio.Dominio;
using SyveVio.Dominio.Entidade.Comercial;
using SyveVio.Dominio.Entidade.Fiscal;
using SyveVio.Dominio.Entidade.Pessoas;
using SyveVio.Dominio.Entidade.Sistema;
using SyveVio.Dominio.Entidades;
using static SyveVio.Dominio.Entidades.Enumerados;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidades.Sistema;
using SyveVio.Framework;
using SyveVio.Framework.Repositorio;
using SyveVio.Framework.Util;
using SyveVio.Relatorio;
using SyveVio.Relatorio.Comanda;
using SyveVio.Relatorio.Pedido;
using DraraTro.Helpers;
using DraraTro.Models;
using Microsoft.Reporting.WebForms;
using NHibernate;
using NHibernate.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace DraraTro.Controllers
{
    public partial class PedidoController : Controller
    {
        [HttpPost]
        public void ImprimirPedidoThread(PedidoCadastroModel pPedidoCadastroModel)
        {
            // Start time in milliseconds, used only for the execution-time log line at the end.
            long tempoInicial = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            try
            {
                repositorio.RepositorioSession.Close();
                COM_Pedido_Venda pedido = repositorio.Retorna<COM_Pedido_Venda>(pPedidoCadastroModel.IdPedido);

                this.ImprimirItensSetores(pedido, false);

                // Expects a configuration row for the order's sales branch; if it is missing, the
                // exception goes to the catch below. The closing receipt prints only when that
                // branch's Imprimir_Delivery_Fechamento flag is set.
                if (repositorio.Consulta<PES_Configuracao_Filial>(x => x.Id_Filial == pedido.Filial_Venda.Id_Filial).FirstOrDefault().Imprimir_Delivery_Fechamento)
                    this.ImprimirFechamentoPedido(pedido);
            }
            catch (Exception exe)
            {
                // Failures are logged and swallowed, so the timing log and the forced collection
                // still run and the caller always gets an empty response.
                FileLog.GravarLog(exe, "ImprimirPedidoThread");
            }

            // Elapsed milliseconds since tempoInicial, logged whether or not printing succeeded.
            long tempoFinal = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond - tempoInicial;
            FileLog.GravarLog("Método: ImprimirPedidoThread() Tempo de execução: " + tempoFinal);
            GC.Collect();
        }

        private void ImprimirFechamentoPedido(COM_Pedido_Venda pedidoVenda)
        {
            // The database returns the order's non-cancelled items by sequence, and they are then
            // re-sorted in memory by sector id. Enumerable.OrderBy is stable, so items keep their
            // sequence order within each sector, and items with no sector (null id) come first.
            List<COM_Item_Pedido_Venda> itens = repositorio.Consulta<COM_Item_Pedido_Venda>(x => x.Pedido_Venda.Id_Pedido_Venda == pedidoVenda.Id_Pedido_Venda && x.Cancelado == false).OrderBy(x => x.Sequencia_Item)
                .ToList().OrderBy(x => x.Produto.Hierarquia_Produto.Setor?.Id_Setor).ToList();

            // With no live items nothing is printed, but the order is still flagged as printed
            // below.
            if (itens.Count > 0)
            {
                //Pegar impressora principal
                var impressora = repositorio.Consulta<SIS_Impressoras>(x => x.Principal == true).FirstOrDefault();

                //Se houver impressora definida para o usuário, ela será usada
                impressora = ImpressoraRN(repositorio, impressora, null, true);

                // When there is neither a main printer nor a user printer, printing is skipped
                // without any error.
                if (impressora != null)
                {
                    this.ImprimirItemComanda(itens, impressora, true);
                }
            }

            // The flag is set and saved whether or not anything was actually printed.
            pedidoVenda.Situacao_Impressao = true;
            repositorio.Salva(pedidoVenda);
            GC.Collect();
        }

        /// <summary>
        /// Builds a report viewer with two datasets: dts_itens has one row per item, and dts_pedido
        /// has a single header row. When resumoComanda is false, the sector layout is used and its
        /// parameters come from the first item. When it is true, the closing layout is loaded with
        /// the PedidoProduto and PedidoFatura subreports. The items are expected to be non-empty,
        /// since pedido and itens[0] are dereferenced afterwards.
        /// </summary>
        private Microsoft.Reporting.WebForms.ReportViewer GerarReport(List<COM_Item_Pedido_Venda> itens, bool resumoComanda)
        {
            Microsoft.Reporting.WebForms.ReportViewer reportViewer = new Microsoft.Reporting.WebForms.ReportViewer();
            reportViewer.Visible = true;
            Stream stream = null;
            Stream streamSubReportProdutos = null;
            Stream streamSubReportFaturas = null;

            if (!resumoComanda)
            {
                stream = new MemoryStream(Rec_Relatorios.ItensSetor);
                reportViewer.LocalReport.LoadReportDefinition(stream);
            }
            else
            {
                stream = new MemoryStream(Rec_Relatorios.comp_fechamento_pedido);
                reportViewer.LocalReport.LoadReportDefinition(stream);

                streamSubReportProdutos = new MemoryStream(Rec_Relatorios.itensPedido);
                reportViewer.LocalReport.LoadSubreportDefinition("PedidoProduto", streamSubReportProdutos);
                // Both handlers are attached to the same SubreportProcessing event, and each one
                // checks e.ReportPath so it fills only its own subreport.
                reportViewer.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(PedidoProdutoSimplificado_SubreportProcessing);

                streamSubReportFaturas = new MemoryStream(Rec_Relatorios.faturaPedido);
                reportViewer.LocalReport.LoadSubreportDefinition("PedidoFatura", streamSubReportFaturas);
                reportViewer.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(PedidoFaturaSimplificado_SubreportProcessing);
            }

            reportViewer.LocalReport.EnableExternalImages = true;

            reportViewer.LocalReport.DataSources.Clear();

            List<MV_Dados_Delivery> entidadeModel = new List<MV_Dados_Delivery>();
            MV_Dados_Delivery pedido = null;

            PES_Filial empresa = null;
            List<MV_ItensSetores> listaItensSetor = new List<MV_ItensSetores>();
            // Branch fields are filled from the first item only, and client fields from the first
            // item that has a client. Order fields are overwritten on every pass, so if the items
            // came from different orders, the values of the last item stay in the header.
            foreach (var item in itens)
            {
                // The subreport handlers read this shared field, so they use the order id of the
                // last item.
                IdPedido = item.Pedido_Venda.Id_Pedido_Venda;
                if (empresa == null)
                {
                    empresa = repositorio.Retorna<PES_Filial>(item.Pedido_Venda.Filial_Venda.Id_Filial);

                    pedido = new MV_Dados_Delivery();
                    pedido.Emitente_Nome = empresa.Razao_Social;
                    pedido.Emitente_Fantasia = empresa.Nome_Fantasia;
                    pedido.Emitente_CNPJ = empresa.Cnpj;
                    pedido.Emitente_Logradouro = empresa.Logradouro;
                    pedido.Emitente_IE = empresa.Ie;
                    pedido.Emitente_Bairro = empresa.Bairro;
                    pedido.Emitente_Cidade = String.Format("{0}-{1}", empresa.Cidade.Nome, empresa.Cidade.Uf.Uf);
                    pedido.Emitente_CEP = empresa.Cep;
                    // Example: DDD 11 and number 12345678 give "(11)12345678"; a second phone is
                    // appended as "(11)12345678 / (11)87654321".
                    pedido.Emitente_Fone = String.Format("({0}){1}", empresa.Fone1_Ddd, empresa.Fone1_Numero);
                    if (!String.IsNullOrEmpty(empresa.Fone2_Numero))
                    {
                        pedido.Emitente_Fone = String.Format("{0} / ({1}){2}", pedido.Emitente_Fone, empresa.Fone2_Ddd, empresa.Fone2_Numero);
                    }
                    pedido.Emitente_Email = empresa.Email;

                    // Null parts become empty strings, but the separators stay. With only the city
                    // "X-YZ" set, the result is ", , X-YZ, CEP: - ".
                    string logradouro = String.IsNullOrEmpty(pedido.Emitente_Logradouro) ? string.Empty : pedido.Emitente_Logradouro;
                    string bairro = String.IsNullOrEmpty(pedido.Emitente_Bairro) ? string.Empty : pedido.Emitente_Bairro;
                    string cidade = String.IsNullOrEmpty(pedido.Emitente_Cidade) ? string.Empty : pedido.Emitente_Cidade;
                    string cep = String.IsNullOrEmpty(pedido.Emitente_CEP) ? string.Empty : pedido.Emitente_CEP;
                    string fone = String.IsNullOrEmpty(pedido.Emitente_Fone) ? string.Empty : pedido.Emitente_Fone;
                    pedido.Emitente_Endereco_Completo = String.Format("{0}, {1}, {2}, CEP:{3} - {4}", logradouro, bairro, cidade, cep, fone);
                }

                // The Cliente_Id check keeps the first client found; later items do not overwrite
                // it.
                if (item.Pedido_Venda.Entidade_Cliente != null && pedido.Cliente_Id == null)
                {
                    pedido.Cliente_Id = item.Pedido_Venda.Entidade_Cliente.Id_Entidade.ToString();
                    pedido.Cliente_Nome = item.Pedido_Venda.Entidade_Cliente.Nome;
                    // A natural person's CPF and a company's CNPJ both go into Cliente_CNPJ; any
                    // other entity type leaves it unset.
                    if (item.Pedido_Venda.Entidade_Cliente.Tipo_Entidade == TipoEntidade.PessoaFisica)
                    {
                        pedido.Cliente_CNPJ = item.Pedido_Venda.Entidade_Cliente.PessoaFisica.Cpf;
                    }
                    if (item.Pedido_Venda.Entidade_Cliente.Tipo_Entidade == TipoEntidade.PessoaJuridica)
                    {
                        pedido.Cliente_CNPJ = item.Pedido_Venda.Entidade_Cliente.PessoaJuridica.Cnpj;
                    }
                    pedido.Cliente_Logradouro = string.Format("{0} {1} {2} {3}", item.Pedido_Venda.Entidade_Cliente.Logradouro, item.Pedido_Venda.Entidade_Cliente.Numero_Endereco,
                    item.Pedido_Venda.Entidade_Cliente.Complemento, item.Pedido_Venda.Entidade_Cliente.Bairro);
                    pedido.Cliente_Cidade = string.Format("{0} - {1}", item.Pedido_Venda.Entidade_Cliente.Cidade.Nome, item.Pedido_Venda.Entidade_Cliente.Cidade.Uf.Uf);
                    pedido.Cliente_CEP = item.Pedido_Venda.Entidade_Cliente.Cep;
                    pedido.Cliente_Email = item.Pedido_Venda.Entidade_Cliente.Email_Principal;
                    pedido.Cliente_Bairro = item.Pedido_Venda.Entidade_Cliente.Bairro;

                    pedido.Cliente_Fone = string.Format("({0}){1}", item.Pedido_Venda.Entidade_Cliente.Fone1_Ddd, item.Pedido_Venda.Entidade_Cliente.Fone1_Numero);
                    if (!string.IsNullOrEmpty(item.Pedido_Venda.Entidade_Cliente.Celular_Numero))
                    {
                        pedido.Cliente_Fone = String.Format("{0}/({1}){2}", pedido.Cliente_Fone, item.Pedido_Venda.Entidade_Cliente.Celular_Ddd, item.Pedido_Venda.Entidade_Cliente.Celular_Numero);
                    }
                }

                // Nsu is zero-padded to nine digits, e.g. 123 becomes "000000123".
                pedido.NsuPedido = item.Pedido_Venda.Nsu.ToString().PadLeft(9, '0');
                pedido.NumeroPedido = item.Pedido_Venda.Id_Pedido_Venda;
                pedido.Observacoes = item.Pedido_Venda.Observacao;
                pedido.DataGeracao = item.Pedido_Venda.Data_Hora_Geracao.ToString("dd/MM/yy");
                // Despite its name, DataEntregaInicial holds the delivery range, e.g. "05/03 a
                // 07/03".
                pedido.DataEntregaInicial = string.Format("{0} a {1}", item.Pedido_Venda.Data_Previsao_Entrega_Inicial.ToString("dd/MM"), item.Pedido_Venda.Data_Previsao_Entrega_Final.ToString("dd/MM"));
                pedido.DataEntregaFinal = item.Pedido_Venda.Data_Previsao_Entrega_Final.ToString("dd/MM/yy");
                pedido.Situacao = item.Pedido_Venda.SituacaoDescricao;

                if (item.Pedido_Venda.Usuario_Vendedor != null)
                {
                    pedido.Vendedor = item.Pedido_Venda.Usuario_Vendedor.Nome;
                }
                if (item.Pedido_Venda.Representante != null)
                {
                    pedido.Representante = item.Pedido_Venda.Representante.Nome;
                }

                if (item.Pedido_Venda.Entidade_Transportadora != null)
                {
                    pedido.Transportadora = item.Pedido_Venda.Entidade_Transportadora.Nome;
                }

                pedido.Frete = item.Pedido_Venda.Valor_Frete.ToString("n2");

                // A Tipo_Frete of 0 leaves TipoFrete unset; positive values are shown using the
                // enum's description.
                if (item.Pedido_Venda.Tipo_Frete > 0)
                {
                    TipoFretePedidoVenda tipoFrete = (TipoFretePedidoVenda)item.Pedido_Venda.Tipo_Frete;
                    pedido.TipoFrete = EnumHelper.RetornaDescricaoEnum(tipoFrete);
                }
                decimal troco = 0;

                if (item.Pedido_Venda != null)
                {
                    // Change equals the payments minus (order total + freight), with zero as the
                    // floor. Example: total 45.00, freight 5.00 and payments 60.00 give 10.00,
                    // while payments of 40.00 give 0.
                    decimal ValorPedido = item.Pedido_Venda.ValorTotalPedido + item.Pedido_Venda.Valor_Frete;
                    troco = item.Pedido_Venda.PagamentosPedidoVenda.Sum(x => x.Valor_Pagamento) - ValorPedido;
                    if (troco <= 0)
                        troco = 0;
                }

                pedido.Troco = troco;
                // Each item becomes one row in dts_itens.
                var item_Setor = new MV_ItensSetores();
                item_Setor.Nome = item.Produto.Nome;
                item_Setor.Observacao = item.Observacao;
                item_Setor.Quantidade = item.QuantidadeTributavelItem;
                item_Setor.Valor = item.ValorTotalItem;
                // The comanda number is the raw Nsu, without the padding used for NsuPedido.
                if (item.Pedido_Venda != null)
                    item_Setor.Comanda = item.Pedido_Venda.Nsu.ToString();

                listaItensSetor.Add(item_Setor);
            }

            entidadeModel.Add(pedido);

            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("dts_itens", listaItensSetor));
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("dts_pedido", entidadeModel));

            if (!resumoComanda)
            {
                // These parameters come only from the first item. Its product must have a sector,
                // because Setor.Nome is read directly.
                var parametroReportComanda = new ReportParameter("pNumeroComanda", "Delivery " + itens[0].Pedido_Venda.Nsu);

                var parametroSetor = new ReportParameter("pSetor", "Setor: " + itens[0].Produto.Hierarquia_Produto.Setor.Nome);

                // The table number is sent empty, and the delivery number takes the comanda slot.
                var parametroNumeroMesa = new ReportParameter("pNumeroMesa", "");

                var parametroCliente = new ReportParameter("pCliente", itens[0].Pedido_Venda.Entidade_Cliente != null ? "Cliente: " + itens[0].Pedido_Venda.Entidade_Cliente.Nome : "");

                var parametroUsuarioCadastro = new ReportParameter("pUsuarioCadastro", itens[0].Pedido_Venda.Usuario_Geracao != null ? itens[0].Pedido_Venda.Usuario_Geracao.Nome : "");

                var parametroUsuarioUltimaAlteracao = new ReportParameter("pUsuarioUltimaAlteracao", itens[0].Pedido_Venda.Usuario_Vendedor != null ? itens[0].Pedido_Venda.Usuario_Vendedor.Nome : "");

                // A null observation is sent as a single space rather than an empty string.
                var parametroObservacao = new ReportParameter("pObservacao", itens[0].Pedido_Venda.Observacao != null ? itens[0].Pedido_Venda.Observacao : " ");

                var parametroDataImpressao = new ReportParameter("pDataHoraImpressao", DateTime.Now.ToString());

                reportViewer.LocalReport.SetParameters(new ReportParameter[] { parametroReportComanda, parametroNumeroMesa, parametroSetor,
                    parametroCliente, parametroUsuarioCadastro,
                    parametroUsuarioUltimaAlteracao, parametroObservacao, parametroDataImpressao });

                reportViewer.LocalReport.DisplayName = "pedido_" + DateTime.Now.ToString("dd/MM/yyyy");
            }

            reportViewer.LocalReport.Refresh();

            return reportViewer;
        }

        /// <summary>
        /// Fills dts_sub_produto for the order in IdPedido. Each grade line is matched to the
        /// non-cancelled item with the same sequence, and lines with no such item are skipped. The
        /// description gets the variation name appended unless that name is "Diversos". The line
        /// total is the grade's net value plus the item's costs (20.00 + 1.50 = 21.50) and is added
        /// to ValorTotalPedido, which this method never resets.
        /// </summary>
        private void PedidoProdutoSimplificado_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
        {
            if (e.ReportPath == "PedidoProduto")
            {
                MV_Item_Pedido itemRelatorio = null;
                IList<MV_Item_Pedido> itens = new List<MV_Item_Pedido>();

                foreach (var gradePedido in repGradePedidoVenda.Consulta(x => x.Pedido_Venda.Id_Pedido_Venda == IdPedido))
                {
                    itemRelatorio = new MV_Item_Pedido();
                    var itemPedido = repItemPedidoVenda.Consulta(x => x.Pedido_Venda.Id_Pedido_Venda == IdPedido && x.Sequencia_Item == gradePedido.Sequencia_Item && x.Cancelado == false).FirstOrDefault();

                    if (itemPedido != null)
                    {
                        repItemPedidoVenda.Atualizar(itemPedido);

                        if (itemPedido.Produto != null)
                        {
                            string nomeProduto = itemPedido.Produto.Nome;
                            itemRelatorio.Descricao = nomeProduto;

                            if (gradePedido.ProdutoVariacao.Nome != "Diversos")
                                itemRelatorio.Descricao = string.Format("{0} {1}", nomeProduto, gradePedido.ProdutoVariacao.Nome);
                        }

                        itemRelatorio.Valor_Unitario_com_desconto = itemPedido.Valor_Unitario_Com_Desconto;
                        itemRelatorio.Valor_Total = gradePedido.Valor_Total_Liquido + itemPedido.Valor_Total_Custos;
                        itemRelatorio.Quantidade = gradePedido.Quantidade;
                        itemRelatorio.Unidade = gradePedido.Sigla_Unidade_Logistica;
                        itemRelatorio.Valor_Total_Desconto = gradePedido.Valor_Total_Descontos;
                        itens.Add(itemRelatorio);

                        ValorTotalPedido += itemRelatorio.Valor_Total;

                    }

                }

                e.DataSources.Add(new ReportDataSource("dts_sub_produto", itens));
            }
        }

        /// <summary>
        /// Fills dts_fatura_pedido with one row per payment of the order in IdPedido. The payment
        /// method shows as its MeioPagamento description, and the due date shows as dd/MM/yy or
        /// stays empty when there is none.
        /// </summary>
        private void PedidoFaturaSimplificado_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
        {
            if (e.ReportPath == "PedidoFatura")
            {
                MV_Fatura_Pedido itemRelatorio = null;
                IList<MV_Fatura_Pedido> faturaPedido = new List<MV_Fatura_Pedido>();

                foreach (var item in repPagamentoPedidoVenda.Consulta(x => x.Pedido_Venda.Id_Pedido_Venda == IdPedido))
                {
                    itemRelatorio = new MV_Fatura_Pedido();
                    string dataVencimento = "";
                    string meio = EnumHelper.RetornaDescricaoDoEnumerado(item.Meio_Pagamento, typeof(MeioPagamento));
                    if (item.Data_Vencimento.HasValue)
                    {
                        dataVencimento = item.Data_Vencimento.GetValueOrDefault().ToString("dd/MM/yy");
                    }

                    itemRelatorio.Data_Vencimento_Fatura = dataVencimento;
                    itemRelatorio.Valor = item.Valor_Pagamento;
                    itemRelatorio.Meio = meio;
                    faturaPedido.Add(itemRelatorio);
                }
                e.DataSources.Add(new ReportDataSource("dts_fatura_pedido", faturaPedido));
            }

        }

        /// <summary>
        /// Returns the logged-in user's own printer when one is configured, and otherwise returns
        /// the printer passed in, which may be null. For closing prints it picks the user's entry
        /// marked Principal; for sector prints it picks the entry whose sector equals the given
        /// one. Only the first match is used.
        /// </summary>
        internal static SIS_Impressoras ImpressoraRN(IRepositorio<IEntidade> repositorio, SIS_Impressoras impressora, COM_Setor setor, bool impressaoFechamento)
        {
            var usuario = UsuarioHelper.UsuarioLogado;
            IQueryable<SIS_Usuario_Impressora> listaUsuarioImpressora = repositorio.Consulta<SIS_Usuario_Impressora>(x => x.Usuario == usuario);
            //Se não existir impressora definida pelo operador ou usuário, será verificada a impressora principal

            if (impressaoFechamento)
                listaUsuarioImpressora = listaUsuarioImpressora.Where(x => x.Principal == true);
            else
                listaUsuarioImpressora = listaUsuarioImpressora.Where(x => x.Setor == setor);

            SIS_Usuario_Impressora impressoraUsuario = listaUsuarioImpressora.FirstOrDefault();

            if (impressoraUsuario != null)
            {
                impressora = impressoraUsuario.Impressora;
            }

            return impressora;
        }

        /// <summary>
        /// Reads the branch configuration using the id of the user's working branch as the key. The
        /// two flags are only ever set to true here, so a true value from earlier stays true. The
        /// delivery location changes only for values above zero.
        /// </summary>
        private void CarregarConfiguracoes()
        {
            var usuario = UsuarioHelper.UsuarioLogado;

            var config = repositorio.Retorna<PES_Configuracao_Filial>(usuario.Filial_Trabalho.Id_Filial);
            if (config.Login_Inicial)
            {
                loginInicial = true;
            }
            if (config.Habilitar_Controle_Mesas)
            {
                habilitarControleMesas = true;
            }

            if (config.Local_Entrega_Automatico_Delivery > 0)
            {
                localEntregaAutomaticoDelivery = config.Local_Entrega_Automatico_Delivery;
            }

            usuarioLogado = usuario;
        }

        /// <summary>
        /// Returns the highest item sequence of the order plus one, or 1 when the order has no
        /// items. For example, existing sequences 1, 2 and 5 give 6. Values above short.MaxValue
        /// fail TryParse and come back as 0.
        /// </summary>
        private short Retorna_Sequencia(COM_Pedido_Venda pedido)
        {
            var itensPedido = repositorio.Consulta<COM_Item_Pedido_Venda>(x => x.Pedido_Venda == pedido);
            int maiorSequencia = 1;
            short sequenciaRetornar = 0;
            if (itensPedido.Count() > 0)
            {
                // This runs a second query for the maximum after the count query above.
                maiorSequencia = repositorio.Consulta<COM_Item_Pedido_Venda>(x => x.Pedido_Venda == pedido).Max(x => x.Sequencia_Item);
                maiorSequencia++;
            }

            short.TryParse(maiorSequencia.ToString(), out sequenciaRetornar);
            return sequenciaRetornar;
        }

        /// <summary>
        /// Operation 1 adds one unit and operation 2 removes one. Any other value keeps the
        /// quantity but still recomputes and saves the totals. Returns null when the grade line is
        /// missing or its quantity is 0. Example: quantity 2 with operation 1 becomes 3; at a unit
        /// price of 10.00 and a discounted price of 9.50, the gross total is 30.00, the net total
        /// 28.50 and the discount 1.50.
        /// </summary>
        public JsonResult AtualizarQuantidadeValor(PedidoCadastroModel pPedidoCadastroModel, int IdProduto, int sequencia, int operacao)
        {
            COM_Grade_Pedido_Venda gradePedido = repositorio.Consulta<COM_Grade_Pedido_Venda>(x => x.Pedido_Venda.Id_Pedido_Venda == pPedidoCadastroModel.IdPedido && x.ProdutoVariacao.Produto.Id_Produto == IdProduto && x.Sequencia_Item == sequencia).FirstOrDefault();
            if (gradePedido == null || gradePedido.Quantidade == 0)
                return null;

            switch (operacao)
            {
                case 1:
                    gradePedido.Quantidade = (gradePedido.Quantidade + 1);
                    break;

                case 2:
                    gradePedido.Quantidade = (gradePedido.Quantidade - 1);
                    // Decrementing from 1 would give 0, so it is reset to 1; a line cannot be
                    // removed by decrementing.
                    if (gradePedido.Quantidade == 0)
                        gradePedido.Quantidade = 1;
                    break;
            }
            // The taxable quantity and the totals follow the quantity, as when the item was added.
            COM_Item_Pedido_Venda itemPedido = repositorio.Consulta<COM_Item_Pedido_Venda>(x => x.Pedido_Venda == gradePedido.Pedido_Venda && x.Sequencia_Item == sequencia).FirstOrDefault();
            gradePedido.Quantidade_Tributavel = gradePedido.Quantidade;
            gradePedido.Valor_Total_Bruto = Math.Round(gradePedido.Quantidade * itemPedido.Valor_Unitario, 2);
            gradePedido.Valor_Total_Tributavel = Math.Round(gradePedido.Quantidade_Tributavel * itemPedido.Valor_Unitario_Liquido_Tributavel, 2);
            gradePedido.Valor_Total_Liquido = Math.Round(gradePedido.Quantidade * itemPedido.Valor_Unitario_Com_Desconto, 2);
            // The discount is the difference between the two rounded totals, so it needs no
            // rounding of its own.
            gradePedido.Valor_Total_Descontos = gradePedido.Valor_Total_Bruto - gradePedido.Valor_Total_Liquido;
            repositorio.Salva(gradePedido);
            // The model goes through ListarGradePedido before it is serialized and returned.
            ListarGradePedido(pPedidoCadastroModel);
            return Json(JsonHelper.ConverterParaJson(pPedidoCadastroModel));
        }
    }
}
