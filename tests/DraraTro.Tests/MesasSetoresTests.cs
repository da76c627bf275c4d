/*
 * Exercises the table and sector screens through their JSON actions, the page models read with
 * Navegador.ModeloDaPagina, direct SQL through Site.Sql and, in one test, a browser Tela.
 * CriarMesa deletes and reinserts a table with a fixed id, so reruns start from the same rows.
 * Each test uses its own id, from 491 to 496. When asked, CriarMesa also puts a tab on the table
 * with three items whose ids are derived from the table code. The tests check both the JSON
 * answers and the rows written, for example that deactivating sets ativa to false, or that a tab
 * in situation 1 or 2 makes the map show the table as occupied.
 */
using System;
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
    /// Tables, the table map, sectors and the sector item board.
    /// </summary>
    [Collection("Site")]
    public class MesasSetoresTests
    {
        /// <summary>
        /// A table of branch 1 with id n and code n - 400, and, when situacao is given, a tab of id n on it made at
        /// cadastro, with a dish of sector 31 (45.00), two juices of sector 32 (16.00) and a cancelled dish.
        /// </summary>
        private static void CriarMesa(int n, short? situacao = null, string cadastro = "now()")
        {
            // Items, tab and table are deleted before the inserts, so the same n can be created
            // again. One map test does this to add a tab to a table first made without one.
            Site.Sql($"delete from item_pre_venda where id_pre_venda = {n}; delete from pre_venda where id_pre_venda = {n}; delete from mesa where id_mesa = {n};" +
                $"insert into mesa (id_mesa, codigo_mesa, descricao, situacao, ativa, id_filial) values ({n}, {n - 400}, 'Mesa {n - 400}', 'Livre', true, 1);");
            if (situacao == null)
                return;
            // Three item ids per table code keep the tables' items apart: for n = 492 the code is
            // 92 and the ids are 776, 777 and 778.
            int item = 500 + (n - 400) * 3;
            // The live value of this tab is 45 + 2 × 8 = 61. The third line is cancelled, and the
            // map test expects 61 before the service fee.
            Site.Sql("insert into pre_venda (id_pre_venda, data_hora_cadastro, situacao, codigo_localizador, cpf_cnpj_entidade_cliente, " +
                $"situacao_replicacao_multiloja, entregue, id_filial, id_usuario_cadastro, id_mesa) values ({n}, {cadastro}, {situacao}, 'C{n}', '', 0, false, 1, 1, {n});" +
                "insert into item_pre_venda (id_item_pre_venda, id_produto, id_variacao, codigo_sinonimo, sigla_unidade_logistica_secundaria, quantidade_secundaria, " +
                "sigla_unidade_logistica, quantidade_primaria, valor_unitario_bruto, valor_unitario_liquido, valor_total_liquido, id_usuario_vendedor, id_pre_venda, " +
                $"cancelado, imprimir, entregue, situacao, numero_serie, sequencia) values ({item}, 41, 1, '', 'UN', 0, 'UN', 1, 45, 45, 45, 1, {n}, false, true, false, 'Aberto', '', 0)," +
                $"({item + 1}, 42, 1, '', 'UN', 0, 'UN', 2, 8, 8, 16, 1, {n}, false, true, false, 'Aberto', '', 0)," +
                $"({item + 2}, 41, 1, '', 'UN', 0, 'UN', 1, 45, 45, 45, 1, {n}, true, true, false, 'Aberto', '', 0);");
        }

        /// <summary>
        /// Dates in the dd/MM/yyyy form the screens send and return; Data(-5) is five days before
        /// today and Data(1) is tomorrow.
        /// </summary>
        private static string Data(int dias) => DateTime.Today.AddDays(dias).ToString("dd/MM/yyyy");

        [Fact]
        public void Mesa_CadastraEditaConsultaDesativa()
        {
            // Clears any table with code 90 left by an earlier run, because a code already used in
            // the branch is refused on save.
            Site.Sql("delete from mesa where codigo_mesa = 90");
            var nav = new Navegador().Entrar();
            // The list page model carries the logged user's branch as the string "1".
            Assert.Equal("1", (string)Navegador.ModeloDaPagina(nav.Pagina("/Mesa/Mesa"))["filialUsuario"]);

            var cadastro = Navegador.ModeloDaPagina(nav.Pagina("/Mesa/MesaCadastro"));
            Assert.Contains("Restaurante Modelo Ltda", cadastro["listaFiliaisUsuarioAutorizado"].Select(f => (string)f["descricao"]));
            cadastro["codigoMesa"] = 90;
            cadastro["descricao"] = "Mesa do jardim";
            cadastro["filialUsuario"] = "1";
            // Situation "3" is the one later read back as Reservada from the mesa row.
            cadastro["situacao"] = "3";
            Assert.Equal("Mesa cadastrada com sucesso!", (string)nav.Post("/Mesa/SalvarMesa", cadastro)["mensagemSucesso"]);
            // The new row's id is read from the database so the form can be reopened in edit mode
            // with idMesa.
            string id = Site.Sql("select id_mesa from mesa where codigo_mesa = 90");

            cadastro = Navegador.ModeloDaPagina(nav.Pagina("/Mesa/MesaCadastro?idMesa=" + id));
            Assert.Equal("Mesa do jardim", (string)cadastro["descricao"]);
            Assert.Equal("1", (string)cadastro["filialUsuario"]);
            cadastro["descricao"] = "Jardim";
            Assert.Equal("Mesa atualizada com sucesso!", (string)nav.Post("/Mesa/SalvarMesa", cadastro)["mensagemSucesso"]);

            var consulta = nav.Post("/Mesa/ConsultarMesas", new { codigo = 90, situacao = "0", ativa = true, filialUsuario = "1" });
            Assert.Equal("Jardim", (string)consulta["listaMesa"].Single()["descricao"]);
            // Listed with no tab on it, the reserved table stays reserved.
            Assert.Equal("Reservada", Site.Sql("select situacao from mesa where codigo_mesa = 90"));

            Assert.Equal("Mesa desativada com sucesso!", (string)nav.Post("/Mesa/DesativarMesa", new { id = int.Parse(id) })["mensagemSucesso"]);
            // Posting the same filter again finds nothing, because the filter asks for active
            // tables only (ativa = true).
            Assert.Empty(nav.Post("/Mesa/ConsultarMesas", consulta)["listaMesa"]);
            // Site.Sql returns booleans in PostgreSQL's text form, t or f.
            Assert.Equal("f", Site.Sql("select ativa from mesa where codigo_mesa = 90"));
        }

        [Fact]
        public void SalvarMesa_CodigoJaUsadoNaFilial_Recusa_NaTelaOSalvarSeguinteSoMostraASuaMensagem()
        {
            // Table 491 already holds code 91 in branch 1, so a second code 91 must be refused,
            // and exactly one row must remain.
            CriarMesa(491);
            var nav = new Navegador().Entrar();
            var resposta = nav.Post("/Mesa/SalvarMesa", new { codigoMesa = 91, descricao = "Outra", situacao = "1", ativa = true, filialUsuario = "1" });
            Assert.Equal("Já existe uma mesa cadastrada com o código informado", (string)resposta["listaErros"].Single());
            Assert.Equal("1", Site.Sql("select count(*) from mesa where codigo_mesa = 91"));

            // On the screen the refused save shows its error. Changing the code to 88 and saving
            // again shows only the success message, so the earlier error is not kept.
            using var tela = new Tela("admin", "/Mesa/MesaCadastro");
            tela.Escrever("codigoMesa", "91").Escrever("descricao", "Outra").Escrever("filialUsuario", "Restaurante Modelo Ltda").Clicar("Salvar");
            Assert.Equal("Já existe uma mesa cadastrada com o código informado", tela.Texto("mensagens"));
            Assert.Equal("Mesa cadastrada com sucesso!", tela.Escrever("codigoMesa", "88").Clicar("Salvar").Texto("mensagens"));
        }

        [Fact]
        public void SemLogin_OuForaDaFilialDoUsuario_MesaSetorEItemNaoMudam()
        {
            // Table 496 gets an open tab. Its dish item has id 788 (500 + 96 × 3), which the calls
            // below try to change.
            CriarMesa(496, situacao: 1);
            var anonimo = new Navegador();
            if (!Site.Conectado)
                anonimo.ConfigurarConexao();
            // Each of the four actions that change data must redirect to the login page when
            // posted without a session.
            foreach (var (caminho, dados) in new (string, object)[] { ("/Mesa/DesativarMesa", new { id = 496 }),
                ("/Mesa/SalvarMesa", new { idMesa = 496, codigoMesa = 96, descricao = "Alterada", situacao = "1", ativa = true, filialUsuario = "1" }),
                ("/Setor/DesativarSetor", new { id_Setor = 31 }), ("/Setor/AtualizarSituacaoComandaItem", new { id_ComandaItem = 788, situacao = 3 }) })
            {
                // The raw Http client is used, so the redirect response itself can be checked
                // instead of being followed.
                var resposta = anonimo.Http.PostAsync(caminho, new StringContent(JsonConvert.SerializeObject(dados), Encoding.UTF8, "application/json")).Result;
                Assert.Equal(HttpStatusCode.Redirect, resposta.StatusCode);
                Assert.StartsWith("/Usuario/Login", resposta.Headers.Location.OriginalString);
            }

            var nav = new Navegador().Entrar();
            // Branch 100 is not among the logged user's branches, so the save is refused and no
            // table of code 97 is created.
            var resposta100 = nav.Post("/Mesa/SalvarMesa", new { codigoMesa = 97, descricao = "Outra filial", situacao = "1", ativa = true, filialUsuario = "100" });
            Assert.Equal("Filial não autorizada para o usuário", (string)resposta100["listaErros"].Single());
            // Situation 9 is rejected as an invalid item situation.
            Assert.Equal("Situação do item inválida", (string)nav.Post("/Setor/AtualizarSituacaoComandaItem", new { id_ComandaItem = 788, situacao = 9 })["listaErros"].Single());
            // One query confirms nothing changed: the table is active with its old description,
            // sector 31 is active, item 788 is still Aberto, and no table with code 97 exists.
            Assert.Equal("true|Mesa 96|true|Aberto|0", Site.Sql("select m.ativa || '|' || m.descricao || '|' || s.ativo || '|' || i.situacao || '|' || " +
                "(select count(*) from mesa where codigo_mesa = 97) from mesa m, setor s, item_pre_venda i where m.id_mesa = 496 and s.id_setor = 31 and i.id_item_pre_venda = 788"));
        }

        [Fact]
        public void MesaMapa_MesaComComandaAberta_Ocupada_VerComandasDaOTotalComTaxa()
        {
            // A tab in situation 1 on table 492 (code 92) makes the map list that table as
            // occupied.
            CriarMesa(492, situacao: 1);
            var nav = new Navegador().Entrar();
            var mapa = Navegador.ModeloDaPagina(nav.Pagina("/Mesa/MesaMapa"));
            Assert.Equal("Ocupada", (string)mapa["listaMesas"].Single(m => (string)m["codigo"] == "92")["situacaoStr"]);

            // The map page model, with its code filter set, is posted back to ConsultarMapa, which
            // then returns only table 92.
            mapa["codigo"] = "92";
            mapa = (JObject)nav.Post("/Mesa/ConsultarMapa", mapa);
            Assert.Equal("492", (string)mapa["listaMesas"].Single()["id"]);

            mapa["mesaSelecionada"] = "492";
            var comanda = nav.Post("/Mesa/VerComandas", mapa)["listaComandas"].Single();
            // The branch's service fee is read from the database, so the expected total follows
            // the seeded value; at 10 % it is 61 × 1.10 = 67.10.
            decimal taxa = decimal.Parse(Site.Sql("select percentual_taxa_servico from configuracao_filial where id_filial = 1"));
            Assert.Equal("C492", (string)comanda["codigoLocalizador"]);
            Assert.Equal(61m * (1 + taxa / 100), (decimal)comanda["total"]);
        }

        [Fact]
        public void ConsultarMapa_MesaOcupadaEnquantoHaComandaEmEdicaoOuConcluida_LivreSemElas()
        {
            CriarMesa(493);
            var nav = new Navegador().Entrar();
            // Queries the map for code 93 and returns its situation text.
            string Situacao() => (string)nav.Post("/Mesa/ConsultarMapa", new { codigo = "93", situacao = "0", filialUsuario = "1" })["listaMesas"].Single()["situacaoStr"];

            Assert.Equal("Livre", Situacao());
            // Recreates table 493 with a tab in situation 2. The map then shows it occupied and
            // also writes Ocupada to the mesa row.
            CriarMesa(493, situacao: 2);
            Assert.Equal("Ocupada", Situacao());
            Assert.Equal("Ocupada", Site.Sql("select situacao from mesa where id_mesa = 493"));
            // With the tab in situation 3 the next query shows the table as free, and VerComandas
            // finds no tab on it.
            Site.Sql("update pre_venda set situacao = 3 where id_pre_venda = 493");
            Assert.Equal("Livre", Situacao());
            Assert.Contains("A mesa não possui comandas", nav.Post("/Mesa/VerComandas", new { mesaSelecionada = "493" })["listaErros"].Select(e => (string)e));
        }

        [Fact]
        public void Setor_CadastraEditaConsultaDesativa()
        {
            // Removes sectors whose name starts with Grelha, left by earlier runs, so the name
            // lookups below find a single row.
            Site.Sql("delete from setor where nome like 'Grelha%'");
            var nav = new Navegador().Entrar();
            Assert.Contains("Cozinha", Navegador.ModeloDaPagina(nav.Pagina("/Setor/Setor"))["listaSetor"].Select(s => (string)s["nome"]));

            var cadastro = Navegador.ModeloDaPagina(nav.Pagina("/Setor/SetorCadastro"));
            // The first printer option has id -2, followed by the registered printers.
            Assert.Equal("-2", (string)cadastro["listaImpressoras"][0]["id"]);
            Assert.Contains("Impressora do caixa", cadastro["listaImpressoras"].Select(i => (string)i["descricao"]));
            cadastro["nome"] = "Grelha";
            // The sector is saved with printer 31 and edited to printer 32; the final query
            // expects id_impressora 32 with the edited name.
            cadastro["impressora"] = "31";
            Assert.Equal("Setor cadastrado com sucesso!", (string)nav.Post("/Setor/SalvarSetor", cadastro)["mensagemSucesso"]);
            string id = Site.Sql("select id_setor from setor where nome = 'Grelha'");

            cadastro = Navegador.ModeloDaPagina(nav.Pagina("/Setor/SetorCadastro?idSetor=" + id));
            Assert.Equal("31", (string)cadastro["impressora"]);
            cadastro["nome"] = "Grelha e forno";
            cadastro["impressora"] = "32";
            Assert.Equal("Setor atualizado com sucesso!", (string)nav.Post("/Setor/SalvarSetor", cadastro)["mensagemSucesso"]);

            var consulta = nav.Post("/Setor/ConsultarSetores", new { nome = "Grelha", ativo = true });
            Assert.Equal(id, (string)consulta["listaSetor"].Single()["id"]);

            // The id comes from SQL as text, and the action takes it as a short.
            Assert.Equal("Setor desativado com sucesso!", (string)nav.Post("/Setor/DesativarSetor", new { id_Setor = short.Parse(id) })["mensagemSucesso"]);
            Assert.Empty(nav.Post("/Setor/ConsultarSetores", consulta)["listaSetor"]);
            Assert.Equal("Grelha e forno|32|f", Site.Sql("select nome, id_impressora, ativo from setor where id_setor = " + id));
        }

        [Fact]
        public void SetorComandaItens_ListaOsItensDoSetor_AtualizaASituacao()
        {
            CriarMesa(494, situacao: 1);
            var nav = new Navegador().Entrar();
            var quadro = Navegador.ModeloDaPagina(nav.Pagina("/Setor/SetorComandaItens"));
            // The sector board's start date defaults to five days ago, so today's tab is inside
            // the range.
            Assert.Equal(Data(-5), (string)quadro["dataConsultaIni"]);
            // With no sector chosen, the board lists all three items of tab 494, including the
            // cancelled one.
            Assert.Equal(3, quadro["listaItensComandas"].Count(i => (int)i["idComanda"] == 494));

            // Sector 31 keeps only the two dish lines, the active one and the cancelled one, and
            // leaves out the juices of sector 32.
            quadro["setor"] = "31";
            var itens = nav.Post("/Setor/ConsultarSetoresItens", quadro)["listaItensComandas"].Where(i => (int)i["idComanda"] == 494).ToList();
            Assert.Equal(new[] { "Filé à parmegiana", "Filé à parmegiana" }, itens.Select(i => (string)i["descricaoItem"]));
            // mesa holds the table code, 94, not its id 494.
            Assert.All(itens, i => Assert.Equal(94, (int)i["mesa"]));

            // Situation 3 is stored on the item as Concluido, with no errors returned.
            var resposta = nav.Post("/Setor/AtualizarSituacaoComandaItem", new { id_ComandaItem = (int)itens[0]["idItemComanda"], situacao = 3 });
            Assert.Empty(resposta["listaErros"]);
            Assert.Equal("Concluido", Site.Sql("select situacao from item_pre_venda where id_item_pre_venda = " + itens[0]["idItemComanda"]));
        }

        [Fact]
        public void ConsultarSetoresItens_SoItensDeComandasDoPeriodo()
        {
            // Tab 495 is dated ten days ago at noon, outside the default five-day window.
            CriarMesa(495, situacao: 1, cadastro: "current_date - 10 + time '12:00'");
            var nav = new Navegador().Entrar();
            // Counts the items of tab 495 returned for a period from the given start offset to the
            // given end date, with the sector set to -2.
            int Itens(int inicio, string fim) => nav.Post("/Setor/ConsultarSetoresItens",
                new { dataConsultaIni = Data(inicio), dataConsultaFim = fim, setor = "-2" })["listaItensComandas"].Count(i => (int)i["idComanda"] == 495);

            // A window from five days ago to tomorrow misses the tab, while one from 11 to 9 days
            // ago finds its three items.
            Assert.Equal(0, Itens(-5, Data(1)));
            Assert.Equal(3, Itens(-11, Data(-9)));
            // An empty end date stands for today.
            Assert.Equal(3, Itens(-11, ""));
        }
    }
}
