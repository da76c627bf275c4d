/*
 * Prints a tab's items through RDLC local reports, either as per-sector tickets or as a closing
 * summary with totals. ImprimirItensSetores loads the tab's non-cancelled rows and merges rows
 * that share a nonzero sequence into one line. It then filters to lines flagged for printing
 * (unless all are requested) and sends them in batches, one batch per run of lines with the same
 * resolved printer. After printing it clears the flag on every source row.
 * ImprimirFechamentoComanda sends all non-cancelled rows to one printer as a summary. Both paths
 * reach ImprimirItemComanda, which builds the report through GerarReport and picks the printer
 * through ImpressoraRN.
 */
using SyveVio.Dominio.Entidade.Comercial;
using SyveVio.Dominio.Entidades.Comercial;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidades.Sistema;
using SyveVio.Relatorio.Comanda;
using DraraTro.ReportViewer;
using Microsoft.Reporting.WebForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Mvc;

namespace DraraTro.Controllers
{
    public partial class ComandaController : Controller
    {
        /// <summary>
        /// Lines whose product hierarchy has no sector or no sector printer are skipped, and their
        /// Imprimir flag stays set, so they come back on the next call.
        /// </summary>
        private void ImprimirItensSetores(COM_Pre_Venda preVenda, bool imprimirTodos)
        {
            // Ordering by Sequencia makes GroupBy below emit groups in ascending sequence order.
            List<COM_Item_Pre_Venda> itens = repositorio.Consulta<COM_Item_Pre_Venda>(x => x.Pre_Venda.Id_Pre_Venda == preVenda.Id_Pre_Venda && x.Cancelado == false).OrderBy(x => x.Sequencia).ToList();

            // Rows sharing a Sequencia above zero become one line: quantities and values are
            // summed, while all other fields, Id and Imprimir included, come from the group's
            // first row. Observations are concatenated with no separator.
            var listaAgrupa = (from j in itens
                               .Where(x => x.Sequencia > 0)
                               group j by j.Sequencia into grp
                               select new COM_Item_Pre_Venda
                               {
                                   // Each part's name gets a fraction prefix when
                                   // Quantidade_Partes is above zero and the part is not whole.
                                   // With 2 parts and quantity 0.5, 0.5*100/50 rounds to 1, and
                                   // 1/2 is not 1, so the prefix is "1/2 ". With quantity 1,
                                   // 100/50 = 2 and 2/2 = 1, so only a space is added. Parts are
                                   // joined with " + ".
                                   Cancelado = grp.First().Cancelado,
                                   Codigo_Sinonimo = grp.First().Codigo_Sinonimo,
                                   Data_Controle_Restaurante = grp.First().Data_Controle_Restaurante,
                                   Entregue = grp.First().Entregue,
                                   Id_Item_Pre_Venda = grp.First().Id_Item_Pre_Venda,
                                   Id_Motivo_Desconto = grp.First().Id_Motivo_Desconto,
                                   Id_Promocao = grp.First().Id_Promocao,
                                   Id_Variacao = grp.First().Id_Variacao,
                                   Numero_Serie = grp.First().Numero_Serie,
                                   Pre_Venda = grp.First().Pre_Venda,
                                   Produto_Variacao = grp.First().Produto_Variacao,
                                   Quantidade_Primaria = grp.Sum(xj => xj.Quantidade_Primaria),
                                   Quantidade_Secundaria = grp.Sum(xj => xj.Quantidade_Secundaria),
                                   Sigla_Unidade_Logistica = grp.First().Sigla_Unidade_Logistica,
                                   Sigla_Unidade_Logistica_Secundaria = grp.First().Sigla_Unidade_Logistica_Secundaria,
                                   Situacao = grp.First().Situacao,
                                   Usuario_Desconto = grp.First().Usuario_Desconto,
                                   Usuario_Vendedor = grp.First().Usuario_Vendedor,
                                   Valor_Total_Liquido = grp.Sum(xj => xj.Valor_Total_Liquido),
                                   Valor_Unitario_Liquido = grp.Sum(xj => xj.Valor_Unitario_Liquido),
                                   Valor_Unitario_Bruto = grp.Sum(xj => xj.Valor_Unitario_Bruto),
                                   Imprimir = grp.First().Imprimir,
                                   Sequencia = grp.First().Sequencia,
                                   Observacoes = string.Join("", grp.Select(i => i.Observacoes)),
                                   Nome_Completo_Item = string.Join(" + ", grp.Select(i => (((i.Produto_Variacao.Produto.Hierarquia_Produto.Quantidade_Partes > 0
                                                                                              && (Math.Round(
                                                                                                            (i.Quantidade_Primaria * 100) / decimal.Parse((100 / i.Produto_Variacao.Produto.Hierarquia_Produto.Quantidade_Partes).ToString()))
                                                                                                            / i.Produto_Variacao.Produto.Hierarquia_Produto.Quantidade_Partes) != 1))
                                                                                       ? Math.Round(i.Quantidade_Primaria * 100 /
                                                                                                    decimal.Parse((100 / i.Produto_Variacao.Produto.Hierarquia_Produto.Quantidade_Partes).ToString())) + "/" + i.Produto_Variacao.Produto.Hierarquia_Produto.Quantidade_Partes + " "
                                                                                       : " ")
                                                                                       + (i.Nome_Completo_Item != null ? i.Nome_Completo_Item.Replace("Diversos", "") : i.Produto_Variacao.Produto.Nome)))
                               }).ToList();

            // Sequence zero marks a standalone row, added unchanged.
            foreach (var itemSemSequencia in itens.Where(x => x.Sequencia == 0))
            {
                listaAgrupa.Add(itemSemSequencia);
            }

            // A merged line sorts by its first row's Id among the standalone rows.
            listaAgrupa = listaAgrupa.OrderBy(x => x.Id_Item_Pre_Venda).ToList();

            if (imprimirTodos == false)
            {
                // For a merged line, only the first row's Imprimir flag decides.
                listaAgrupa = listaAgrupa.Where(x => x.Imprimir == true).ToList();
            }

            // Lines without a sector get key 0 and sort first. OrderBy is stable, so the Id order
            // is kept within a sector. This keeps each sector's lines adjacent for the batching
            // below.
            List<COM_Item_Pre_Venda> listaPedidos = listaAgrupa.OrderBy(x => x.Produto_Variacao.Produto.Hierarquia_Produto.Setor != null ? x.Produto_Variacao.Produto.Hierarquia_Produto.Setor.Id_Setor : 0).ToList();

            List<COM_Item_Pre_Venda> itensImprimir = new List<COM_Item_Pre_Venda>();
            List<COM_Item_Pre_Venda> itensMarcarImpressos = new List<COM_Item_Pre_Venda>();

            foreach (COM_Item_Pre_Venda item in listaPedidos)
            {
                if (item.Produto_Variacao.Produto.Hierarquia_Produto.Setor != null && item.Produto_Variacao.Produto.Hierarquia_Produto.Setor.Impressora != null)
                {
                    itensImprimir.Add(item);
                    // Every row with this item's sequence is collected again from the repository,
                    // cancelled ones included, so each source row of a combined line is flagged
                    // once it has printed; a single item (sequence 0) is only its own row.
                    foreach (COM_Item_Pre_Venda itemMesmaSequencia in repositorio.Consulta<COM_Item_Pre_Venda>(x => x.Pre_Venda.Id_Pre_Venda == preVenda.Id_Pre_Venda && x.Sequencia == item.Sequencia && (item.Sequencia > 0 || x.Id_Item_Pre_Venda == item.Id_Item_Pre_Venda)).ToList())
                    {
                        itensMarcarImpressos.Add(itemMesmaSequencia);
                    }
                }
            }

            // If nothing is printable, no row is marked either.
            if (itensImprimir.Count > 0)
            {
                // A value of 0 means no batch is open yet, so the first line never triggers a
                // print.
                int idImpressoraAtual = 0;
                List<COM_Item_Pre_Venda> itensMesmaImpressora = new List<COM_Item_Pre_Venda>();
                SIS_Impressoras impressora = null;
                COM_Setor setor = null;
                foreach (COM_Item_Pre_Venda item in itensImprimir)
                {
                    impressora = item.Produto_Variacao.Produto.Hierarquia_Produto.Setor.Impressora;
                    setor = item.Produto_Variacao.Produto.Hierarquia_Produto.Setor;
                    // Batches follow the resolved printer, which may differ from the sector's own.
                    // Its Id is read right away, so the result must not be null here.
                    impressora = ImpressoraRN(impressora, setor, false);

                    // A batch is printed whenever the next line resolves to another printer.
                    // Sectors 1 and 3 on printer P with sector 2 on Q give the sequence P, Q, P,
                    // which means three separate prints.
                    if (idImpressoraAtual > 0 && idImpressoraAtual != impressora.Id_Impressora)
                    {
                        // The previous printer is reloaded by id because impressora already holds
                        // the new line's printer.
                        SIS_Impressoras impressoraAnterior = repositorio.Consulta<SIS_Impressoras>(x => x.Id_Impressora == idImpressoraAtual).FirstOrDefault();
                        ImprimirItemComanda(itensMesmaImpressora, impressoraAnterior, false);
                        itensMesmaImpressora = new List<COM_Item_Pre_Venda>();
                    }
                    itensMesmaImpressora.Add(item);
                    idImpressoraAtual = impressora.Id_Impressora;
                }
                // The last batch is printed after the loop because no printer change follows it.
                // itensImprimir is known to be non-empty here, so impressora is set.
                ImprimirItemComanda(itensMesmaImpressora, impressora, false);

                // Rows are marked only after every batch has been sent; if a print call throws, no
                // row is flagged.
                foreach (COM_Item_Pre_Venda itemImpresso in itensMarcarImpressos)
                {
                    // The list holds every row of each printed sequence, cancelled rows included,
                    // so none of them is offered again.
                    itemImpresso.Imprimir = false;
                    repositorio.Salva(itemImpresso);
                }
            }
        }

