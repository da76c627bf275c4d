/*
 * Integration tests of the tab query and transfer screens of the Comanda controller, driven as
 * JSON. Each test loads a page, takes its model with Navegador.ModeloDaPagina, edits fields of
 * that JObject and posts it back through Chamar under the parameter name the action expects, then
 * checks the returned model and the database. NovaComanda writes fresh tabs straight into the
 * database under random codes, so they can be told apart from the fixed tabs 600 to 604 of
 * 2026-01-10. Print checks read the jobs issued since a start time through Impressoes from
 * Impressoras.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static DraraTro.Tests.Impressoras;

namespace DraraTro.Tests
{
    /// <summary>
    /// The tab query (Comanda/ComandaConsulta) and the moves of items between tabs and of tabs between tables
    /// (Comanda/ComandaTransferenciaItens), as the cashier of branch 600 runs them: that branch signs the user in as the
    /// seller on opening and charges 10 % service; its tabs of 2026-01-10 are in the data, one or more in each situation.
    /// </summary>
    [Collection("Site")]
    public class ComandaConsultaTransferenciaTests
    {
        private static readonly Random Sorteio = new Random();

        /// <summary>
        /// Next's upper bound is exclusive, so the codes run from prefix + 10000 to prefix + 99998.
        /// </summary>
        private static string Codigo(string prefixo) => prefixo + Sorteio.Next(10000, 99999);

        private static string Sql(string sql) => Site.Sql(sql);

        /// <summary>
        /// Signs in as the cashier of branch 600.
        /// </summary>
        private static Navegador Caixa() => new Navegador().Entrar("caixa", "caixa");

        /// <summary>
        /// Wraps the model under the action's parameter name; a reply that is not a JSON object
        /// fails the cast.
        /// </summary>
        private static JObject Chamar(Navegador nav, string acao, string parametro, JObject modelo) =>
            (JObject)nav.Post("/Comanda/" + acao, new JObject { [parametro] = modelo });

        private static JObject Consulta(Navegador nav, string acao, JObject modelo) => Chamar(nav, acao, "pComandaConsultaModel", modelo);

        private static JObject Transferencia(Navegador nav, string acao, JObject modelo) => Chamar(nav, acao, "transferenciaModel", modelo);

        /// <summary>
        /// Keeps the list's order, so the assertions on codes also check the order.
        /// </summary>
        private static string[] Codigos(JObject modelo) => modelo["listaComandas"].Select(c => (string)c["codigoLocalizador"]).ToArray();

        /// <summary>
        /// A tab of branch 600 opened now with one unit of each product (not yet sent to the sectors); on that table,
        /// which it occupies, when one is given.
        /// </summary>
        private static int NovaComanda(string codigo, int? mesa, params int[] produtos)
        {
            // Without a table the SQL literal null is used, so id_mesa is null and the update in m
            // matches no row, since "id_mesa = null" is never true.
            string idMesa = mesa?.ToString() ?? "null";
            // One statement: c inserts the tab (situation 1, branch 600, user 600), i adds one
            // unit of each product at its preco_venda with imprimir false, m occupies the table,
            // and the new tab's id is returned. The leading 0 keeps the list valid SQL: products
            // 100 and 103 give "in (0, 100, 103)", none gives "in (0)", which the test at 334
            // relies on to make a tab with no items.
            return int.Parse(Sql(
                "with c as (insert into pre_venda (data_hora_cadastro, situacao, nsu, codigo_localizador, cpf_cnpj_entidade_cliente, " +
                "situacao_replicacao_multiloja, entregue, id_filial, id_usuario_cadastro, id_mesa) values (now(), 1, 0, '" + codigo +
                "', '', 0, false, 600, 600, " + idMesa + ") returning id_pre_venda), " +
                "i as (insert into item_pre_venda (id_produto, id_variacao, codigo_sinonimo, sigla_unidade_logistica_secundaria, " +
                "quantidade_secundaria, sigla_unidade_logistica, quantidade_primaria, valor_unitario_bruto, valor_unitario_liquido, " +
                "valor_total_liquido, id_usuario_vendedor, id_pre_venda, cancelado, nome_completo_item, imprimir, entregue, situacao, " +
                "numero_serie, sequencia) select p.id_produto, 1, '', 'UN', 0, 'UN', 1, p.preco_venda, p.preco_venda, p.preco_venda, 600, " +
                "c.id_pre_venda, false, p.nome, false, false, 'Aberto', '', 0 from c, produto p where p.id_produto in (0" +
                string.Concat(produtos.Select(p => ", " + p)) + ")), " +
                "m as (update mesa set situacao = 'Ocupada' where id_mesa = " + idMesa + ") select id_pre_venda from c"));
        }

        [Fact]
        public void Consulta_AbreComOVendedorEAsAbertasDeHoje_FiltraPorSituacaoCodigoClienteEMesa()
        {
            string codigo = Codigo("Q");
            NovaComanda(codigo, null, 100);
            var nav = Caixa();
            // The model the page embeds is reused as the request model for every later call.
            var modelo = Navegador.ModeloDaPagina(nav.Pagina("/Comanda/ComandaConsulta"));
            Assert.Equal("Caixa Praia", (string)modelo["vendedor"]["nome"]);
            Assert.Equal(new[] { "(todas as situações)", "Em edição", "Concluída", "Pago", "Cancelada" }, modelo["situacoes"].Select(s => (string)s["descricao"]));
            // Without further filters the page already lists the tab just created today.
            Assert.Contains(codigo, Codigos(modelo));

            // Both dates are set to the fixture day so only the fixed tabs 600 to 604 are
            // searched.
            modelo["dataInicial"] = modelo["dataFinal"] = "2026-01-10";
            modelo["comandaSituacao"] = "2";
            Assert.Equal(new[] { "601" }, Codigos(Consulta(nav, "ConsultarComandas", modelo)));
            // Situation "0" is used wherever no situation should narrow the search, as 255 and 272
            // show.
            modelo["comandaSituacao"] = "0";
            modelo["codigoComanda"] = "602";
            Assert.Equal("Pago", (string)Consulta(nav, "ConsultarComandas", modelo)["listaComandas"].Single()["situacao"]);
            modelo["codigoComanda"] = null;
            // The client comes from the autocomplete action; Single requires the term "Veranista"
            // to match exactly one client.
            modelo["clienteSelecionado"] = nav.Post("/Comanda/ConsultaAC_Clientes", new { parametros = "Veranista" }).Single();
            Assert.Equal(new[] { "600" }, Codigos(Consulta(nav, "ConsultarComandas", modelo)));
            modelo["clienteSelecionado"] = null;
            // With the table filter, tabs 604 and 600 come back in that order.
            modelo["mesa"]["id"] = 600;
            Assert.Equal(new[] { "604", "600" }, Codigos(Consulta(nav, "ConsultarComandas", modelo)));
        }

        [Fact]
        public void Consulta_TotaisPorSituacao_ComTaxaDeServico_SemItensCancelados()
        {
            var nav = Caixa();
            var modelo = Navegador.ModeloDaPagina(nav.Pagina("/Comanda/ComandaConsulta"));
            modelo["dataInicial"] = modelo["dataFinal"] = "2026-01-10";
            modelo["comandaSituacao"] = "0";
            modelo = Consulta(nav, "ConsultarComandas", modelo);
            // All five fixture tabs of that day are counted.
            Assert.Equal(5, modelo["listaComandas"].Count());
            // The overall total is the sum of the four situation totals: 125.95 + 66 + 14.30 +
            // 62.70 = 268.95.
            Assert.Equal(new[] { 268.95m, 125.95m, 66m, 14.30m, 62.70m }, new[] { "totalComandas", "totalComandasEmAberto",
                "totalComandasConcluidas", "totalComandasPagas", "totalComandasCanceladas" }.Select(t => (decimal)modelo[t]));
        }

        [Fact]
        public void Consulta_AutenticarVendedor_PedeCredenciaisEPermissaoDeConsulta()
        {
            var nav = new Navegador().Entrar();
            var modelo = Navegador.ModeloDaPagina(nav.Pagina("/Comanda/ComandaConsulta"));
            // The default user is not a seller for this page, so the seller id is 0 and the query
            // is refused.
            Assert.Equal(0, (int)modelo["vendedor"]["id"]);
            Assert.Equal("O vendedor não pode consultar as comandas", (string)Consulta(nav, "ConsultarComandas", modelo)["listaErros"][0]);

            // A missing password and a user without the query permission are refused with
            // different messages.
            foreach (var (login, senha, erro) in new[] { ("caixa", "", "Informe todas as credenciais"),
                ("auxiliar", "auxiliar", "O vendedor não pode consultar as comandas") })
            {
                modelo["vendedor"] = new JObject { ["login"] = login, ["senha"] = senha };
                var recusado = Consulta(nav, "AutenticarVendedorConsulta", modelo);
                Assert.Equal(erro, (string)recusado["listaErros"][0]);
                // A refused sign-in leaves the seller id at 0.
                Assert.Equal(0, (int)recusado["vendedor"]["id"]);
            }

            modelo["vendedor"] = new JObject { ["login"] = "caixa", ["senha"] = "caixa" };
            modelo = Consulta(nav, "AutenticarVendedorConsulta", modelo);
            Assert.Equal("Caixa Praia", (string)modelo["vendedor"]["nome"]);
            modelo["dataInicial"] = modelo["dataFinal"] = "2026-01-10";
            // With only the dates set, the page's remaining default filters give tabs 604 and 600,
            // in that order.
            Assert.Equal(new[] { "604", "600" }, Codigos(Consulta(nav, "ConsultarComandas", modelo)));
            // The seller counts on the session that signed them in only.
            Assert.Equal("O vendedor não pode consultar as comandas", (string)Consulta(new Navegador().Entrar(), "ConsultarComandas", modelo)["listaErros"][0]);
        }

        [Fact]
        public void Consulta_ConcluiECancelaAComandaEscolhida_RecarregandoALista()
        {
            string codigo = Codigo("C");
            int id = NovaComanda(codigo, null, 100);
            var nav = Caixa();
            var modelo = Navegador.ModeloDaPagina(nav.Pagina("/Comanda/ComandaConsulta"));
            // Situation 0 with the new code narrows the list to this one tab, so Single below can
            // be used.
            modelo["comandaSituacao"] = "0";
            modelo["codigoComanda"] = codigo;

            // comandaAcaoId chooses the tab the action works on.
            modelo["comandaAcaoId"] = id;
            modelo = Consulta(nav, "ConcluirComandaConsulta", modelo);
            Assert.Empty(modelo["listaErros"]);
            // After the action the id is reset to 0 and the list reloaded, so it has to be set
            // again at 320.
            Assert.Equal(0, (int)modelo["comandaAcaoId"]);
            Assert.Equal("Concluída", (string)modelo["listaComandas"].Single()["situacao"]);
            // Concluding stores situation 2 and a completion time.
            Assert.Equal("2|true", Sql("select situacao || '|' || (data_hora_conclusao is not null) from pre_venda where id_pre_venda = " + id));

            modelo["comandaAcaoId"] = id;
            modelo = Consulta(nav, "CancelarComandaConsulta", modelo);
            Assert.Equal("Cancelada", (string)modelo["listaComandas"].Single()["situacao"]);
            // Cancelling stores situation 4 and user 600, the cashier, as the one who cancelled.
            Assert.Equal("4|600", Sql("select situacao || '|' || id_usuario_cancelamento from pre_venda where id_pre_venda = " + id));
        }

        [Fact]
        public void Consulta_ImprimeAConta_ENosSetoresTodosOsItens_ComandaSemItensRecusada()
        {
            string codigo = Codigo("P");
            int id = NovaComanda(codigo, null, 100, 103);
            var nav = Caixa();
            var modelo = Navegador.ModeloDaPagina(nav.Pagina("/Comanda/ComandaConsulta"));

            // A tab made with no products has no items and cannot be printed.
            modelo["comandaAcaoId"] = NovaComanda(Codigo("V"), null);
            Assert.Equal("Comanda não encontrada ou sem itens.", (string)Consulta(nav, "ImprimirComandaConsulta", modelo)["listaErros"].Single());

            modelo["comandaAcaoId"] = id;
            // Starting one second back keeps a job recorded in the same second as the call from
            // being missed.
            var inicio = DateTime.Now.AddSeconds(-1);
            Assert.Empty(Consulta(nav, "ImprimirComandaConsulta", modelo)["listaErros"]);
            var conta = Impressoes(inicio, "Comanda " + codigo, 1).Single().Texto;
            Assert.Contains("Refrigerante Lata", conta);
            // The printed total uses a decimal comma.
            Assert.Contains("Total: 66,50", conta);

            inicio = DateTime.Now.AddSeconds(-1);
            Assert.Empty(Consulta(nav, "ImprimirComandaSetor", modelo)["listaErros"]);
            var tickets = Impressoes(inicio, "Comanda " + codigo, 2);
            // Each item goes to its own sector's queue: the pizza to the kitchen, the soft drink
            // to the bar.
            Assert.Contains("Pizza Calabresa", tickets.Single(t => t.Fila == "comanda_cozinha").Texto);
            Assert.Contains("Refrigerante Lata", tickets.Single(t => t.Fila == "comanda_bar").Texto);
        }

        [Fact]
        public void EnviarAosSetores_ItemSemImpressoraSegueParaImprimir()
        {
            string codigo = Codigo("P");
            int id = NovaComanda(codigo, null, 100, 103);
            // Both items are marked to print and sector 101 loses its printer.
            Sql("update item_pre_venda set imprimir = true where id_pre_venda = " + id + "; update setor set id_impressora = null where id_setor = 101");
            try
            {
                var inicio = DateTime.Now.AddSeconds(-1);
                Assert.Null(Caixa().Post("/Comanda/ImprimirComandaThread", new JObject { ["pComandaModel"] = new JObject { ["comandaId"] = id } }));
                // Only the kitchen ticket is printed; the item of the sector without a printer
                // gives no job.
                Assert.Equal("comanda_cozinha", Impressoes(inicio, "Comanda " + codigo, 1).Single().Fila);
            }
            finally
            {
                // The finally block puts printer 101 back even when an assertion fails, for the
                // other tests that print.
                Sql("update setor set id_impressora = 101 where id_setor = 101");
            }
            // The printed item's flag is cleared, while item 103, whose sector has no printer,
            // keeps it set.
            Assert.Equal("100 false;103 true", Sql("select string_agg(id_produto || ' ' || imprimir, ';' order by id_produto) from item_pre_venda where id_pre_venda = " + id));
        }

        [Fact]
        public void TransferirItens_MarcadosVaoParaComandaNova_OrigemSegueComORestante()
        {
            string origem = Codigo("O"), destino = Codigo("N");
            int idOrigem = NovaComanda(origem, null, 100, 103);
            var nav = Caixa();
            var modelo = Navegador.ModeloDaPagina(nav.Pagina("/Comanda/ComandaTransferenciaItens"));
            // The transfer page fills in the signed-in cashier as the user of the move.
            Assert.Equal("Caixa Praia", (string)modelo["usuarioTransferencia"]["nome"]);

            modelo["codigoLocalizadorOriginal"] = origem;
            modelo = Transferencia(nav, "CarregarComandaOriginal", modelo);
            Assert.Equal(new[] { "Pizza Calabresa Grande", "Refrigerante Lata Diversos" }, modelo["listaItensComanda"].Select(i => (string)i["nomeItem"]).OrderBy(n => n));
            // Only the pizza is marked for the move.
            modelo["listaItensComanda"].First(i => ((string)i["nomeItem"]).StartsWith("Pizza"))["selecionado"] = true;
            modelo["codigoLocalizadorNovo"] = destino;
            // A session of the default user is refused both when loading and when moving.
            Assert.Equal("Este usuário não tem permissão para transferir itens", (string)Transferencia(new Navegador().Entrar(), "CarregarComandaOriginal", modelo)["listaErros"].Single());
            Assert.Equal("Este usuário não tem permissão para transferir itens", (string)Transferencia(new Navegador().Entrar(), "TransferirItens", modelo)["listaErros"].Single());
            // An item of another tab in the list is not moved.
            string itemDeOutra = Sql("select id_item_pre_venda from item_pre_venda where id_pre_venda = " + NovaComanda(Codigo("X"), null, 101));
            ((JArray)modelo["listaItensComanda"]).Add(new JObject { ["idItemComanda"] = int.Parse(itemDeOutra), ["selecionado"] = true });
            // The move goes through despite the foreign item added to the list.
            var resposta = Transferencia(nav, "TransferirItens", modelo);
            Assert.Equal("Itens transferidos com sucesso", (string)resposta["mensagemSucesso"]);
            Assert.Empty(resposta["listaItensComanda"]);

            // The new destination tab is open (1) in branch 600 and holds the pizza at 60.00.
            Assert.Equal("1|600|100|60.00", Sql("select p.situacao || '|' || p.id_filial || '|' || string_agg(i.id_produto || '|' || i.valor_total_liquido, ';') " +
                "from pre_venda p join item_pre_venda i using (id_pre_venda) where not i.cancelado and p.codigo_localizador = '" + destino + "' group by p.situacao, p.id_filial"));
            // The origin stays open; its pizza is marked cancelled rather than deleted, and the
            // soft drink stays.
            Assert.Equal("1|100 true;103 false", Sql("select p.situacao || '|' || string_agg(i.id_produto || ' ' || i.cancelado, ';' order by i.id_produto) " +
                "from pre_venda p join item_pre_venda i using (id_pre_venda) where p.id_pre_venda = " + idOrigem + " group by p.situacao"));
            // PostgreSQL writes a boolean as text as "f", so the other tab's item is not
            // cancelled.
            Assert.Equal("f", Sql("select cancelado from item_pre_venda where id_item_pre_venda = " + itemDeOutra));

            var fim = Transferencia(nav, "FinalizarEdicaoTransferenciaItens", modelo);
            // Finishing clears the origin and the item list but keeps the signed-in user for the
            // next move.
            Assert.Null((string)fim["codigoLocalizadorOriginal"]);
            Assert.Empty(fim["listaItensComanda"]);
            Assert.Equal("Caixa Praia", (string)fim["usuarioTransferencia"]["nome"]);
        }

        [Fact]
        public void TransferirItens_TodosParaComandaExistente_OrigemSemItensFicaPagaENaoCarregaMais()
        {
            string origem = Codigo("O"), destino = Codigo("D");
            // Origin holds products 101 and 103; the existing destination already holds 100.
            int idOrigem = NovaComanda(origem, null, 101, 103);
            int idDestino = NovaComanda(destino, null, 100);
            var nav = Caixa();
            var modelo = Navegador.ModeloDaPagina(nav.Pagina("/Comanda/ComandaTransferenciaItens"));
            modelo["codigoLocalizadorOriginal"] = origem;
            modelo = Transferencia(nav, "CarregarComandaOriginal", modelo);
            foreach (var item in modelo["listaItensComanda"])
                item["selecionado"] = true;
            modelo["codigoLocalizadorNovo"] = destino;
            Assert.Empty(Transferencia(nav, "TransferirItens", modelo)["listaErros"]);

            // With every item moved, the origin is left in situation 3.
            Assert.Equal("3", Sql("select situacao from pre_venda where id_pre_venda = " + idOrigem));
            // The destination keeps its own item and gains both moved ones.
            Assert.Equal("100;101;103", Sql("select string_agg(id_produto::text, ';' order by id_produto) from item_pre_venda " +
                "where not cancelado and id_pre_venda = " + idDestino));
            // A tab in that situation is no longer loaded for transfers.
            Assert.Equal("Comanda não localizada", (string)Transferencia(nav, "CarregarComandaOriginal", modelo)["listaErros"].Single());
        }

        [Fact]
        public void TransferirComandas_MarcadasVaoParaAMesaNova_AsDuasMesasAtualizadas()
        {
            string codigo = Codigo("M");
            // The tab is opened on table 601, which NovaComanda marks as occupied.
            int id = NovaComanda(codigo, 601, 100);
            var nav = Caixa();
            var usuario = Navegador.ModeloDaPagina(nav.Pagina("/Comanda/ComandaTransferenciaItens"))["usuarioTransferencia"];
            var mesas = new JObject { ["usuarioTransferencia"] = usuario, ["codigoMesaOriginal"] = "601", ["codigoMesaNova"] = "604" };
            mesas = Transferencia(nav, "CarregarMesaOriginal", mesas);
            var comanda = mesas["listaComandas"].Single();
            // The table's tab list shows its code and a total of 60 for the one product.
            Assert.Equal(codigo + "|60", comanda["codigoLocalizador"] + "|" + (decimal)comanda["total"]);

            comanda["selecionado"] = true;
            // Another branch has a table 604 too, found first by its code alone.
            Sql("delete from mesa where id_mesa = 9604; insert into mesa (id_mesa, codigo_mesa, descricao, situacao, ativa, id_filial) values (9604, 604, 'Mesa 604', 'Livre', true, 1);" +
                "update mesa set descricao = descricao where id_mesa = 604");
            // The move runs while table 9604 of branch 1 shares code 604 with the target.
            var resposta = Transferencia(nav, "TransferirComandas", mesas);
            // The extra table is removed before any assertion, so a failing check does not leave
            // it behind.
            Sql("delete from mesa where id_mesa = 9604");
            Assert.Equal("Comandas transferidas com sucesso", (string)resposta["mensagemSucesso"]);
            // The tab went to table 604 of its own branch, not to 9604.
            Assert.Equal("604", Sql("select id_mesa from pre_venda where id_pre_venda = " + id));
            // Ordered by id, the origin 601 is now free and the target 604 occupied.
            Assert.Equal("Livre|Ocupada", Sql("select string_agg(situacao, '|' order by id_mesa) from mesa where id_mesa in (601, 604)"));

            var fim = Transferencia(nav, "FinalizarEdicaoTransferenciaComandas", mesas);
            Assert.Null((string)fim["codigoMesaOriginal"]);
            Assert.Empty(fim["listaComandas"]);
            Assert.Equal("Caixa Praia", (string)fim["usuarioTransferencia"]["nome"]);
        }

        [Fact]
        public void TransferirComandas_Recusada_SemPermissao_EntreFiliais_MesaLivre_DestinoInativo()
        {
            var nav = new Navegador().Entrar();
            var modelo = Navegador.ModeloDaPagina(nav.Pagina("/Comanda/ComandaTransferenciaItens"));
            var mesas = new JObject { ["usuarioTransferencia"] = modelo["usuarioTransferencia"], ["codigoMesaOriginal"] = "600", ["codigoMesaNova"] = "601" };
            // The default user has no permission to move tabs between tables.
            Assert.Equal("Este usuário não tem permissão para transferir comandas", (string)Transferencia(nav, "CarregarMesaOriginal", mesas)["listaErros"].Single());

            modelo["usuarioTransferencia"] = new JObject { ["login"] = "auxiliar", ["senha"] = "auxiliar" };
            // Signing in as auxiliar through the transfer sign-in is refused, and the id stays 0.
            var recusado = Chamar(nav, "AutenticarVendedorTransferencia", "pComandaModel", modelo);
            Assert.Equal("Este usuário não tem permissão para transferir itens", (string)recusado["listaErros"].Single());
            Assert.Equal(0, (int)recusado["usuarioTransferencia"]["id"]);

            modelo["usuarioTransferencia"] = new JObject { ["login"] = "caixa", ["senha"] = "caixa" };
            // The cashier's user object from a successful sign-in is reused for the table moves.
            mesas["usuarioTransferencia"] = Chamar(nav, "AutenticarVendedorTransferencia", "pComandaModel", modelo)["usuarioTransferencia"];
            // The user counts on the session that signed them in only, for loading and for moving.
            var outraSessao = new Navegador().Entrar();
            // The same user object is refused when posted from another session.
            Assert.Equal("Este usuário não tem permissão para transferir comandas", (string)Transferencia(outraSessao, "CarregarMesaOriginal", mesas)["listaErros"].Single());
            // A model built by hand, without loading the table first, is refused in that session
            // as well.
            var mesaOcupada = new JObject { ["usuarioTransferencia"] = mesas["usuarioTransferencia"], ["codigoMesaNova"] = "601",
                ["listaComandas"] = new JArray(new JObject { ["id"] = 600, ["selecionado"] = true }) };
            Assert.Equal("Este usuário não tem permissão para transferir comandas", (string)Transferencia(outraSessao, "TransferirComandas", mesaOcupada)["listaErros"].Single());
            // Table 100 belongs to another branch than 600, and table 602 has no tab in use; the
            // messages, trailing space included, must match exactly.
            foreach (var (original, nova, erro) in new[] { ("600", "100", "Informe mesas que sejam da mesma filial! "), ("602", "601", "A mesa não esta em uso.") })
            {
                mesas["codigoMesaOriginal"] = original;
                mesas["codigoMesaNova"] = nova;
                Assert.Equal(erro, (string)Transferencia(nav, "CarregarMesaOriginal", mesas)["listaErros"].Single());
            }

            mesas["codigoMesaOriginal"] = "600";
            mesas["codigoMesaNova"] = "603";
            mesas = Transferencia(nav, "CarregarMesaOriginal", mesas);
            foreach (var comanda in mesas["listaComandas"])
                comanda["selecionado"] = true;
            // Table 603 cannot receive tabs, so the move is refused after the tabs were loaded and
            // marked.
            Assert.Equal("A mesa de destino esta inativa ou não existe", (string)Transferencia(nav, "TransferirComandas", mesas)["listaErros"].Single());
            // The refused move left fixture tabs 600 and 604 on table 600.
            Assert.Equal("600|600", Sql("select string_agg(id_mesa::text, '|') from pre_venda where id_pre_venda in (600, 604)"));
        }
    }
}
