// Stand-in for Microsoft ReportViewer WebForms (Microsoft.Reporting.WebForms, not served here): only
// the members the controllers call. It does not lay out a report: it reads the report definition
// (.rdlc XML) and writes its text boxes as lines of text on page images, in document order:
// - a Textbox outside a data region gives one line: its literal Value, or =Parameters!Name.Value;
// - a data region (Tablix) gives one line per row of the data source named by its DataSetName,
//   the Values (=Fields!Name.Value) of its text boxes joined by two spaces, each with its Format;
// - a Subreport raises SubreportProcessing with its ReportName and writes the subreport loaded
//   under that name with the data sources the handler added.
// Empty lines are left out. Render("Image", …) makes one PNG stream per page (A4 at 200 dpi).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Reporting.WebForms
{
    public class ReportViewer
    {
        public ReportViewer()
        {
            LocalReport = new LocalReport();
        }

        public bool Visible { get; set; }

        public LocalReport LocalReport { get; private set; }
    }

    public delegate Stream CreateStreamCallback(string name, string extension, Encoding encoding, string mimeType, bool willSeek);

    public delegate void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e);

    public class SubreportProcessingEventArgs : EventArgs
    {
        public SubreportProcessingEventArgs(string reportPath)
        {
            ReportPath = reportPath;
            DataSources = new ReportDataSourceCollection();
        }

        public string ReportPath { get; private set; }

        public ReportDataSourceCollection DataSources { get; private set; }
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public object Value { get; set; }
    }

    public class ReportDataSourceCollection : Collection<ReportDataSource>
    {
        public ReportDataSource this[string name]
        {
            get { return this.FirstOrDefault(d => d.Name == name); }
        }
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public string Value { get; set; }
    }

    public class Warning
    {
        public string Message { get; set; }
    }

    public class LocalReport
    {
        private XDocument definicao;
        private readonly Dictionary<string, XDocument> subrelatorios = new Dictionary<string, XDocument>();
        private readonly Dictionary<string, string> parametros = new Dictionary<string, string>();

        public LocalReport()
        {
            DataSources = new ReportDataSourceCollection();
        }

        public event SubreportProcessingEventHandler SubreportProcessing;

        public ReportDataSourceCollection DataSources { get; private set; }

        public string DisplayName { get; set; }

        /// <summary>
        /// Only stored in this stub, which draws no images; ReportViewer uses it to allow external
        /// images in the report.
        /// </summary>
        public bool EnableExternalImages { get; set; }

        public void LoadReportDefinition(Stream definicaoRelatorio)
        {
            definicao = XDocument.Load(definicaoRelatorio);
        }

        public void LoadSubreportDefinition(string nomeRelatorio, Stream definicaoRelatorio)
        {
            subrelatorios[nomeRelatorio] = XDocument.Load(definicaoRelatorio);
        }

        /// <summary>
        /// Any name is stored, unlike ReportViewer, which rejects a parameter the report definition
        /// does not declare.
        /// </summary>
        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (var parametro in parameters)
                parametros[parametro.Name] = parametro.Value;
        }

        /// <summary>
        /// Does nothing in this stub; in ReportViewer it processes the report again.
        /// </summary>
        public void Refresh()
        {
        }

        /// <summary>
        /// format and deviceInfo are ignored and warnings are always empty, so every call gives PNG
        /// pages; in ReportViewer, Image gives TIFF unless the device info sets another
        /// OutputFormat, and the device info also sets the page size.
        /// </summary>
        public void Render(string format, string deviceInfo, CreateStreamCallback createStream, out Warning[] warnings)
        {
            warnings = new Warning[0];
            var linhas = new List<string>();
            Escrever(definicao, DataSources, linhas);

            const int largura = 1654, altura = 2339, margem = 80;
            using (var fonte = new Font(FontFamily.GenericMonospace, 11))
            {
                int alturaLinha = (int)(fonte.GetHeight(200) * 1.3);
                int porPagina = (altura - 2 * margem) / alturaLinha;
                for (int inicio = 0; inicio == 0 || inicio < linhas.Count; inicio += porPagina)
                {
                    using (var pagina = new Bitmap(largura, altura))
                    {
                        pagina.SetResolution(200, 200);
                        using (var g = Graphics.FromImage(pagina))
                        {
                            g.Clear(Color.White);
                            for (int i = inicio; i < Math.Min(linhas.Count, inicio + porPagina); i++)
                                g.DrawString(linhas[i], fonte, Brushes.Black, margem, margem + (i - inicio) * alturaLinha);
                        }
                        var saida = createStream(DisplayName, "png", null, "image/png", true);
                        pagina.Save(saida, ImageFormat.Png);
                    }
                }
            }
        }

        private void Escrever(XDocument relatorio, ReportDataSourceCollection fontes, List<string> linhas)
        {
            foreach (var item in relatorio.Descendants().Where(e => e.Name.LocalName == "Textbox" || e.Name.LocalName == "Tablix" || e.Name.LocalName == "Subreport"))
            {
                if (item.Ancestors().Any(a => a.Name.LocalName == "Tablix"))
                    continue;

                if (item.Name.LocalName == "Textbox")
                {
                    linhas.Add(Valor(item, null));
                }
                else if (item.Name.LocalName == "Tablix")
                {
                    var fonte = fontes[Filho(item, "DataSetName")];
                    var caixas = item.Descendants().Where(e => e.Name.LocalName == "Textbox").ToList();
                    if (fonte != null && fonte.Value is System.Collections.IEnumerable)
                        foreach (var linha in (System.Collections.IEnumerable)fonte.Value)
                            linhas.Add(string.Join("  ", caixas.Select(c => Valor(c, linha)).Where(v => v.Length > 0)));
                }
                else
                {
                    string nome = Filho(item, "ReportName");
                    var argumentos = new SubreportProcessingEventArgs(nome);
                    if (SubreportProcessing != null)
                        SubreportProcessing(this, argumentos);
                    Escrever(subrelatorios[nome], argumentos.DataSources, linhas);
                }
            }
            linhas.RemoveAll(l => l.Trim().Length == 0);
        }

        private string Valor(XElement caixa, object linha)
        {
            string expressao = Filho(caixa, "Value") ?? "";
            string formato = Filho(caixa, "Format");
            object valor = expressao;
            if (expressao.StartsWith("=Parameters!"))
            {
                string valorParametro;
                parametros.TryGetValue(Nome(expressao), out valorParametro);
                valor = valorParametro;
            }
            else if (expressao.StartsWith("=Fields!") && linha != null)
            {
                PropertyInfo propriedade = linha.GetType().GetProperty(Nome(expressao));
                valor = propriedade != null ? propriedade.GetValue(linha, null) : null;
            }
            if (valor == null)
                return "";
            return formato != null && valor is IFormattable ? ((IFormattable)valor).ToString(formato, null) : valor.ToString();
        }

        private static string Nome(string expressao)
        {
            return expressao.Substring(expressao.IndexOf('!') + 1).Replace(".Value", "").Trim();
        }

        private static string Filho(XElement elemento, string nome)
        {
            var filho = elemento.Descendants().FirstOrDefault(e => e.Name.LocalName == nome);
            return filho != null ? filho.Value : null;
        }
    }
}