        /// <summary>
        /// resumoComanda selects the summary layout instead of the sector ticket. The helper is
        /// disposed when the using block ends.
        /// </summary>
        private void ImprimirItemComanda(List<COM_Item_Pre_Venda> lista, SIS_Impressoras impressora, bool resumoComanda)
        {
            using (var helper = new ImpressaoReportViewerHelper())
            {
                Microsoft.Reporting.WebForms.ReportViewer report = null;

                if (resumoComanda == false)
                {
                    report = GerarReport(lista, false);
                }
                else
                {
                    report = GerarReport(lista, true);
                }

                report.LocalReport.Refresh();
                // The printer is addressed by its Nome_Impressora.
                helper.Imprimir(report.LocalReport, impressora.Nome_Impressora);
            }
        }

        private void ImprimirFechamentoComanda(COM_Pre_Venda comanda)
        {
            // Rows are not merged here, so each non-cancelled row is its own summary line.
            List<COM_Item_Pre_Venda> itens = repositorio.Consulta<COM_Item_Pre_Venda>(x => x.Pre_Venda.Id_Pre_Venda == comanda.Id_Pre_Venda && x.Cancelado == false).OrderBy(x => x.Sequencia).ToList();

            // An empty tab prints nothing, which also keeps GerarReport from indexing an empty
            // list.
            if (itens.Count > 0)
            {
                //Pegar impressora principal
                var impressora = repositorio.Consulta<SIS_Impressoras>(x => x.Principal == true).FirstOrDefault();

                //Se houver impressora definida para o usuário, ela será usada
                impressora = ImpressoraRN(impressora, null, true);

                // Nothing prints when neither a main printer nor a rule-chosen one is found.
                if (impressora != null)
                {
                    this.ImprimirItemComanda(itens, impressora, true);
                }
            }
        }

