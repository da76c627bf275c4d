using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DraraTro.Tests
{
    /// <summary>
    /// The running site, started by start.sh, on a test database made afresh from database/.
    /// </summary>
    public class Site
    {
        public static readonly string Url = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("DRARA_PORTA") ?? "8080");
        public static readonly string Banco = Environment.GetEnvironmentVariable("DRARA_BANCO_TESTE") ?? "drara_teste";
        public static readonly string Raiz = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
        public static readonly string RaizSite = Path.Combine(Raiz, "DraraTro");

        public Site()
        {
            Executar("bash", Path.Combine(Raiz, "start.sh"));
            Psql("postgres", "drop database if exists " + Banco + " with (force)");
            Psql("postgres", "create database " + Banco + " owner drara");
            Executar("bash", "-c \"PGPASSWORD=drara psql -q -h 127.0.0.1 -U drara -d " + Banco +
                " -v ON_ERROR_STOP=1 -f database/schema.sql -f database/dados.sql\"");
            // Started again so that no pooled connection to the dropped database is left.
            Executar("bash", Path.Combine(Raiz, "start.sh"));
            ApagarConexoes();
        }

        public static string Executar(string programa, string argumentos)
        {
            var info = new ProcessStartInfo(programa, argumentos)
            {
                WorkingDirectory = Raiz, RedirectStandardOutput = true, RedirectStandardError = true
            };
            using var processo = Process.Start(info);
            string saida = processo.StandardOutput.ReadToEnd();
            string erro = processo.StandardError.ReadToEnd();
            processo.WaitForExit();
            if (processo.ExitCode != 0)
                throw new Exception(programa + " " + argumentos + " falhou: " + saida + erro);
            return saida;
        }

        /// <summary>
        /// Runs SQL on a database of the test server and returns the rows, one per line.
        /// </summary>
        public static string Psql(string banco, string sql)
        {
            string arquivo = Path.GetTempFileName();
            File.WriteAllText(arquivo, sql);
            return Executar("bash", "-c \"PGPASSWORD=drara psql -tA -h 127.0.0.1 -U drara -d " + banco + " -v ON_ERROR_STOP=1 -f " + arquivo + "\"").Trim();
        }

        public static string Sql(string sql) => Psql(Banco, sql);

        public static void ApagarConexoes()
        {
            foreach (var arquivo in Directory.GetFiles(RaizSite, "*conexoes.xml"))
                File.Delete(arquivo);
        }

        public static bool Conectado => Directory.GetFiles(RaizSite, "*conexoes.xml").Any();
    }

    [CollectionDefinition("Site")]
    public class SiteCollection : ICollectionFixture<Site>
    {
    }

    /// <summary>
    /// A browser session: cookies, redirects not followed, forms and the JSON calls of the pages.
    /// </summary>
    public class Navegador
    {
        public readonly HttpClient Http;

        public Navegador()
        {
            Http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false })
            {
                BaseAddress = new Uri(Site.Url), Timeout = TimeSpan.FromMinutes(3)
            };
        }

        public HttpResponseMessage Get(string caminho) => Http.GetAsync(caminho).Result;

        public string Pagina(string caminho)
        {
            var resposta = Get(caminho);
            Assert.Equal(HttpStatusCode.OK, resposta.StatusCode);
            return resposta.Content.ReadAsStringAsync().Result;
        }

        public HttpResponseMessage PostForm(string caminho, params (string, string)[] campos) =>
            Http.PostAsync(caminho, new FormUrlEncodedContent(campos.Select(c => new KeyValuePair<string, string>(c.Item1, c.Item2)))).Result;

        /// <summary>
        /// Posts as the pages do and parses the reply twice: the actions answer a JSON string.
        /// </summary>
        public JToken Post(string caminho, object dados)
        {
            var resposta = Http.PostAsync(caminho, new StringContent(JsonConvert.SerializeObject(dados), Encoding.UTF8, "application/json")).Result;
            string texto = resposta.Content.ReadAsStringAsync().Result;
            Assert.True(resposta.IsSuccessStatusCode, caminho + ": " + texto);
            if (texto.Length == 0)
                return null;
            var valor = JToken.Parse(texto);
            return valor.Type == JTokenType.String ? JToken.Parse((string)valor) : valor;
        }

        /// <summary>
        /// The JSON model that a screen writes into its page.
        /// </summary>
        public static JObject ModeloDaPagina(string html)
        {
            int inicio = html.IndexOf("var modelo = ") + "var modelo = ".Length;
            int fim = html.IndexOf(";\n", inicio);
            return JObject.Parse(html.Substring(inicio, fim - inicio));
        }

        public HttpResponseMessage ConfigurarConexao() =>
            PostForm("/Configuracoes/ConfigurarConexao", ("IpServidor", "127.0.0.1"), ("Porta", "5432"),
                ("NomeBanco", Site.Banco), ("UsuarioBanco", "drara"), ("SenhaBanco", "drara"));

        /// <summary>
        /// Connects the site to the test database when it is not, then signs in.
        /// </summary>
        public Navegador Entrar(string usuario = "admin", string senha = "admin")
        {
            if (!Site.Conectado)
                ConfigurarConexao();
            var resposta = PostForm("/Usuario/Login", ("Usuario", usuario), ("Senha", senha));
            Assert.Equal(HttpStatusCode.Redirect, resposta.StatusCode);
            return this;
        }
    }
}
