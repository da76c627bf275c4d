using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using Microsoft.Reporting.WebForms;

namespace DraraTro.ReportViewer
{
    /// <summary>
    /// Prints a local report without preview: renders its pages as images and sends them with
    /// PrintDocument to the printer of that name.
    /// </summary>
    public class ImpressaoReportViewerHelper : IDisposable
    {
        /// <summary>
        /// One stream per rendered page, in render order; they stay open until Dispose.
        /// </summary>
        private readonly List<Stream> paginas = new List<Stream>();
        private int paginaAtual;

        public void Imprimir(LocalReport relatorio, string nomeImpressora)
        {
            Warning[] avisos;
            // Render calls CriarStream once for each page it produces, so paginas holds every page
            // image when this returns.
            relatorio.Render("Image", "<DeviceInfo><OutputFormat>PNG</OutputFormat></DeviceInfo>", CriarStream, out avisos);
            // Rewind each stream, which the renderer left at its end, so Image.FromStream reads
            // the page from its first byte.
            foreach (Stream pagina in paginas)
                pagina.Position = 0;

            using (var documento = new PrintDocument())
            {
                documento.PrinterSettings.PrinterName = nomeImpressora;
                documento.DocumentName = relatorio.DisplayName;
                documento.PrintPage += ImprimirPagina;
                // ImprimirPagina uses this index, so it must start at the first page before Print
                // raises PrintPage.
                paginaAtual = 0;
                documento.Print();
            }
        }

        private Stream CriarStream(string nome, string extensao, Encoding codificacao, string tipo, bool permiteBusca)
        {
            Stream pagina = new MemoryStream();
            paginas.Add(pagina);
            return pagina;
        }

        private void ImprimirPagina(object sender, PrintPageEventArgs e)
        {
            // The page image is stretched to the full PageBounds, so the printer's margins are
            // ignored.
            using (Image imagem = Image.FromStream(paginas[paginaAtual]))
                e.Graphics.DrawImage(imagem, e.PageBounds);
            paginaAtual++;
            e.HasMorePages = paginaAtual < paginas.Count;
        }

        /// <summary>
        /// Closes every page stream and empties the list.
        /// </summary>
        public void Dispose()
        {
            foreach (Stream pagina in paginas)
                pagina.Dispose();
            paginas.Clear();
        }
    }
}
