/*
 * Drives the site over HTTP with Navegador through connection setup, login and logout, and the
 * home page. The first test deletes the connection files, so the login redirects to the setup
 * form. It then checks that an incomplete form is refused and that a saved one writes an XML file
 * holding the database name but not the plain password. The other tests call ConfigurarConexao
 * when Site.Conectado is false, so they work whichever test ran first.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using Xunit;

namespace DraraTro.Tests
{
    /// <summary>
    /// Connection setup, login and logout, home.
    /// </summary>
    [Collection("Site")]
    public class InicioTests
    {
        [Fact]
        public void ConfigurarConexao_SemArquivo_LoginLevaAoFormulario_CampoVazioNaoSalva_SalvoCifradoConecta()
        {
            // With no connection file the site has no database, which is what sends the login to
            // the setup form.
            Site.ApagarConexoes();
            var nav = new Navegador();

            var login = nav.Get("/Usuario/Login");
            Assert.Equal(HttpStatusCode.Redirect, login.StatusCode);
            Assert.Equal("/Configuracoes/ConfigurarConexao", login.Headers.Location.OriginalString);
            Assert.Contains("name=\"NomeBanco\"", nav.Pagina("/Configuracoes/ConfigurarConexao"));

            // NomeBanco is empty, so the form comes back with status 200 and a validation summary,
            // and Site.Conectado stays false because nothing was saved.
            var vazio = nav.PostForm("/Configuracoes/ConfigurarConexao", ("IpServidor", "127.0.0.1"), ("Porta", "5432"),
                ("NomeBanco", ""), ("UsuarioBanco", "drara"), ("SenhaBanco", "drara"));
            Assert.Equal(HttpStatusCode.OK, vazio.StatusCode);
            Assert.Contains("validation-summary-errors", vazio.Content.ReadAsStringAsync().Result);
            Assert.False(Site.Conectado);

            var salvo = nav.ConfigurarConexao();
            Assert.Equal(HttpStatusCode.Redirect, salvo.StatusCode);
            // Single() also asserts that the site root holds exactly one connections file.
            string arquivo = File.ReadAllText(Directory.GetFiles(Site.RaizSite, "*conexoes.xml").Single());
            Assert.Contains("<NomeDatabase>" + Site.Banco + "</NomeDatabase>", arquivo);
            // The stored password must not appear as the plain value drara inside its element.
            Assert.DoesNotContain("<SenhaBancoDados>drara</SenhaBancoDados>", arquivo);

            // The stored password is decrypted on load: the site now opens sessions and the form is filled.
            Assert.Equal(HttpStatusCode.OK, nav.Get("/Usuario/Login").StatusCode);
            Assert.Contains("value=\"" + Site.Banco + "\"", nav.Pagina("/Configuracoes/ConfigurarConexao"));
        }

        [Theory]
        [InlineData("", "admin", "O campo usu&#225;rio &#233; obrigat&#243;rio")]
        [InlineData("admin", "", "O campo senha &#233; obrigat&#243;rio")]
        [InlineData("admin", "errada", "Usu&#225;rio ou senha inv&#225;lidos")]
        public void Login_Recusado_MostraMensagem(string usuario, string senha, string mensagem)
        {
            var nav = new Navegador();
            // The rows of this theory may run before the connection test, so the connection is set
            // up when it is missing.
            if (!Site.Conectado)
                nav.ConfigurarConexao();
            var resposta = nav.PostForm("/Usuario/Login", ("Usuario", usuario), ("Senha", senha));
            Assert.Equal(HttpStatusCode.OK, resposta.StatusCode);
            Assert.Contains(mensagem, resposta.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void Login_Home_MostraVersao_Logout_VoltaAoLogin()
        {
            var nav = new Navegador();
            Assert.Equal(HttpStatusCode.Redirect, nav.Get("/Home/Home").StatusCode);

            nav.Entrar();
            // The version on the home page must equal the FileVersion of the DraraTro.dll built
            // into the site's bin folder.
            var versao = FileVersionInfo.GetVersionInfo(Path.Combine(Site.RaizSite, "bin/DraraTro.dll"));
            Assert.Contains(">" + versao.FileVersion + "<", nav.Pagina("/Home/Home"));

            var logout = nav.Get("/Usuario/Logout");
            Assert.Equal("/Usuario/Login", logout.Headers.Location.OriginalString);
            // After logout the session is gone, so the home page redirects again.
            Assert.Equal(HttpStatusCode.Redirect, nav.Get("/Home/Home").StatusCode);
        }
    }
}