        /// <summary>
        /// Requires a non-empty list. The tab, mesa and header data all come from the first item's
        /// Pre_Venda, and every item is mapped into the "dts_itens" data source.
        /// </summary>
        private Microsoft.Reporting.WebForms.ReportViewer GerarReport(List<COM_Item_Pre_Venda> itens, bool resumoComanda)
        {
            Microsoft.Reporting.WebForms.ReportViewer reportViewer = new Microsoft.Reporting.WebForms.ReportViewer();
            reportViewer.Visible = true;
            COM_Pre_Venda comanda = itens[0].Pre_Venda;

            if (!resumoComanda)
            {
                reportViewer.LocalReport.LoadReportDefinition(new MemoryStream(Rec_Relatorios.ItensSetor));
            }
            else
            {
                reportViewer.LocalReport.LoadReportDefinition(new MemoryStream(Rec_Relatorios.comp_fechamento_comanda));
            }

            // Clearing first leaves only the data sources added below.
            reportViewer.LocalReport.DataSources.Clear();

            List<MV_ItensSetores> listaItensSetor = new List<MV_ItensSetores>();
            foreach (var item in itens)
            {
                var item_Setor = new MV_ItensSetores();
                // Without a stored name, the product and variation names are joined and "Diversos"
                // is removed. Trim also drops the leading space that a merged name has when its
                // first part has no fraction.
                item_Setor.Nome = (item.Nome_Completo_Item != null ? item.Nome_Completo_Item : string.Format("{0} {1}", item.Produto_Variacao.Produto.Nome, item.Produto_Variacao.Nome).Replace("Diversos", "")).Trim();
                item_Setor.Observacao = item.Observacoes;
                item_Setor.Quantidade = item.Quantidade_Primaria;
                // For a merged line this is the sum of its rows' totals.
                item_Setor.Valor = item.Valor_Total_Liquido;
                item_Setor.Comanda = comanda.Codigo_Localizador;
                listaItensSetor.Add(item_Setor);
            }

            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("dts_itens", listaItensSetor));

