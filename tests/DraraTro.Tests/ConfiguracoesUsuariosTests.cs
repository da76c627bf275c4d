/*
 * Checks branch settings, per-user printers by sector, the version check and activation through
 * the site's JSON actions, verifying each write with SQL against the shared database. Settings and
 * activation tests read or change rows other tests also use, so one test puts back the value it
 * changes and the others delete what they need empty first.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DraraTro.Tests
{
    /// <summary>
    /// Branch settings, users' printers per sector, version check and activation.
    /// </summary>
    [Collection("Site")]
    public class ConfiguracoesUsuariosTests
    {
        [Fact]
        public void Configuracoes_MostraAFilialEAsBalancas_SalvarGravaOValorQueATelaMostraDepois()
        {
            var nav = new Navegador().Entrar();
            var modelo = Navegador.ModeloDaPagina(nav.Pagina("/Configuracoes/Configuracoes"));
            Assert.Equal(1, (int)modelo["configuracaoId"]);
            Assert.Equal("True", (string)modelo["habilitarControleMesas"]);
            Assert.Equal(new[] { "(selecione)", "Balança do balcão" }, modelo["listBalancas"].Select(b => (string)b["descricao"]));

            // The current value is kept so the finally block can put it back even if an assertion
            // fails.
            string original = Site.Sql("select numero_maximo_comanda from configuracao_filial where id_filial = 1");
            try
            {
                modelo["numeroMaximoComanda"] = 77;
                var resposta = nav.Post("/Configuracoes/SalvarConfiguracoes", modelo);
                Assert.Equal("Configurações atualizadas com sucesso!", (string)resposta["mensagemSucesso"]);
                Assert.Equal(77, (int)Navegador.ModeloDaPagina(nav.Pagina("/Configuracoes/Configuracoes"))["numeroMaximoComanda"]);
            }
            finally
            {
                // Restores branch 1's limit for the tests that read it.
                Site.Sql("update configuracao_filial set numero_maximo_comanda = " + original + " where id_filial = 1");
            }
        }

        [Fact]
        public void SalvarConfiguracoes_ValorQueNaoConverte_RespondeOErroENadaGrava()
        {
            var nav = new Navegador().Entrar();
            var modelo = Navegador.ModeloDaPagina(nav.Pagina("/Configuracoes/Configuracoes"));
            string antes = Site.Sql("select * from configuracao_filial where id_filial = 1");

            // The table flag is changed too, so an unchanged row proves the whole save was
            // dropped, not only the field that fails to convert.
            modelo["habilitarControleMesas"] = "False";
            modelo["localEntregaAutomaticoDelivery"] = "balcão";
            var resposta = nav.Post("/Configuracoes/SalvarConfiguracoes", modelo);

            Assert.Single(resposta["listaErros"]);
            Assert.Null((string)resposta["mensagemSucesso"]);
            // The full row, read as one string, must match its earlier copy exactly.
            Assert.Equal(antes, Site.Sql("select * from configuracao_filial where id_filial = 1"));
        }

        [Fact]
        public void ListaUsuarios_AdicionaSetorImpressoraEPrincipal_CarregaDoUsuario_Exclui()
        {
            // Starts user 31 with no printer rows so the counts and order below are known.
            Site.Sql("delete from usuario_impressora where id_usuario = 31");
            var nav = new Navegador().Entrar();
            var modelo = Navegador.ModeloDaPagina(nav.Pagina("/Usuario/ListaUsuarios"));
            Assert.Contains("Garçom", modelo["lista"].Select(u => (string)u["nome"]));
            var setores = modelo["listaSetor"].Select(s => (string)s["nome"]).ToList();
            Assert.Contains("Bar", setores);
            Assert.DoesNotContain("Confeitaria", setores);
            Assert.Equal(Site.Sql("select count(*) from impressoras"), modelo["listaImpressora"].Count().ToString());

            // The first save links sector 31 with printer 31, not as main printer.
            modelo["usuarioSelecionado"] = 31;
            modelo["setorSelecionado"] = "31";
            modelo["impressoraSelecionada"] = "31";
            modelo = (JObject)nav.Post("/Usuario/SalvarSetorImpressora", modelo);
            // Saved as main printer, the second row is stored without a sector even though the
            // sector selection is still set.
            modelo["impressoraSelecionada"] = "32";
            modelo["principal"] = true;
            modelo = (JObject)nav.Post("/Usuario/SalvarSetorImpressora", modelo);
            Assert.Empty(modelo["listaErros"]);
            // Rows come back as "sector|printer|main" joined by a line break; the main row's empty
            // sector is the null.
            Assert.Equal("31|31|f\n|32|t", Site.Sql("select id_setor, id_impressora, principal from usuario_impressora where id_usuario = 31 order by 1"));

            var carregado = nav.Post("/Usuario/CarregarImpressorasUsuario", new { usuarioSelecionado = 31 });
            var linhas = carregado["listaUsuarioImpressora"].OrderBy(l => (string)l["impressora"]).ToList();
            Assert.Equal(new[] { "Cozinha", null }, linhas.Select(l => (string)l["setor"]));
            Assert.Equal(new[] { "Impressora da cozinha", "Impressora do caixa" }, linhas.Select(l => (string)l["impressora"]));

            // Sorted by printer name, the first row is the sector one; deleting it leaves only the
            // main printer row.
            carregado["idUsuarioImpressora"] = linhas[0]["idUsuarioImpressora"];
            var excluido = nav.Post("/Usuario/ExcluirSetorImpressora", carregado);
            Assert.Single(excluido["listaUsuarioImpressora"]);
            Assert.Equal("t", Site.Sql("select principal from usuario_impressora where id_usuario = 31"));
        }

        [Fact]
        public void SalvarSetorImpressora_SemSetorOuParJaAplicado_RecusaComSuaMensagem()
        {
            Site.Sql("delete from usuario_impressora where id_usuario = 31");
            var nav = new Navegador().Entrar();

            var semSetor = nav.Post("/Usuario/SalvarSetorImpressora",
                new { usuarioSelecionado = 31, setorSelecionado = "-1", impressoraSelecionada = "31", principal = false });
            // "-1" is the unselected sector and is refused when no main printer is asked for.
            Assert.Equal("Selecione um setor", (string)semSetor["listaErros"].Single());

            var par = new { usuarioSelecionado = 31, setorSelecionado = "32", impressoraSelecionada = "32", principal = false };
            Assert.Empty(nav.Post("/Usuario/SalvarSetorImpressora", par)["listaErros"]);
            // The same sector and printer pair saved twice is refused, so only one row exists.
            var repetido = nav.Post("/Usuario/SalvarSetorImpressora", par);
            Assert.Equal("Esta configuração já esta aplicada ao usuário.", (string)repetido["listaErros"].Single());
            Assert.Equal("1", Site.Sql("select count(*) from usuario_impressora where id_usuario = 31"));
        }

        [Fact]
        public void VerificaVersao_SemAtivacao_RespondeDemo()
        {
            // With no activation rows the check still succeeds and reports demo mode.
            Site.Sql("delete from ativacao");
            var resposta = new Navegador().Entrar().Post("/Usuario/VerificaVersao", new { });
            Assert.Equal(1, (int)resposta["sucesso"]);
            Assert.Equal("demo", (string)resposta["mensagem"]);
        }

        [Fact]
        public void AtivarSistema_SemIdDaMaquina_RespondeAFalhaDoCodigoENadaGrava()
        {
            var nav = new Navegador().Entrar();
            Assert.Contains("AtivarSistema", nav.Pagina("/Home/Home"));

            // Sent with only the tax id, activation fails with the connection message and writes
            // no activation row.
            var resposta = nav.Post("/Usuario/AtivarSistema", new { cnpj = "11222333000181" });
            Assert.Equal(0, (int)resposta["sucesso"]);
            Assert.Equal("Falha ao ativar licença verifique sua conexão com a internet.", (string)resposta["mensagem"]);
            Assert.Equal("0", Site.Sql("select count(*) from ativacao"));
        }
    }
}
