/*
 * Drives the tab screen against the running site, either by posting the screen's JSON model to its
 * actions or by clicking through the rendered page, and checks the results both in the returned
 * model and with SQL against the database. Every action receives the whole tab model wrapped as
 * pComandaModel and answers with an updated model, which each test feeds into the next call, so
 * steps depend on running in order. A test first signs a browser session in, then authenticates
 * the seller on the screen, then loads or numbers a tab; only after that do item, discount, table
 * and print actions work. The tests share the site's database and branch 100's fixtures, and each
 * draws a random tab code so its rows do not meet those of other tests. Prints are checked by
 * reading what reached the printer queues since a timestamp taken just before the action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using Xunit;
using static DraraTro.Tests.Impressoras;

namespace DraraTro.Tests
{
    /// <summary>
    /// The tab screen (Comanda/Comanda and its JSON actions) and the prints on the sector printers, as the seller of
    /// branch 100 runs them (that branch numbers its tabs up to 3, charges 10 % service and prints the bill with the
    /// sector tickets).
    /// </summary>
    [Collection("Site")]
    public class ComandaTests
    {
        /// <summary>
        /// One generator shared by every test in the class, used only to draw tab codes.
        /// </summary>
        private static readonly Random Sorteio = new Random();

        /// <summary>
        /// Appends a number from 10000 to 99998 (Next excludes its upper bound) to the prefix, e.g.
        /// "A" gives "A10000" up to "A99998", so each test works on a tab code that is unlikely to
        /// exist yet.
        /// </summary>
        private static string Codigo(string prefixo) => prefixo + Sorteio.Next(10000, 99999);

        /// <summary>
        /// Posts to a Comanda action and returns the server's reply, which the tests treat as the
        /// new model for the next call.
        /// </summary>
        private static JObject Chamar(Navegador nav, string acao, JObject modelo, object extras = null)
        {
            // The anonymous extras, such as itemSelecionado or idItemComanda, become sibling
            // properties of the model in the request body; without extras the body holds only the
            // model.
            var dados = extras == null ? new JObject() : JObject.FromObject(extras);
            // The actions read the tab state from this property name, so the model has to sit
            // under it.
            dados["pComandaModel"] = modelo;
            return (JObject)nav.Post("/Comanda/" + acao, dados);
        }

        private static JObject Autenticar(Navegador nav, JObject modelo, string usuario, string senha, bool cancelar = false)
        {
            // When true, the action also checks the seller's permission to cancel, which is why
            // the auxiliar login is refused only in that case.
            modelo["cancelarComanda"] = cancelar;
            modelo["vendedor"] = new JObject { ["login"] = usuario, ["senha"] = senha };
            return Chamar(nav, "AutenticarVendedor", modelo);
        }

        /// <summary>
        /// Opens the screen, signs the seller in and loads the tab of that code (an empty code numbers a new one).
        /// </summary>
        private static (Navegador, JObject) Abrir(string codigo)
        {
            // The browser session is signed in first; the seller authentication that follows
            // happens inside that session and is tied to it.
            var nav = new Navegador().Entrar("atendente", "atendente");
            // The model embedded in the rendered page is the starting state; authentication fills
            // in the seller before any tab can be loaded.
            var modelo = Autenticar(nav, Navegador.ModeloDaPagina(nav.Pagina("/Comanda/Comanda")), "atendente", "atendente");
            modelo["comandaCodigoBusca"] = codigo;
            return (nav, Chamar(nav, "CarregarDadosComanda", modelo));
        }

        /// <summary>
        /// Adds an item the way the barcode field does.
        /// </summary>
        private static JObject Adicionar(Navegador nav, JObject modelo, string codigoBarras)
        {
            // The flag makes the action take the code from codigoBarrasInformado, as the typed
            // field does, rather than from the codigoBarras object that search results fill.
            modelo["codigoBarrasDigitado"] = true;
            modelo["codigoBarrasInformado"] = codigoBarras;
            var resposta = Chamar(nav, "AdicionarItemCodigobarras", modelo);
            Assert.Empty(resposta["listaErros"]);
            // Cleared on the returned model so that later calls reusing it do not carry the
            // typed-barcode flag.
            resposta["codigoBarrasDigitado"] = false;
            return resposta;
        }

        /// <summary>
        /// Site.Sql returns the result as one string: columns joined by "|", rows by a line break
        /// and nulls as empty text, as the assertions below rely on.
        /// </summary>
        private static string Sql(string sql) => Site.Sql(sql);

        /// <summary>
        /// Picks the first tab line whose name contains the text; First throws if no line matches,
        /// which fails the test.
        /// </summary>
        private static JObject Item(JObject modelo, string nome) =>
            (JObject)modelo["listaComandaItens"].First(i => ((string)i["nomeItem"]).Contains(nome));

        [Fact]
        public void AbrirComanda_VendedorConferido_CarregaOuCriaPorCodigo_MesaTrocadaAtualizaAsDuas()
        {
            // The admin session's branch does not number tabs, so loading with no code must ask
            // for one.
            var admin = new Navegador().Entrar();
            var semNumeracao = Navegador.ModeloDaPagina(admin.Pagina("/Comanda/Comanda"));
            Assert.False((bool)semNumeracao["gerarNumeroComandas"]);
            Assert.Equal("Informe o código da comanda", (string)Chamar(admin, "CarregarDadosComanda", semNumeracao)["listaErros"][0]);

            var nav = new Navegador().Entrar("atendente", "atendente");
            var modelo = Navegador.ModeloDaPagina(nav.Pagina("/Comanda/Comanda"));
            Assert.True((bool)modelo["gerarNumeroComandas"]);
            // A wrong password and a login without cancel rights are both refused before the valid
            // sign-in, and the model stays usable afterwards.
            Assert.Equal("Usuário ou senha do vendedor informado estão incorretos", (string)Autenticar(nav, modelo, "atendente", "errada")["listaErros"][0]);
            Assert.Equal("O usuário informado não pode cancelar comandas", (string)Autenticar(nav, modelo, "auxiliar", "auxiliar", true)["listaErros"][0]);
            modelo = Autenticar(nav, modelo, "atendente", "atendente");
            Assert.Equal("Atendente Centro", (string)modelo["vendedor"]["nome"]);
            Assert.True((bool)modelo["vendedor"]["permissao"]["podeCancelar"]);

            // Only the session that signed the seller in opens tabs as that seller, in the seller's branch.
            var deOutraSessao = (JObject)modelo.DeepClone();
            // A copy of the signed-in model posted from the admin session must fail and must not
            // create a tab row, because the seller sign-in belongs to the atendente session alone.
            deOutraSessao["comandaCodigoBusca"] = Codigo("S");
            Assert.NotEmpty(Chamar(admin, "CarregarDadosComanda", deOutraSessao)["listaErros"]);
            Assert.Equal("0", Sql("select count(*) from pre_venda where codigo_localizador = '" + deOutraSessao["comandaCodigoBusca"] + "'"));

            string codigo = Codigo("A");
            modelo["comandaCodigoBusca"] = codigo;
            modelo = Chamar(nav, "CarregarDadosComanda", modelo);
            int id = (int)modelo["comandaId"];
            // A new code creates the tab in state 1 in branch 100; loading the same code again
            // returns the same id instead of a second row.
            Assert.Equal(codigo + "|1|100", Sql("select codigo_localizador, situacao, id_filial from pre_venda where id_pre_venda = " + id));
            modelo["comandaCodigoBusca"] = codigo;
            Assert.Equal(id, (int)Chamar(nav, "CarregarDadosComanda", modelo)["comandaId"]);

            // Both ids are refused with the same message: one does not belong to the signed-in
            // branch or is inactive, the other does not exist.
            foreach (int invalida in new[] { 101, 999 })
            {
                modelo["mesa"]["id"] = invalida;
                Assert.Equal("Mesa informada é inválida, inativa ou não pertence a filial logada!", (string)Chamar(nav, "SalvarMesaComanda", modelo)["listaErros"][0]);
            }
            // Saving a valid table marks it Ocupada and stores it on the tab.
            modelo["mesa"]["id"] = 102;
            modelo = Chamar(nav, "SalvarMesaComanda", modelo);
            Assert.Equal(102, (int)modelo["mesa"]["codigoMesa"]);
            Assert.Equal("Ocupada", Sql("select situacao from mesa where id_mesa = 102"));
            Assert.Equal("0", Sql("select count(*) from mesa where codigo_mesa = 0"));
            // Moving the tab from 102 to 103 must free 102 and occupy 103, so both tables are
            // updated in one save.
            modelo["mesa"]["id"] = 103;
            Chamar(nav, "SalvarMesaComanda", modelo);
            Assert.Equal("103", Sql("select id_mesa from pre_venda where id_pre_venda = " + id));
            Assert.Equal("Livre|Ocupada", Sql("select string_agg(situacao, '|' order by id_mesa) from mesa where id_mesa in (102, 103)"));
        }

        [Fact]
        public void Numeracao_ProximoNumero_ReusaNumeroLiberadoNoMaximo_RecusaQuandoNenhumLivre()
        {
            // Removes all of branch 100's tabs and their items so numbering starts from an empty
            // range.
            Sql("delete from item_pre_venda where id_pre_venda in (select id_pre_venda from pre_venda where id_filial = 100); " +
                "delete from pre_venda where id_filial = 100;");
            // An empty code asks the server to number a new tab.
            var (nav, modelo) = Abrir("");
            var codigos = new List<string> { (string)modelo["comandaCodigo"] };
            for (int i = 0; i < 3; i++)
            {
                // Reloading the returned model numbers another tab each time: four requests
                // against a limit of 3 give 1, 2, 3 and then the error.
                modelo = Chamar(nav, "CarregarDadosComanda", modelo);
                codigos.Add((string)modelo["comandaCodigo"]);
            }
            Assert.Equal(new[] { "1", "2", "3" }, codigos.Take(3));
            Assert.Equal("Não possui numeração de comandas disponíveis abaixo da faixa definida de 3", (string)modelo["listaErros"][0]);

            // State 4 is the state a cancelled tab ends in, as the cancel test below shows; it
            // frees number 2 for reuse.
            Sql("update pre_venda set situacao = 4 where id_filial = 100 and codigo_localizador = '2'");
            // The previous error list is cleared so the reply is judged on its own result.
            modelo["listaErros"] = new JArray();
            // With 1 and 3 still in use and the limit reached, the freed 2 is handed out again.
            Assert.Equal("2", (string)Chamar(nav, "CarregarDadosComanda", modelo)["comandaCodigo"]);
        }

        [Fact]
        public void Cardapio_NavegaAteOProduto_Adiciona_Volta_Adicionais_TotaisComTaxa()
        {
            var (nav, modelo) = Abrir(Codigo("C"));
            modelo = Chamar(nav, "CarregarHierarquiasPai", modelo);
            var raizes = modelo["listaSelecaoItem"].Select(x => (string)x["nomeItem"]).ToList();
            Assert.Contains("Pizzas", raizes);
            // Add-on groups are hidden from the menu roots and reached only through the product.
            Assert.DoesNotContain("Adicionais", raizes);

            var pizzas = modelo["listaSelecaoItem"].First(x => (string)x["nomeItem"] == "Pizzas");
            modelo = Chamar(nav, "CarregarItem", modelo, new { itemSelecionado = pizzas });
            Assert.Equal("Pizzas salgadas", (string)modelo["listaSelecaoItem"].Single()["nomeItem"]);
            modelo = Chamar(nav, "CarregarItem", modelo, new { itemSelecionado = modelo["listaSelecaoItem"][0] });
            Assert.Equal(new[] { "Pizzas", "Pizzas salgadas" }, modelo["listaItensNavegacao"].Select(x => (string)x["nomeItem"]));
            var produtos = modelo["listaSelecaoItem"].ToDictionary(x => (string)x["nomeItem"]);
            Assert.Equal(new[] { "Pizza Calabresa Gran", "Pizza Marguerita", "Pizza Portuguesa" }, produtos.Keys.OrderBy(n => n));
            // The flag marks a product that accepts add-ons, the case the screen offers the add-on
            // list for.
            Assert.True((bool)produtos["Pizza Calabresa Gran"]["produtoInsumo"]);

            // CarregarInsumos reads the product id from codigoBarras; it is cleared afterwards so
            // the next call carries no product from that lookup.
            modelo["codigoBarras"] = new JObject { ["id"] = 100 };
            var insumo = Chamar(nav, "CarregarInsumos", modelo)["listaInsumos"].Single();
            Assert.Equal("Borda Catupiry", (string)insumo["nome"]);
            modelo["codigoBarras"] = null;

            // The quantity is sent as text and applies to the next product chosen from the menu.
            modelo["quantidadeAdicao"] = "2";
            modelo = Chamar(nav, "CarregarItem", modelo, new { itemSelecionado = produtos["Pizza Marguerita"] });
            var item = modelo["listaComandaItens"].Single();
            Assert.Equal(2m, (decimal)item["quantidade"]);
            Assert.Equal(108m, (decimal)item["total"]);
            // Two Marguerita at 54 give 108; branch 100's 10 % service adds 10.8, so the net is
            // 118.8, and the same service value is stored on the tab row.
            Assert.Equal(new[] { 108m, 10.8m, 118.8m }, new[] { (decimal)modelo["comandaTotal"], (decimal)modelo["comandaTaxaServico"], (decimal)modelo["comandaLiquido"] });
            Assert.Equal("10.80000", Sql("select valor_taxa_servico from pre_venda where id_pre_venda = " + modelo["comandaId"]));

            // Clicking the first breadcrumb removes the levels below it, leaving the Pizzas level
            // and its single subgroup.
            modelo = Chamar(nav, "RemoverItensMenuNavegacao", modelo, new { itemSelecionado = modelo["listaItensNavegacao"][0] });
            Assert.Equal("Pizzas", (string)modelo["listaItensNavegacao"].Single()["nomeItem"]);
            Assert.Equal("Pizzas salgadas", (string)modelo["listaSelecaoItem"].Single()["nomeItem"]);

            // On the screen, the ticked optional add-on is charged with the product.
            string codigo = Codigo("A");
            // Opened on a separate tab code so the screen-driven item does not mix with the
            // model-driven items above.
            using var tela = new Tela("atendente", "/Comanda/Comanda");
            tela.Escrever("login", "atendente").Escrever("senha", "atendente").Clicar("Entrar").Escrever("codigo", codigo).Clicar("Abrir")
                .Clicar("Cardápio").Clicar("Pizzas").Clicar("Pizzas salgadas").Clicar("adicionais", "Pizza Marguerita").Marcar("Borda Catupiry").Clicar("Pizza Marguerita");
            // One Marguerita at 54 with the ticked add-on gives a stored total of 62.00, i.e. the
            // add-on adds 8 to the line and no second line is counted.
            Assert.Equal("1.000|62.00", Sql("select quantidade_primaria::numeric(12,3) || '|' || valor_total_liquido::numeric(12,2) from item_pre_venda i " +
                "join pre_venda p using (id_pre_venda) where p.codigo_localizador = '" + codigo + "'"));
        }

        [Fact]
        public void BuscaPorNomeOuCodigo_AdicionaOEscolhido_LeitorDiretoAdiciona()
        {
            var (nav, modelo) = Abrir(Codigo("B"));
            // An empty search answers with a placeholder entry instead of an empty list.
            Assert.Equal("Não localizado", (string)nav.Post("/Comanda/ConsultaAC_Produtos", new { parametros = "" })[0]["nome"]);
            var achado = nav.Post("/Comanda/ConsultaAC_Produtos", new { parametros = "Refrigerante" }).Single();
            Assert.Equal("7891000001038", (string)achado["codigo"]);
            // A partial code matches a single product, so code search works on prefixes.
            Assert.Equal("Pizza Marguerita", (string)nav.Post("/Comanda/ConsultaAC_Produtos", new { parametros = "789100000101" }).Single()["nome"]);

            // The chosen search result fills codigoBarras with its id and code, the path the
            // action takes when the typed flag is not set.
            modelo["codigoBarras"] = new JObject { ["id"] = achado["id"], ["codigo"] = achado["codigo"] };
            modelo = Chamar(nav, "AdicionarItemCodigobarras", modelo);
            Assert.Equal(1m, (decimal)Item(modelo, "Refrigerante Lata")["quantidade"]);

            // The reader posts a plain form instead of JSON, answers with a redirect and still
            // writes one unit of product 101 to the tab.
            var leitura = nav.PostForm("/Comanda/LeituraBarcode", ("codigo", "789100000101"), ("ComandaId", (string)modelo["comandaId"]),
                ("Vendedor.Id", "100"), ("QuantidadeAdicao", "1"));
            Assert.Equal(HttpStatusCode.Redirect, leitura.StatusCode);
            Assert.Equal("101|1.000", Sql("select id_produto, quantidade_primaria from item_pre_venda where id_produto = 101 and id_pre_venda = " + modelo["comandaId"]));
        }

        [Theory]
        [InlineData(1, "2010400007500")]
        [InlineData(2, "2010400030000")]
        public void EtiquetaDaBalanca_PesoOuPrecoTotal_DaAQuantidadeEmQuilos(int tipoEtiqueta, string etiqueta)
        {
            // Sets the scale label mode for every row of the general parameters before the tab is
            // opened; the two cases read the label as weight or as total price.
            Sql("update parametros_gerais_sistema set tipo_informacao_etiqueta_balanca = " + tipoEtiqueta);
            var (nav, modelo) = Abrir(Codigo("E"));
            Assert.Equal("Queijo Colonial", (string)nav.Post("/Comanda/ConsultaAC_Produtos", new { parametros = etiqueta }).Single()["nome"]);

            var item = Item(Adicionar(nav, modelo, etiqueta), "Queijo Colonial");
            // Either mode resolves to 0.75 kg at 30, i.e. 40 per kg; the quantity comes out in
            // kilos in both cases.
            Assert.Equal(0.75m, (decimal)item["quantidade"]);
            Assert.Equal(30m, (decimal)item["total"]);
        }

        [Fact]
        public void ItemDividido_UltimaParteCompletaAUnidade()
        {
            var (nav, modelo) = Abrir(Codigo("D"));
            // Three products each sent as "0,33" (comma decimal) in one call make a single split
            // item.
            var partes = new[] { "100", "101", "102" }.Select(p => new { idProduto = p, idVariacao = "1", quantidade = "0,33" });
            modelo = Chamar(nav, "AdicionarListaItensDivisao", modelo, new { listaItensDivisao = partes });

            // Grouped by sequence, the three parts share one line; the last part is stored as
            // 0.340 so 0.33 + 0.33 + 0.34 makes exactly 1 unit.
            Assert.Equal("100|0.330;101|0.330;102|0.340", Sql("select string_agg(id_produto || '|' || quantidade_primaria, ';' order by id_produto) " +
                "from item_pre_venda where id_pre_venda = " + modelo["comandaId"] + " group by sequencia"));
            var linha = modelo["listaComandaItens"].Single();
            Assert.Equal(1m, (decimal)linha["quantidade"]);
            Assert.Equal("1/3 Pizza Calabresa + 1/3 Pizza Marguerita + 1/3 Pizza Portuguesa", (string)linha["nomeItem"]);
        }

        [Fact]
        public void EditarItens_Exclui_DescontoPercentualEValor_ObservacoesDoItemEDaComanda()
        {
            var (nav, modelo) = Abrir(Codigo("I"));
            modelo = Adicionar(nav, Adicionar(nav, modelo, "789100000100"), "7891000001038");
            int refrigerante = (int)Item(modelo, "Refrigerante")["idItemComanda"];
            // Removing an item flags it as cancelled in the database instead of deleting it, and
            // the model then lists only the pizza.
            modelo = Chamar(nav, "ExcluirItem", modelo, new { idItemComanda = refrigerante });
            int pizza = (int)modelo["listaComandaItens"].Single()["idItemComanda"];
            Assert.Equal("t", Sql("select cancelado from item_pre_venda where id_item_pre_venda = " + refrigerante));

            modelo = Chamar(nav, "CarregarItemComandaDesconto", modelo, new { idItemComanda = pizza });
            Assert.Equal(60m, (decimal)modelo["itemDesconto"]["valorUnitarioBruto"]);
            // A percentage discount of 10 on a unit of 60 gives 6 off and a line total of 54.
            modelo["itemDesconto"]["desconto"] = 10;
            modelo = Chamar(nav, "AdicionarDescontoItemComanda", modelo);
            Assert.Equal(new[] { 6m, 54m }, new[] { (decimal)Item(modelo, "Pizza")["desconto"], (decimal)Item(modelo, "Pizza")["total"] });
            modelo = Chamar(nav, "CarregarItemComandaDesconto", modelo, new { idItemComanda = pizza });
            // With the percentage flag off, the discount is given as the net unit value: 50 makes
            // the line total 50.
            modelo["itemDesconto"]["descontoPercentual"] = false;
            modelo["itemDesconto"]["valorUnitarioLiquido"] = 50;
            Assert.Equal(50m, (decimal)Item(Chamar(nav, "AdicionarDescontoItemComanda", modelo), "Pizza")["total"]);

            modelo = Chamar(nav, "CarregarItemComandaObservacao", modelo, new { idItemComanda = pizza, nomeItem = "Pizza Calabresa" });
            // The observation options for the item start unticked; after saving "Sem cebola" the
            // matching option comes back ticked.
            Assert.Equal(new[] { "Bem passada|False", "Sem cebola|False" },
                modelo["listaItensClassificacao"].Select(c => c["descricaoItemClassificacao"] + "|" + c["marcado"]).OrderBy(c => c));
            modelo["itemObservacao"]["observacaoItem"] = "Sem cebola";
            modelo = Chamar(nav, "AdicionarObservacaoItem", modelo, new { idItemComanda = pizza });
            Assert.Equal("Sem cebola", (string)Item(modelo, "Pizza")["observacao"]);
            modelo = Chamar(nav, "CarregarItemComandaObservacao", modelo, new { idItemComanda = pizza, nomeItem = "Pizza Calabresa" });
            Assert.True((bool)modelo["listaItensClassificacao"].First(c => (string)c["descricaoItemClassificacao"] == "Sem cebola")["marcado"]);

            modelo["observacao"] = "Aniversario";
            Chamar(nav, "AdicionarObservacaoComanda", modelo);
            // Cleared locally so the reload below proves the observation came from the server.
            modelo["observacao"] = null;
            Assert.Equal("Aniversario", (string)Chamar(nav, "CarregarComandaObservacao", modelo, new { idComanda = modelo["comandaId"] })["observacao"]);
        }

        /// <summary>
        /// Percentages must lie from 1 to 99, and a net value above the gross unit of 60 is
        /// refused; in each case the line keeps its total of 60.
        /// </summary>
        [Theory]
        [InlineData(true, 0, "O percentual de desconto deve estar entre 1 e 99%")]
        [InlineData(true, 100, "O percentual de desconto deve estar entre 1 e 99%")]
        [InlineData(false, 61, "O valor de desconto deve ser menor ou igual ao valor unitário bruto")]
        public void DescontoForaDosLimites_Recusado_ItemNaoMuda(bool percentual, decimal valor, string mensagem)
        {
            var (nav, modelo) = Abrir(Codigo("R"));
            modelo = Adicionar(nav, modelo, "789100000100");
            modelo = Chamar(nav, "CarregarItemComandaDesconto", modelo, new { idItemComanda = modelo["listaComandaItens"][0]["idItemComanda"] });
            modelo["itemDesconto"]["descontoPercentual"] = percentual;
            modelo["itemDesconto"][percentual ? "desconto" : "valorUnitarioLiquido"] = valor;
            modelo = Chamar(nav, "AdicionarDescontoItemComanda", modelo);
            Assert.Equal(mensagem, (string)modelo["listaErros"][0]);
            Assert.Equal(60m, (decimal)modelo["listaComandaItens"][0]["total"]);
        }

        [Fact]
        public void NaTela_ConcluirImprimeOsItensNovosEAConta_MesaSegueOcupada_CancelarSoComOLoginDeQuemPodeCancelar()
        {
            string codigo = Codigo("F");
            using var tela = new Tela("atendente", "/Comanda/Comanda");
            tela.Escrever("login", "atendente").Escrever("senha", "atendente").Clicar("Entrar").Escrever("codigo", codigo).Clicar("Abrir")
                .Escrever("mesa", "100").Clicar("Pôr na mesa");
            tela.Escrever("busca", "789100000100").Clicar("Ler código").Escrever("busca", "7891000001038").Clicar("Ler código");
            string comanda = "select p.situacao || '|' || m.situacao || '|' || coalesce(p.id_usuario_cancelamento::text, '') from pre_venda p " +
                "join mesa m on m.id_mesa = p.id_mesa where codigo_localizador = '" + codigo + "'";

            // One second back so prints time-stamped right at the click are still counted.
            var inicio = DateTime.Now.AddSeconds(-1);
            tela.Clicar("Concluir");
            // Reads the prints titled with the tab since that moment, expecting three.
            var impressoes = Impressoes(inicio, "Comanda " + codigo, 3);
            Assert.Equal(new[] { "comanda_bar", "comanda_caixa", "comanda_cozinha" }, impressoes.Select(i => i.Fila).OrderBy(f => f));
            // Pizza 60 plus a drink of 6.50 is 66.50; with 10 % service, 6.65, the bill shows
            // 73,15.
            Assert.Matches(@"Total:\s+73,15", impressoes.Single(i => i.Fila == "comanda_caixa").Texto);
            // Concluding sets the tab to state 2 and leaves the table Ocupada, with no cancelling
            // user.
            Assert.Equal("2|Ocupada|", Sql(comanda));

            // The auxiliar login is refused with the screen's message, and the tab and table stay
            // unchanged.
            tela.Escrever("codigo", codigo).Clicar("Abrir").Escrever("login", "auxiliar").Escrever("senha", "auxiliar").Clicar("Cancelar");
            Assert.Equal("O usuário informado não pode cancelar comandas", tela.Texto("mensagens"));
            Assert.Equal("2|Ocupada|", Sql(comanda));
            tela.Escrever("login", "atendente").Escrever("senha", "atendente").Clicar("Cancelar");
            // A login with cancel rights puts the tab in state 4, frees the table and records user
            // 100 as the one who cancelled.
            Assert.Equal("4|Livre|100", Sql(comanda));
        }

        [Theory]
        [InlineData(false, "Não é possível finalizar a comanda, pois ela não possui itens")]
        [InlineData(true, "Não é possível finalizar a comanda, pois o total é igual a zero")]
        public void Concluir_SemItensOuSemTotal_Recusado(bool comItemDeValorZero, string mensagem)
        {
            // The tab is opened but, without the flag, never gets an item.
            var (nav, modelo) = Abrir(Codigo("Z"));
            if (comItemDeValorZero)
            {
                modelo = Adicionar(nav, modelo, "789100000100");
                // A net unit value of 0 leaves one item with a zero total, the second case refused
                // on conclusion.
                modelo = Chamar(nav, "CarregarItemComandaDesconto", modelo, new { idItemComanda = modelo["listaComandaItens"][0]["idItemComanda"] });
                modelo["itemDesconto"]["descontoPercentual"] = false;
                modelo["itemDesconto"]["valorUnitarioLiquido"] = 0;
                modelo = Chamar(nav, "AdicionarDescontoItemComanda", modelo);
            }
            Assert.Equal(mensagem, (string)Chamar(nav, "ConcluirComanda", modelo)["listaErros"][0]);
            // In both cases the tab stays in state 1.
            Assert.Equal("1", Sql("select situacao from pre_venda where id_pre_venda = " + modelo["comandaId"]));
        }

        [Fact]
        public void EnviarAosSetores_UmTicketPorSetorSoComItensNovos_ContaJuntoQuandoAFilialPede()
        {
            string codigo = Codigo("P");
            var (nav, modelo) = Abrir(codigo);
            modelo = Adicionar(nav, Adicionar(nav, modelo, "789100000100"), "7891000001038");

            var inicio = DateTime.Now.AddSeconds(-1);
            // The action answers with no content; its effect is only seen in the printer queues.
            Assert.Null(nav.Post("/Comanda/ImprimirComandaThread", new JObject { ["pComandaModel"] = modelo }));
            var impressoes = Impressoes(inicio, "Comanda " + codigo, 3);
            var cozinha = impressoes.Single(i => i.Fila == "comanda_cozinha").Texto;
            // The kitchen ticket names its sector and carries only that sector's item.
            Assert.Contains("Setor: Pizzaria", cozinha);
            Assert.Contains("Pizza Calabresa", cozinha);
            Assert.DoesNotContain("Refrigerante", cozinha);
            Assert.Contains("Refrigerante Lata", impressoes.Single(i => i.Fila == "comanda_bar").Texto);
            var conta = impressoes.Single(i => i.Fila == "comanda_caixa").Texto;
            Assert.Contains("Pizza Calabresa", conta);
            Assert.Contains("Total: 73,15", conta);
            // After printing, no item of the tab is still marked to print, so the next send only
            // covers new items.
            Assert.Equal("0", Sql("select count(*) from item_pre_venda where imprimir and id_pre_venda = " + modelo["comandaId"]));

            // A third item added after the first send must be the only one on the next kitchen
            // ticket.
            modelo = Adicionar(nav, modelo, "789100000101");
            inicio = DateTime.Now.AddSeconds(-1);
            nav.Post("/Comanda/ImprimirComandaThread", new JObject { ["pComandaModel"] = modelo });
            impressoes = Impressoes(inicio, "Comanda " + codigo, 2);
            // The bar gets no ticket this time because it has no new item, while the bill is
            // printed again.
            Assert.Equal(new[] { "comanda_caixa", "comanda_cozinha" }, impressoes.Select(i => i.Fila).OrderBy(f => f));
            cozinha = impressoes.Single(i => i.Fila == "comanda_cozinha").Texto;
            Assert.Contains("Pizza Marguerita", cozinha);
            Assert.DoesNotContain("Calabresa", cozinha);
        }

        [Fact]
        public void ImprimirConta_NaImpressoraDoUsuario_ComItensETotais()
        {
            string codigo = Codigo("K");
            var (nav, modelo) = Abrir(codigo);
            modelo = Adicionar(nav, modelo, "789100000100");
            var inicio = DateTime.Now.AddSeconds(-1);
            // Printing the bill alone goes to a single queue, the caixa one.
            Assert.Empty(Chamar(nav, "ImprimirComanda", modelo)["listaErros"]);
            var conta = Impressoes(inicio, "Comanda " + codigo, 1).Single();
            Assert.Equal("comanda_caixa", conta.Fila);
            Assert.Contains("Restaurante Modelo Centro", conta.Texto);
            Assert.Contains("Pizza Calabresa Grande 60,00", conta.Texto);
            // One pizza at 60 plus 6 of service gives 66,00.
            Assert.Contains("Total: 66,00", conta.Texto);
        }

        [Fact]
        public void DadosDoRecibo_E_Balanca()
        {
            string codigo = Codigo("G");
            var (nav, modelo) = Abrir(codigo);
            modelo["mesa"]["id"] = 103;
            modelo = Adicionar(nav, Chamar(nav, "SalvarMesaComanda", modelo), "789100000100");
            var recibo = (JObject)nav.Post("/Comanda/GetPedidoImpressao", new JObject { ["pComandaModel"] = modelo });
            // The receipt data give the subtotal, service and total as comma-decimal text: 60,00 +
            // 6,00 = 66,00.
            Assert.Equal(new[] { codigo, "103", "Atendente Centro", "60,00", "6,00", "66,00" },
                new[] { "codigo", "mesa", "atendente", "valorsubtotal", "valortaxaservico", "valortotal" }.Select(c => (string)recibo[c]));
            Assert.Equal("Pizza Calabresa", ((string)recibo["list"].Single()["descricao"]).Trim());

            // The scale record is looked up by id and returns its description and address.
            var balanca = (JObject)nav.Post("/Comanda/CarregarBalanca", new { id_balanca = 31 });
            Assert.Equal("Balança do balcão|http://127.0.0.1:8090/balanca", balanca["descricao"] + "|" + balanca["url"]);
        }
    }
}
