// Stand-in for Swashbuckle.Core 5.x (Swashbuckle for Web API 2, not served here): the members
// WebApiConfig and SwaggerConfig call. EnableSwagger serves at swagger/docs/{apiVersion} a Swagger 2.0
// document built from Web API's ApiExplorer; EnableSwaggerUi serves at swagger/ui/index a plain page
// that shows that document. Registering either twice fails, as route names repeat.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Description;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace Swashbuckle.Application
{
    public static class HttpConfigurationExtensions
    {
        public static SwaggerEnabledConfiguration EnableSwagger(this HttpConfiguration httpConfig, Action<SwaggerDocsConfig> configure)
        {
            var config = new SwaggerDocsConfig();
            configure(config);
            httpConfig.Routes.MapHttpRoute("swagger_docs", "swagger/docs/{apiVersion}", null, null, new SwaggerDocsHandler(httpConfig, config));
            return new SwaggerEnabledConfiguration(httpConfig, config);
        }
    }

    public class SwaggerDocsConfig
    {
        internal string Versao;
        internal string Titulo;
        internal readonly List<string> ArquivosXml = new List<string>();

        /// <summary>
        /// Returns nothing here, while Swashbuckle returns an info builder for the description,
        /// contact and licence.
        /// </summary>
        public void SingleApiVersion(string version, string title)
        {
            Versao = version;
            Titulo = title;
        }

        /// <summary>
        /// The file is read when a document is made, for the operations' summaries; a Windows path
        /// (backslashes) is taken as a path of this machine.
        /// </summary>
        public void IncludeXmlComments(string filePath)
        {
            ArquivosXml.Add(filePath.Replace('\\', Path.DirectorySeparatorChar));
        }
    }

    /// <summary>
    /// Has no members in this stub, so the callback passed to EnableSwaggerUi can set nothing;
    /// Swashbuckle's class holds the UI's settings.
    /// </summary>
    public class SwaggerUiConfig
    {
    }

    public class SwaggerEnabledConfiguration
    {
        private readonly HttpConfiguration httpConfig;
        private readonly SwaggerDocsConfig docsConfig;

        internal SwaggerEnabledConfiguration(HttpConfiguration httpConfig, SwaggerDocsConfig docsConfig)
        {
            this.httpConfig = httpConfig;
            this.docsConfig = docsConfig;
        }

        public void EnableSwaggerUi(Action<SwaggerUiConfig> configure = null)
        {
            if (configure != null)
                configure(new SwaggerUiConfig());
            httpConfig.Routes.MapHttpRoute("swagger_ui", "swagger/ui/{*assetPath}", null, null, new SwaggerUiHandler(docsConfig.Versao));
        }
    }

    internal class SwaggerDocsHandler : HttpMessageHandler
    {
        private readonly HttpConfiguration httpConfig;
        private readonly SwaggerDocsConfig config;

        public SwaggerDocsHandler(HttpConfiguration httpConfig, SwaggerDocsConfig config)
        {
            this.httpConfig = httpConfig;
            this.config = config;
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if ((string)request.GetRouteData().Values["apiVersion"] != config.Versao)
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.NotFound));

            var paths = new JObject();
            foreach (var caminho in httpConfig.Services.GetApiExplorer().ApiDescriptions.GroupBy(d => "/" + d.RelativePath.Split('?')[0]))
            {
                var operacoes = new JObject();
                foreach (var descricao in caminho)
                    operacoes[descricao.HttpMethod.Method.ToLowerInvariant()] = Operacao(descricao, caminho.Key);
                paths[caminho.Key] = operacoes;
            }
            var documento = new JObject
            {
                ["swagger"] = "2.0",
                ["info"] = new JObject { ["version"] = config.Versao, ["title"] = config.Titulo },
                ["host"] = request.RequestUri.Authority,
                ["basePath"] = request.GetRequestContext().VirtualPathRoot,
                ["schemes"] = new JArray(request.RequestUri.Scheme),
                ["paths"] = paths
            };
            return Task.FromResult(new HttpResponseMessage { Content = new StringContent(documento.ToString(), Encoding.UTF8, "application/json") });
        }

        private JObject Operacao(ApiDescription descricao, string caminho)
        {
            var acao = descricao.ActionDescriptor;
            // Every operation gets a single 200 response with no schema; Swashbuckle derives
            // response and body schemas, with definitions, from the .NET types.
            var operacao = new JObject
            {
                ["tags"] = new JArray(acao.ControllerDescriptor.ControllerName),
                ["operationId"] = acao.ControllerDescriptor.ControllerName + "_" + acao.ActionName,
                ["parameters"] = new JArray(descricao.ParameterDescriptions.Select(p => Parametro(p, caminho))),
                ["responses"] = new JObject { ["200"] = new JObject { ["description"] = "OK" } }
            };
            string resumo = Resumo(acao as ReflectedHttpActionDescriptor);
            if (resumo != null)
                operacao["summary"] = resumo;
            return operacao;
        }

        private static JObject Parametro(ApiParameterDescription descricao, string caminho)
        {
            string local = descricao.Source == ApiParameterSource.FromBody ? "body"
                : caminho.Contains("{" + descricao.Name + "}") ? "path" : "query";
            var parametro = new JObject
            {
                ["name"] = descricao.Name,
                ["in"] = local,
                ["required"] = local == "path" || !descricao.ParameterDescriptor.IsOptional
            };
            // Only the type is given, with no format; Swashbuckle also gives formats such as
            // int32, int64 and date-time, and arrays as type array.
            var tipo = Nullable.GetUnderlyingType(descricao.ParameterDescriptor.ParameterType) ?? descricao.ParameterDescriptor.ParameterType;
            if (local == "body")
                parametro["schema"] = new JObject { ["type"] = "object" };
            else
                parametro["type"] = tipo == typeof(bool) ? "boolean"
                    : tipo == typeof(int) || tipo == typeof(long) || tipo == typeof(short) ? "integer"
                    : tipo == typeof(decimal) || tipo == typeof(double) || tipo == typeof(float) ? "number" : "string";
            return parametro;
        }

        /// <summary>
        /// The action's summary in the XML comments files, by the member's documentation name.
        /// </summary>
        private string Resumo(ReflectedHttpActionDescriptor acao)
        {
            if (acao == null)
                return null;
            var metodo = acao.MethodInfo;
            var parametros = metodo.GetParameters();
            string nome = "M:" + metodo.DeclaringType.FullName.Replace('+', '.') + "." + metodo.Name +
                (parametros.Length == 0 ? "" : "(" + string.Join(",", parametros.Select(p => p.ParameterType.FullName)) + ")");
            var membro = config.ArquivosXml.Where(File.Exists).SelectMany(a => XDocument.Load(a).Descendants("member"))
                .FirstOrDefault(m => (string)m.Attribute("name") == nome);
            return membro == null || membro.Element("summary") == null ? null : membro.Element("summary").Value.Trim();
        }
    }

    internal class SwaggerUiHandler : HttpMessageHandler
    {
        private readonly string versao;

        public SwaggerUiHandler(string versao)
        {
            this.versao = versao;
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Only index is served; Swashbuckle serves the full swagger-ui page with its scripts
            // and styles under this route.
            if ((string)request.GetRouteData().Values["assetPath"] != "index")
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.NotFound));

            string docs = request.GetRequestContext().VirtualPathRoot.TrimEnd('/') + "/swagger/docs/" + versao;
            string pagina = @"<!DOCTYPE html>
<html>
<head><meta charset=""utf-8"" /><title>API</title></head>
<body>
    <h2 id=""titulo""></h2>
    <p>Documento: <a href=""@docs"">@docs</a></p>
    <ul id=""operacoes""></ul>
    <pre id=""documento""></pre>
    <script>
        fetch('@docs').then(r => r.json()).then(d => {
            document.getElementById('titulo').textContent = d.info.title + ' ' + d.info.version;
            const lista = document.getElementById('operacoes');
            for (const caminho in d.paths)
                for (const verbo in d.paths[caminho]) {
                    const item = document.createElement('li');
                    item.textContent = verbo.toUpperCase() + ' ' + caminho + ' ' + (d.paths[caminho][verbo].summary || '');
                    lista.appendChild(item);
                }
            if (!lista.children.length)
                lista.innerHTML = '<li>(nenhuma operação)</li>';
            document.getElementById('documento').textContent = JSON.stringify(d, null, 2);
        });
    </script>
</body>
</html>";
            return Task.FromResult(new HttpResponseMessage { Content = new StringContent(pagina.Replace("@docs", docs), Encoding.UTF8, "text/html") });
        }
    }
}
