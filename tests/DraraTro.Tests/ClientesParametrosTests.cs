/*
 * Integration tests for customers and report parameters, run through a Navegador client against
 * the site and checked straight in the database with Site.Sql. Each test signs in and opens a form
 * page, lifts its anti-forgery token with Token, then posts the form and reads the rows back by
 * SQL. Index lists are fetched through Lista with the ajax header, and the list HTML is also where
 * the delete form's token comes from. Rows are seeded with fixed ids (81, 82) and "on conflict do
 * nothing", so a rerun against the same database does not fail on the inserts.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace DraraTro.Tests
{
    /// <summary>
    /// Customers (Clientes) and report parameters (ParametrosRelatorio).
    /// </summary>
    [Collection("Site")]
    public class ClientesParametrosTests
    {
        /// <summary>
        /// The anti-forgery token of the page's form.
        /// </summary>
        private static string Token(string html) =>
            Regex.Match(html, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;

        /// <summary>
        /// The list an Index page loads: the same address asked by an ajax request.
        /// </summary>
        private static string Lista(Navegador nav, string caminho)
        {
            var pedido = new HttpRequestMessage(HttpMethod.Get, caminho);
            // The header makes this request match the page's own ajax call, which the test at 90
            // checks is in the Index page's script.
            pedido.Headers.Add("X-Requested-With", "XMLHttpRequest");
            // Blocks on .Result without checking the status, so an error page comes back as its
            // text and the caller's Contains checks fail on it.
            return nav.Http.SendAsync(pedido).Result.Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void Clientes_Criar_ListaPorAjax_Editar_Excluir()
        {
            var nav = new Navegador().Entrar();
            // Eight hex digits of a new GUID make the name unique per run, so the lookup by name
            // at 95 finds this row only.
            string nome = "Cliente " + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.Contains("'X-Requested-With': 'XMLHttpRequest'", nav.Pagina("/Clientes/Index"));

            var criado = nav.PostForm("/Clientes/Criar", ("__RequestVerificationToken", Token(nav.Pagina("/Clientes/Criar"))),
                ("Nome", nome), ("Bairro", "Centro"));
            // A successful create answers with a redirect to the list, whose Location is compared
            // as written.
            Assert.Equal("/Clientes/Index", criado.Headers.Location.OriginalString);
            // The row is looked up under company 1, the signed-in user's company; 101 checks it is
            // still 1 after the edit.
            string id = Site.Sql("select id_cliente from cliente where nome = '" + nome + "' and id_empresa = 1");
            Assert.Contains("/Clientes/Editar/" + id, Lista(nav, "/Clientes/Index"));

            var editar = nav.Pagina("/Clientes/Editar/" + id);
            Assert.Contains("value=\"" + nome + "\"", editar);
            // The edit posts every field with the Id; Bairro goes from Centro to Lourdes, giving
            // "Lourdes|1" below.
            nav.PostForm("/Clientes/Editar", ("__RequestVerificationToken", Token(editar)), ("Id", id), ("Nome", nome), ("Bairro", "Lourdes"));
            Assert.Equal("Lourdes|1", Site.Sql("select bairro || '|' || id_empresa from cliente where id_cliente = " + id));

            // A link or a page that only asks for the address deletes nothing; the list's own form does.
            Assert.NotEqual(HttpStatusCode.Redirect, nav.Get("/Clientes/Excluir/" + id).StatusCode);
            // The GET above left the row in place.
            Assert.Equal("1", Site.Sql("select count(*) from cliente where id_cliente = " + id));
            // The token is read from the list HTML because the delete form is part of that list.
            Assert.Equal(HttpStatusCode.Redirect, nav.PostForm("/Clientes/Excluir/" + id, ("__RequestVerificationToken", Token(Lista(nav, "/Clientes/Index")))).StatusCode);
            Assert.Equal("0", Site.Sql("select count(*) from cliente where id_cliente = " + id));
        }

        [Fact]
        public void Clientes_DeOutraEmpresa_NaoListadoNemAberto()
        {
            // Company 81 and its customer 81 belong to no company of the signed-in user, so
            // neither list nor edit page may show them.
            Site.Sql("insert into empresa (id_empresa, nome) values (81, 'Outra empresa') on conflict do nothing;" +
                     "insert into cliente (id_cliente, nome, bairro, id_empresa) values (81, 'Cliente Alheio', 'Centro', 81) on conflict do nothing");
            var nav = new Navegador().Entrar();

            Assert.DoesNotContain("Cliente Alheio", Lista(nav, "/Clientes/Index"));
            var editar = nav.Pagina("/Clientes/Editar/81");
            Assert.DoesNotContain("Cliente Alheio", editar);
            // Opening the edit address by id must render no Nome field, not just hide the name.
            Assert.DoesNotContain("name=\"Nome\"", editar);
        }

        [Fact]
        public void Clientes_SemNome_Recusado()
        {
            var nav = new Navegador().Entrar();
            // A name of a single space counts as missing, the same as the empty name posted at
            // 134.
            var criar = nav.PostForm("/Clientes/Criar", ("__RequestVerificationToken", Token(nav.Pagina("/Clientes/Criar"))),
                ("Nome", " "), ("Bairro", "Bairro sem nome"));
            Assert.Equal(HttpStatusCode.InternalServerError, criar.StatusCode);
            // The message is HTML-encoded in the error page, "&#227;" being "ã".
            Assert.Contains("Nome do cliente n&#227;o informado", criar.Content.ReadAsStringAsync().Result);
            Assert.Equal("0", Site.Sql("select count(*) from cliente where bairro = 'Bairro sem nome'"));

            // Customer 82 is seeded in company 1 so the edit at 134 reaches the name check rather
            // than an ownership refusal.
            Site.Sql("insert into cliente (id_cliente, nome, bairro, id_empresa) values (82, 'Cliente Nomeado', 'Centro', 1) on conflict do nothing");
            var editar = nav.PostForm("/Clientes/Editar", ("__RequestVerificationToken", Token(nav.Pagina("/Clientes/Editar/82"))),
                ("Id", "82"), ("Nome", ""), ("Bairro", "Centro"));
            Assert.Equal(HttpStatusCode.InternalServerError, editar.StatusCode);
            // The refused edit leaves the stored name as seeded.
            Assert.Equal("Cliente Nomeado", Site.Sql("select nome from cliente where id_cliente = 82"));
        }

        [Fact]
        public void ParametrosRelatorio_SemLogin_CriarEEditarVaoAoLogin_NadaGrava()
        {
            var anonimo = new Navegador();
            // ConfigurarConexao is called only when Site.Conectado is false, since no sign-in is
            // done here.
            if (!Site.Conectado)
                anonimo.ConfigurarConexao();
            // A form token of a page open to anyone.
            string token = Token(anonimo.Pagina("/Clientes/Criar"));
            // Snapshot of the whole table: row count, highest id and every id-branch link in a
            // fixed order; any insert, update of links or delete changes the string.
            const string gravado = "select count(*) || '|' || coalesce(max(id_parametros_relatorio), 0) || '|' || (select string_agg(id_parametros_relatorio || '-' || id_filial, ',' " +
                "order by id_parametros_relatorio, id_filial) from parametros_relatorio_filial) from parametros_relatorio";
            string antes = Site.Sql(gravado);
            // Criar is posted with Id 0 and Editar with the current highest id (0 when the table
            // is empty, through coalesce).
            foreach (var (caminho, id) in new[] { ("/ParametrosRelatorio/Criar", "0"), ("/ParametrosRelatorio/Editar", Site.Sql("select coalesce(max(id_parametros_relatorio), 0) from parametros_relatorio")) })
            {
                var resposta = anonimo.PostForm(caminho, ("__RequestVerificationToken", token), ("Id", id), ("FilialIds", "1"), ("PontoVendaIds", "1"));
                // Both posts must redirect to the login page, which StartsWith allows to carry a
                // return address.
                Assert.StartsWith("/Usuario/Login", resposta.Headers.Location.OriginalString);
            }
            // Comparing the snapshots proves neither post wrote anything.
            Assert.Equal(antes, Site.Sql(gravado));
        }

        [Fact]
        public void ParametrosRelatorio_Criar_Listar_Editar_LeIdsEscolhidos()
        {
            // Branch 82 in company 1 gives the create page a second branch to offer.
            Site.Sql("insert into filial (id_filial, nome_fantasia, id_empresa) values (82, 'Filial Norte', 1) on conflict do nothing");
            var nav = new Navegador().Entrar();

            var criar = nav.Pagina("/ParametrosRelatorio/Criar");
            Assert.Contains("name=\"FilialIds\" value=\"82\"", criar);
            Assert.Contains("name=\"PontoVendaIds\" value=\"2\"", criar);
            // Repeating a key posts several values for one list field: branch 1 and point-of-sale
            // groups 1 and 2.
            var criado = nav.PostForm("/ParametrosRelatorio/Criar", ("__RequestVerificationToken", Token(criar)),
                ("FilialIds", "1"), ("PontoVendaIds", "1"), ("PontoVendaIds", "2"));
            Assert.Equal("/ParametrosRelatorio/Index", criado.Headers.Location.OriginalString);
            // The new id is taken as the table's maximum; tests in the "Site" collection do not
            // run in parallel with one another under xUnit, so no other test inserts in between.
            string id = Site.Sql("select max(id_parametros_relatorio) from parametros_relatorio");

            Assert.Contains("/ParametrosRelatorio/Editar/" + id, Lista(nav, "/ParametrosRelatorio/Index"));

            var editar = nav.Pagina("/ParametrosRelatorio/Editar/" + id);
            // The edit page marks the stored choices as checked.
            Assert.Contains("name=\"FilialIds\" value=\"1\" checked", editar);
            // The edit replaces branches with 82 and 1 (posted out of order) and groups with 2
            // alone.
            nav.PostForm("/ParametrosRelatorio/Editar", ("__RequestVerificationToken", Token(editar)), ("Id", id),
                ("FilialIds", "82"), ("FilialIds", "1"), ("PontoVendaIds", "2"));
            // The query orders by id, so the result is "1,82" whatever the posted order.
            Assert.Equal("1,82", Site.Sql("select string_agg(id_filial::text, ',' order by id_filial) from parametros_relatorio_filial where id_parametros_relatorio = " + id));
            // Group 1 is gone, so the edit replaces the stored groups instead of adding to them.
            Assert.Equal("2", Site.Sql("select string_agg(id_ponto_venda_grupo::text, ',') from parametros_relatorio_ponto_venda where id_parametros_relatorio = " + id));
            Assert.Contains("name=\"FilialIds\" value=\"82\" checked", nav.Pagina("/ParametrosRelatorio/Editar/" + id));
        }
    }
}
