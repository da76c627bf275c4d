using System;
using System.IO;
using System.Threading;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;

namespace DraraTro.Tests
{
    /// <summary>
    /// A screen in headless Chromium (Debian's chromium and chromedriver), signed in as that user (password = login):
    /// the page's own scripts run as a user types and clicks, and each step waits for the JSON calls it started.
    /// </summary>
    public sealed class Tela : IDisposable
    {
        private readonly ChromeDriver navegador;

        public Tela(string usuario, string caminho)
        {
            new Navegador().Entrar(usuario, usuario);
            var opcoes = new ChromeOptions { BinaryLocation = "/usr/bin/chromium" };
            opcoes.AddArguments("--headless", "--no-sandbox", "--disable-gpu", "--disable-quic", "--no-first-run", "--disable-background-networking",
                "--disable-component-update", "--disable-sync", "--user-data-dir=" + Directory.CreateTempSubdirectory().FullName);
            navegador = new ChromeDriver(ChromeDriverService.CreateDefaultService("/usr/bin", "chromedriver"), opcoes);
            navegador.Navigate().GoToUrl(Site.Url + "/Usuario/Login");
            Escrever("Usuario", usuario).Escrever("Senha", usuario);
            navegador.FindElement(By.CssSelector("button[type=submit]")).Click();
            Esperar(() => !navegador.Url.Contains("/Usuario/Login"));
            navegador.Navigate().GoToUrl(Site.Url + caminho);
            // Counts the posts under way; a post that a reply starts begins before the count falls.
            navegador.ExecuteScript("window.pendentes = 0; const p = postar; " +
                "postar = async (...a) => { pendentes++; try { return await p(...a); } finally { setTimeout(() => pendentes--, 200); } };");
        }

        public Tela Escrever(string id, string texto)
        {
            var campo = navegador.FindElement(By.CssSelector("[id='" + id + "'], [name='" + id + "']"));
            if (campo.TagName != "select")
                campo.Clear();
            campo.SendKeys(texto);
            return this;
        }

        /// <summary>
        /// Clicks the button whose text starts so, or the first such button after the one that starts with aoLadoDe.
        /// </summary>
        public Tela Clicar(string texto, string aoLadoDe = null)
        {
            string botao = "button[starts-with(normalize-space(), '" + texto + "')]";
            navegador.FindElement(By.XPath(aoLadoDe == null ? "//" + botao : "//button[starts-with(normalize-space(), '" + aoLadoDe + "')]/following-sibling::" + botao)).Click();
            Esperar(() => (long)navegador.ExecuteScript("return pendentes") == 0);
            return this;
        }

        public Tela Marcar(string rotulo)
        {
            navegador.FindElement(By.XPath("//label[contains(., '" + rotulo + "')]/input")).Click();
            return this;
        }

        public string Texto(string id) => navegador.FindElement(By.Id(id)).Text;

        private static void Esperar(Func<bool> pronto)
        {
            for (int tentativa = 0; tentativa < 600 && !pronto(); tentativa++)
                Thread.Sleep(100);
        }

        public void Dispose() => navegador.Quit();
    }
}
