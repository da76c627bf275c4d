using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace DraraTro.Tests
{
    /// <summary>
    /// The prints on the cups-pdf queues, read back for the tests of the screens that print.
    /// </summary>
    public static class Impressoras
    {
        private static readonly string PastaPdf = Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? "/root", "PDF");

        /// <summary>
        /// The cups-pdf prints made since that moment whose text holds the marker, with the queue each went to; waits
        /// for the expected count. The pages are images, so the text is read by OCR. The prints found are deleted.
        /// </summary>
        public static List<(string Fila, string Texto)> Impressoes(DateTime desde, string marca, int quantas)
        {
            var lidas = new Dictionary<string, string>();
            for (int tentativa = 0; tentativa < 60; tentativa++)
            {
                Thread.Sleep(1000);
                if (!Directory.Exists(PastaPdf))
                    continue;
                foreach (string pdf in Directory.GetFiles(PastaPdf, "job_*.pdf").Where(f => File.GetLastWriteTime(f) >= desde && !lidas.ContainsKey(f)))
                {
                    string texto = LerPdf(pdf);
                    if (texto != null)
                        lidas[pdf] = texto;
                }
                if (lidas.Count(l => l.Value.Contains(marca)) >= quantas)
                    break;
            }
            var achadas = lidas.Where(l => l.Value.Contains(marca)).ToList();
            Assert.Equal(quantas, achadas.Count);
            string filas = Site.Executar("lpstat", "-W completed -o");
            achadas.ForEach(a => File.Delete(a.Key));
            return achadas.Select(a => (Regex.Match(filas, @"(?m)^(\S+)-" + Regex.Match(a.Key, @"job_(\d+)-").Groups[1].Value + @"\s").Groups[1].Value, a.Value)).ToList();
        }

        private static string LerPdf(string pdf)
        {
            string imagens = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(pdf));
            try
            {
                return Site.Executar("bash", "-c \"pdftoppm -r 200 -gray -png '" + pdf + "' '" + imagens + "' || exit 1; for p in '" + imagens +
                    "'-*.png; do tesseract $p - 2>/dev/null; done; rm -f '" + imagens + "'-*.png\"");
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