            // These parameters and the print time are used by both layouts.
            var parametroReportComanda = new ReportParameter("pNumeroComanda", "Comanda " + comanda.Codigo_Localizador);
            var parametroNumeroMesa = new ReportParameter("pNumeroMesa", comanda.Mesa != null ? "Mesa " + comanda.Mesa.Codigo_Mesa : "");
            var parametroDataImpressao = new ReportParameter("pDataHoraImpressao", DateTime.Now.ToString());

            if (!resumoComanda)
            {
                // The sector header is read from the first item, so that item must have a sector.
                // Ticket items do, since only lines with a sector printer reach this path.
                var parametroSetor = new ReportParameter("pSetor", "Setor: " + itens[0].Produto_Variacao.Produto.Hierarquia_Produto.Setor.Nome);

                var parametroCliente = new ReportParameter("pCliente", comanda.Entidade_Cliente != null ? "Cliente: " + comanda.Entidade_Cliente.Nome : "");

                var parametroUsuarioCadastro = new ReportParameter("pUsuarioCadastro", comanda.Usuario_Cadastro != null ? comanda.Usuario_Cadastro.Nome : "");

                // The last-change user shown is the first item's seller.
                var parametroUsuarioUltimaAlteracao = new ReportParameter("pUsuarioUltimaAlteracao", itens[0].Usuario_Vendedor != null ? itens[0].Usuario_Vendedor.Nome : "");

                var parametroObservacao = new ReportParameter("pObservacao", comanda.Observacoes != null ? comanda.Observacoes : " ");

                reportViewer.LocalReport.SetParameters(new ReportParameter[] { parametroReportComanda, parametroNumeroMesa, parametroSetor,
                    parametroCliente, parametroUsuarioCadastro,
                    parametroUsuarioUltimaAlteracao, parametroObservacao, parametroDataImpressao });
            }
            else
            {
                // The establishment block is loaded by the tab's branch id and passed as a
                // one-element data source.
                PES_Filial empresa = repositorio.Retorna<PES_Filial>(comanda.Filial.Id_Filial);
                MV_Dados_Estabelecimento estabelecimento = new MV_Dados_Estabelecimento();
                estabelecimento.Nome = empresa.Nome_Fantasia;
                estabelecimento.CNPJ = empresa.Cnpj;
                estabelecimento.Endereco = string.Format("{0}, {1}", empresa.Logradouro, empresa.Bairro);
                estabelecimento.Fone1_Ddd = empresa.Fone1_Ddd;
                estabelecimento.Fone1_Numero = empresa.Fone1_Numero;
                reportViewer.LocalReport.DataSources.Add(new ReportDataSource("dts_estabelecimento", new List<MV_Dados_Estabelecimento> { estabelecimento }));

                // Items of 30.00 and 12.50 with a fee of 4.25 give Subtotal 42.50 and Total 46.75.
                // A null fee counts as 0, and "n2" formats with two decimals in the current
                // culture.
                decimal subtotal = itens.Sum(x => x.Valor_Total_Liquido);
                decimal taxaServico = comanda.Valor_Taxa_Servico.HasValue ? comanda.Valor_Taxa_Servico.Value : 0;

                reportViewer.LocalReport.SetParameters(new ReportParameter[] { parametroReportComanda, parametroNumeroMesa,
                    new ReportParameter("pSubtotal", "Subtotal: " + subtotal.ToString("n2")),
                    new ReportParameter("pTaxaServico", "Taxa de serviço: " + taxaServico.ToString("n2")),
                    new ReportParameter("pTotal", "Total: " + (subtotal + taxaServico).ToString("n2")),
                    parametroDataImpressao });
            }

            // The display name combines the tab code and the current date.
            reportViewer.LocalReport.DisplayName = "comanda_" + comanda.Codigo_Localizador + "_" + DateTime.Now.ToString("dd/MM/yyyy");
            reportViewer.LocalReport.Refresh();

            return reportViewer;
        }

        // The printer rule is the delivery order's, read through this controller's own repository.
        private SIS_Impressoras ImpressoraRN(SIS_Impressoras impressora, COM_Setor setor, bool impressaoFechamento)
        {
            return PedidoController.ImpressoraRN(repositorio, impressora, setor, impressaoFechamento);
        }
    }
}
