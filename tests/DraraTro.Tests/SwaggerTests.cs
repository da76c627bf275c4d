/*
 * Fetches the running site's Swagger 2.0 document for v1 and checks its title and empty paths,
 * then checks that the UI page loads that document.
 */
using Newtonsoft.Json.Linq;
using Xunit;

namespace DraraTro.Tests
{
    /// <summary>
    /// The API description: Web API's routes and the Swagger document and page.
    /// </summary>
    [Collection("Site")]
    public class SwaggerTests
    {
        [Fact]
        public void Swagger_DocumentoDaApi_PaginaMostraODocumento()
        {
            var nav = new Navegador();
            // Pagina asserts a 200 reply before the body is parsed.
            var documento = JObject.Parse(nav.Pagina("/swagger/docs/v1"));
            Assert.Equal("2.0", (string)documento["swagger"]);
            Assert.Equal("v1", (string)documento["info"]["version"]);
            Assert.Equal("Teste", (string)documento["info"]["title"]);
            Assert.Empty((JObject)documento["paths"]);

            // Only the page's source is checked here; no script runs.
            Assert.Contains("fetch('/swagger/docs/v1')", nav.Pagina("/swagger/ui/index"));
        }
    }
}
