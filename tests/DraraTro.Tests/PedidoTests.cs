/*
 * Exercises delivery orders through the Pedido controller's JSON actions. Each call sends the
 * model the previous call returned, so the order's state travels with the test. Chamar wraps the
 * model under the parameter name the action binds: pPedidoCadastroModel for the entry and
 * pPedidoModel for the list. NovoPedido logs in and starts an order for a customer with a random
 * name, and Adicionar and Pagar add items and payments and assert that no errors came back.
 * Results are checked on the returned model and with SQL over pedido_venda, item_pedido_venda,
 * grade_pedido_venda and pagamento_pedido_venda. Prints are read back with Impressoes, using the
 * random customer name as the marker.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static DraraTro.Tests.Impressoras;

namespace DraraTro.Tests
{
    /// <summary>
    /// Delivery orders: the order list (Pedido/Pedido) and the order entry (Pedido/PedidoCadastro) with their JSON
    /// actions and prints, mostly as the user of branch 700, which prints the receipt with the sector tickets.
    /// </summary>
    [Collection("Site")]
    public class PedidoTests
    {
        /// <summary>
        /// One generator shared by Nome. Random names let a test find its own orders and prints
        /// among those left by other tests and runs.
        /// </summary>
        private static readonly Random Sorteio = new Random();

        /// <summary>
        /// Appends a five-digit number from 10000 to 99998, for example "Lista 48213".
        /// </summary>
        private static string Nome(string prefixo) => prefixo + " " + Sorteio.Next(10000, 99999);

        private static string Sql(string sql) => Site.Sql(sql);

        /// <summary>
        /// The properties of extras become top-level fields and the model goes under the given
        /// name. For example, Chamar(nav, "CarregarItem", m, new { itemSelecionado = x }) posts {
        /// itemSelecionado: x, pPedidoCadastroModel: m }.
        /// </summary>
        private static JObject Chamar(Navegador nav, string acao, JObject modelo, object extras = null, string parametro = "pPedidoCadastroModel")
        {
            var dados = extras == null ? new JObject() : JObject.FromObject(extras);
            dados[parametro] = modelo;
            return (JObject)nav.Post("/Pedido/" + acao, dados);
        }

        /// <summary>
        /// The list actions bind their model as pPedidoModel, not as the entry's parameter.
        /// </summary>
        private static JObject Consultar(Navegador nav, JObject lista) => Chamar(nav, "ConsultarPedidos", lista, null, "pPedidoModel");

        /// <summary>
        /// Opens the order entry as that user (password = login) and starts an order for a new customer of that name.
        /// </summary>
        private static (Navegador, JObject) NovoPedido(string cliente, string usuario = "delivery")
        {
            // The fixture users' passwords equal their logins.
            var nav = new Navegador().Entrar(usuario, usuario);
            var modelo = Navegador.ModeloDaPagina(nav.Pagina("/Pedido/PedidoCadastro"));
            modelo["cliente"] = new JObject { ["nome"] = cliente };
            // The returned model, which carries the new idPedido and customer, replaces the page
            // model for every later call.
            modelo = Chamar(nav, "CriarNovoPedidoModalInfoCliente", modelo);
            Assert.Empty(modelo["listaErros"]);
            return (nav, modelo);
        }

        /// <summary>
        /// Adds an item the way the barcode field does.
        /// </summary>
        private static JObject Adicionar(Navegador nav, JObject modelo, string codigo)
        {
            // The code is flagged as typed in the barcode field. The flag is set back to false on
            // the answer before that model is reused.
            modelo["codigoBarrasDigitado"] = true;
            modelo["codigoBarrasInformado"] = codigo;
            var resposta = Chamar(nav, "AdicionarItemCodigobarras", modelo);
            Assert.Empty(resposta["listaErros"]);
            resposta["codigoBarrasDigitado"] = false;
            return resposta;
        }

        /// <summary>
        /// meio goes to the action as Pagamento: the tests use 1 for cash, 3 for credit card and 4
        /// for debit card. operadora "-1" means no card operator is chosen, and the value is sent
        /// as text.
        /// </summary>
        private static JObject Pagar(Navegador nav, JObject modelo, int meio, string valor, string operadora = "-1", int parcelas = 1)
        {
            modelo["valorPagamento"] = valor;
            modelo["operadoraCartao"] = operadora;
            modelo["numeroParcelas"] = parcelas;
            var resposta = Chamar(nav, "CarregarMeioPagamento", modelo, new { Pagamento = meio });
            Assert.Empty(resposta["listaErros"]);
            return resposta;
        }

        /// <summary>
        /// The four totals as the model formats them, with a decimal comma: total, paid, balance
        /// and change.
        /// </summary>
        private static string[] Totais(JObject m) => new[] { "pedidoTotal", "pedidoTotalPago", "pedidoTotalSaldo", "pedidoTroco" }.Select(c => (string)m[c]).ToArray();

        /// <summary>
        /// Each line as trimmed name|quantity|line total, for example "Refrigerante Lata|1|6,50".
        /// </summary>
        private static string[] Itens(JObject m) => m["listaItensPedido"].Select(i => ((string)i["nomeItem"]).Trim() + "|" + i["quantidade"] + "|" + i["precoTotal"]).ToArray();

        [Fact]
        public void ListaDePedidos_FiltraPorDatasSituacoesECliente_ImprimeTicketsERecarrega_CancelaConformePermissao()
        {
            // User auxiliar may not delete orders, while delivery may, as checked on the same page
            // below.
            Assert.False((bool)Navegador.ModeloDaPagina(new Navegador().Entrar("auxiliar", "auxiliar").Pagina("/Pedido/Pedido"))["podeExcluir"]);

            string cliente = Nome("Lista");
            var (nav, pedido) = NovoPedido(cliente);
            // 789100000100 is Pizza Calabresa at 60,00 and 7891000001038 is Refrigerante Lata at
            // 6,50, so the order totals 66,50.
            pedido = Adicionar(nav, Adicionar(nav, pedido, "789100000100"), "7891000001038");
            int id = (int)pedido["idPedido"];
            var lista = Navegador.ModeloDaPagina(nav.Pagina("/Pedido/Pedido"));
            Assert.True((bool)lista["podeExcluir"]);
            Assert.Equal(new[] { "(todas as situações)", "Em Separação", "Aguardando Entrega", "Entregue" }, lista["situacoesEntrega"].Select(s => (string)s["descricao"]));
            Assert.Contains("6|Cancelado", lista["situacoesPedido"].Select(s => s["valor"] + "|" + s["descricao"]));
            var deHoje = lista["listaPedidos"].Single(p => (int)p["idPedido"] == id);
            Assert.Equal(cliente + "|Em cadastramento|Em Separação|66,50", deHoje["nomeCliente"] + "|" + deHoje["situacaoPedidoStr"] + "|" + deHoje["situacaoEntregaStr"] + "|" + deHoje["valor"]);

            // Filters the seeded period by part of a customer name. Orders 700 and 701 match, and
            // 701 is listed first.
            lista["dataHoraGeracao"] = lista["dataEntrega"] = "10/02/2026";
            lista["dataHoraGeracaoFin"] = lista["dataEntregaFin"] = "11/02/2026";
            lista["nomeCliente"] = "Maria";
            Assert.Equal(new[] { 701, 700 }, Consultar(nav, lista)["listaPedidos"].Select(p => (int)p["idPedido"]));
            // Situation "6" is Cancelado in the options checked above, so only 701 remains, shown
            // with its cancellation reason.
            lista["situacaoPedidoStr"] = "6";
            var cancelado = Consultar(nav, lista)["listaPedidos"].Single();
            Assert.Equal("701|Cliente desistiu", cancelado["idPedido"] + "|" + cancelado["motivoCancelamento"]);
            // With situation 0 and delivery situation 3, only order 700 is listed.
            lista["situacaoPedidoStr"] = "0";
            lista["situacaoEntregaStr"] = "3";
            Assert.Equal(700, (int)Consultar(nav, lista)["listaPedidos"].Single()["idPedido"]);

            lista["dataHoraGeracao"] = lista["dataHoraGeracaoFin"] = lista["dataEntrega"] = lista["dataEntregaFin"] = DateTime.Today.ToString("dd/MM/yyyy");
            lista["situacaoEntregaStr"] = "0";
            lista["nomeCliente"] = null;
            // Filtering today's dates by the new customer's id instead of a name leaves only the
            // order just made.
            lista["idCliente"] = pedido["cliente"]["id"];
            Assert.Equal(id, (int)Consultar(nav, lista)["listaPedidos"].Single()["idPedido"]);

            // Started a second early, because Impressoes reads only PDFs written at or after this
            // moment.
            var inicio = DateTime.Now.AddSeconds(-1);
            var impresso = Chamar(nav, "ImprimirPedido", lista, new { IdPedido = id, imprimirFechamento = false }, "pPedidoModel");
            Assert.Empty(impresso["listaErros"]);
            Assert.True((bool)impresso["listaPedidos"].Single()["situacaoImpressao"]);
            // Two prints are expected, one per sector queue: the pizza on comanda_cozinha and the
            // soft drink on comanda_bar.
            var tickets = Impressoes(inicio, cliente, 2);
            Assert.Contains("Pizza Calabresa", tickets.Single(t => t.Fila == "comanda_cozinha").Texto);
            Assert.Contains("Refrigerante Lata", tickets.Single(t => t.Fila == "comanda_bar").Texto);
            // Order 701 cannot be printed, and the action answers with the message for a missing
            // order or one without items.
            Assert.Equal("Pedido não encontrado ou sem itens.", (string)Chamar(nav, "ImprimirPedido", lista, new { IdPedido = 701, imprimirFechamento = false }, "pPedidoModel")["listaErros"].Single());

            // The cancelled order then lists as Cancelado, while the unknown id 999 gets an error
            // instead.
            Assert.Empty(Chamar(nav, "CancelarPedido", lista, new { IdPedido = id }, "pPedidoModel")["listaErros"]);
            Assert.Equal("Cancelado", (string)Consultar(nav, lista)["listaPedidos"].Single()["situacaoPedidoStr"]);
            Assert.Equal("Não foi possível localizar o pedido", (string)Chamar(nav, "CancelarPedido", lista, new { IdPedido = 999 }, "pPedidoModel")["listaErros"].Single());
        }

        [Fact]
        public void ListaDePedidos_MaisDeDuzentos_MostraOsMaisNovos()
        {
            // 201 copies of order 700 generated on 01/03/2031, a second apart, the newest written last.
            Sql("delete from pedido_venda where id_pedido_venda between 800001 and 800201; insert into pedido_venda select (jsonb_populate_record(null::pedido_venda, " +
                "to_jsonb(p) || jsonb_build_object('id_pedido_venda', 800000 + n, 'data_hora_geracao', timestamp '2031-03-01 10:00' + n * interval '1 second', " +
                "'data_previsao_entrega_final', date '2031-03-01'))).* from pedido_venda p, generate_series(1, 201) n where p.id_pedido_venda = 700 order by n");
            // The copies take ids 800001 to 800201, with generation times one second apart, so
            // 800201 is the newest. They all share the day the four date filters select.
            try
            {
                var nav = new Navegador().Entrar("delivery", "delivery");
                var lista = Navegador.ModeloDaPagina(nav.Pagina("/Pedido/Pedido"));
                lista["dataHoraGeracao"] = lista["dataHoraGeracaoFin"] = lista["dataEntrega"] = lista["dataEntregaFin"] = "01/03/2031";
                var pedidos = Consultar(nav, lista)["listaPedidos"].Select(p => (int)p["idPedido"]).ToList();
                // 201 orders match, but only 200 come back, the newest first.
                Assert.Equal(200, pedidos.Count);
                Assert.Equal(800201, pedidos[0]);
            }
            finally
            {
                // Runs even when an assertion fails, so the copies don't remain in the table for
                // other list tests.
                Sql("delete from pedido_venda where id_pedido_venda between 800001 and 800201");
            }
        }

        [Fact]
        public void Cadastro_BuscasDeClienteCidadeETransportadora_CriaPedidoComEndereco_ClienteNovoPrecisaDeNome_ReabreSoEmCadastramento()
        {
            var nav = new Navegador().Entrar("delivery", "delivery");
            var modelo = Navegador.ModeloDaPagina(nav.Pagina("/Pedido/PedidoCadastro"));
            // The first credit operator entry is a placeholder; the branch's default credit and
            // debit operators are 700 and 702.
            Assert.Equal(new[] { "Escolha uma operadora", "Visa Crédito", "Elo Crédito" }, modelo["listaOperadorasCartaoCredito"].Select(o => (string)o["descricao"]));
            Assert.Equal("700|702", modelo["operadoraPadraoCredito"] + "|" + modelo["operadoraPadraoDebito"]);

            // An empty search answers with one placeholder row whose name is "Não localizado".
            Assert.Equal("Não localizado", (string)nav.Post("/Pedido/ConsultaAC_Clientes", new { parametros = "" })[0]["nome"]);
            var maria = (JObject)nav.Post("/Pedido/ConsultaAC_Clientes", new { parametros = "Maria Entrega" }).Single();
            // Customer 700's phone text joins the landline and the mobile number.
            Assert.Equal("700|(54) 32217001 ou (54) 991170001", maria["id"] + "|" + maria["telefone"]);
            // The phone search finds the customer with no address by mobile number.
            Assert.Equal("Joao Sem Endereco", (string)nav.Post("/Pedido/ConsultaAC_ClientesFone", new { parametros = "991170011" }).Single()["nome"]);
            Assert.Equal(700, (int)nav.Post("/Pedido/ConsultaAC_Cidades", new { parametros = "Farroup" }).Single()["id"]);
            Assert.Equal(702, (int)nav.Post("/Pedido/ConsultaAC_Transportadoras", new { parametros = "Motoboy" }).Single()["id"]);

            modelo["cliente"] = maria;
            // Loading customer 700's delivery address fills the street, number, district,
            // postcode, city and phone fields read below.
            modelo = Chamar(nav, "CarregarDadosClienteEnderecoEntrega", modelo, new { idCliente = 700 });
            Assert.Equal("Rua Garibaldi|710|Exposição|95084000|Caxias do Sul|32217001",
                string.Join("|", new[] { "logradouro", "numero", "bairro", "cep" }.Select(c => (string)modelo[c])) + "|" + modelo["cidade"]["nome"] + "|" + modelo["numeroTelefone"]);
            // The modal action gets a clone, so modelo keeps no idPedido. The order the modal
            // creates already stores the customer and street.
            var modal = Chamar(nav, "CriarNovoPedidoModalInfoCliente", (JObject)modelo.DeepClone());
            Assert.Equal("700|Rua Garibaldi", Sql("select id_entidade_cliente || '|' || logradouro_cliente_orcamento from pedido_venda where id_pedido_venda = " + modal["idPedido"]));
            // The order that AtualizarClientePedido returns is stored with situation 1, origin
            // Delivery, branch 700, the street and city 1.
            modelo = Chamar(nav, "AtualizarClientePedido", modelo);
            int id = (int)modelo["idPedido"];
            Assert.Equal("700|1|Delivery|700|Rua Garibaldi|1", Sql("select id_entidade_cliente || '|' || situacao || '|' || origem_pedido_venda || '|' || id_filial_venda || '|' || " +
                "logradouro_cliente_orcamento || '|' || id_cidade_cliente_orcamento from pedido_venda where id_pedido_venda = " + id));

            // Reopening by id loads the order back. Order 700 is refused, because only orders
            // still in cadastramento may be changed.
            var reaberto = Navegador.ModeloDaPagina(nav.Pagina("/Pedido/PedidoCadastro"));
            reaberto["idPedido"] = id;
            reaberto = Chamar(nav, "CarregarDadosPedido", reaberto);
            Assert.Equal("Maria Entrega|Rua Garibaldi|Caxias do Sul", reaberto["cliente"]["nome"] + "|" + reaberto["logradouro"] + "|" + reaberto["cidade"]["nome"]);
            reaberto["idPedido"] = 700;
            Assert.Equal("Somente deliverys em situação de 'em cadastramento' podem ser alterados.", (string)Chamar(nav, "CarregarDadosPedido", reaberto)["listaErros"].Single());

            var novo = Navegador.ModeloDaPagina(nav.Pagina("/Pedido/PedidoCadastro"));
            // A new customer given only a phone is refused for the missing name.
            novo["cliente"] = new JObject { ["telefone"] = "32219999" };
            Assert.Equal("Informe o nome do cliente!", (string)Chamar(nav, "AtualizarClientePedido", novo)["listaErros"].Single());
            // A customer the database refuses (a name longer than its column) shows the database's error.
            novo["cliente"]["nome"] = new string('N', 90);
            Assert.NotEqual("Informe o nome do cliente!", (string)Chamar(nav, "AtualizarClientePedido", novo)["listaErros"].Single());
            nav.Pagina("/Pedido/Pedido"); // the list starts the orders' shared session afresh after that failure
            string nome = Nome("Novo");
            novo["cliente"]["nome"] = nome;
            // The saved customer is checked in the entidade row, one pessoa_fisica row and a
            // branch link to 700, and the order points to it.
            novo["cidade"] = new JObject { ["id"] = 700 };
            novo["logradouro"] = "Rua Nova";
            novo = Chamar(nav, "AtualizarClientePedido", novo);
            int idCliente = (int)novo["cliente"]["id"];
            Assert.Equal(nome + "|Rua Nova|700|32219999|PessoaFisica|1|700", Sql("select nome || '|' || logradouro || '|' || id_cidade || '|' || fone1_numero || '|' || tipo_entidade || '|' || " +
                $"(select count(*) from pessoa_fisica where id_entidade = {idCliente}) || '|' || (select id_filial from entidade_filial where id_entidade = {idCliente}) from entidade where id_entidade = {idCliente}"));
            Assert.Equal(idCliente.ToString(), Sql("select id_entidade_cliente from pedido_venda where id_pedido_venda = " + novo["idPedido"]));
        }

        [Fact]
        public void Itens_PorCardapioCodigoEtiquetaEDivisao_Quantidade_Remocao_Desconto_Observacoes()
        {
            // Sets the scale-label parameter to 1. With it, the label code 2010400007500 below
            // comes back as Queijo Colonial, 0,75 for 30,00.
            Sql("update parametros_gerais_sistema set tipo_informacao_etiqueta_balanca = 1");
            var (nav, m) = NovoPedido(Nome("Itens"));
            // Walks the menu from the top level to Pizzas and then its only child, leaving a
            // two-entry breadcrumb.
            m = Chamar(nav, "CarregarHierarquiasPai", m);
            var pizzas = m["listaSelecaoItem"].Single(x => (string)x["nomeItem"] == "Pizzas");
            m = Chamar(nav, "CarregarItem", m, new { itemSelecionado = pizzas });
            m = Chamar(nav, "CarregarItem", m, new { itemSelecionado = m["listaSelecaoItem"].Single() });
            Assert.Equal(new[] { "Pizzas", "Pizzas salgadas" }, m["listaItensNavegacao"].Select(x => (string)x["nomeItem"]));
            var produtos = m["listaSelecaoItem"].ToDictionary(x => (string)x["nomeItem"]);
            // Calabresa Gran is flagged as a product with add-ons, and CarregarInsumos for barcode
            // id 100 lists exactly one.
            Assert.True((bool)produtos["Pizza Calabresa Gran"]["produtoInsumo"]);
            m["codigoBarras"] = new JObject { ["id"] = 100 };
            Assert.Equal("Borda Catupiry", (string)Chamar(nav, "CarregarInsumos", m)["listaInsumos"].Single()["nome"]);
            m["codigoBarras"] = null;
            // With quantity 2, selecting Marguerita adds a line of two at 54,00 each, 108,00 in
            // all.
            m["quantidadeAdicao"] = "2";
            m = Chamar(nav, "CarregarItem", m, new { itemSelecionado = produtos["Pizza Marguerita"] });
            // Removing the first breadcrumb entry leaves a single selectable entry.
            m = Chamar(nav, "RemoverItensMenuNavegacao", m, new { itemSelecionado = m["listaItensNavegacao"][0] });
            Assert.Equal("Pizzas salgadas", (string)m["listaSelecaoItem"].Single()["nomeItem"]);

            m = Adicionar(nav, Adicionar(nav, m, "7891000001038"), "2010400007500");
            // Three parts of 0,33 of products 100, 101 and 102 make one divided line priced 57,00.
            var partes = new[] { "100", "101", "102" }.Select(p => new { idProduto = p, idVariacao = "1", quantidade = "0,33" });
            m = Chamar(nav, "AdicionarListaItensDivisao", m, new { listaItensDivisao = partes });
            Assert.Equal(new[] { "6/3 Pizza Marguerita|2|108,00", "Refrigerante Lata|1|6,50", "Queijo Colonial|0,75|30,00",
                "1/3 Pizza Calabresa + 1/3 Pizza Marguerita + 1/3 Pizza Portuguesa|1,00|57,00" }, Itens(m));
            // 108,00 + 6,50 + 30,00 + 57,00 = 201,50.
            Assert.Equal("201,50", (string)m["pedidoTotal"]);

            var refrigerante = m["listaItensPedido"][1];
            string gradeRefrigerante = "select quantidade || '|' || quantidade_tributavel || '|' || valor_total_bruto || '|' || valor_total_liquido || '|' || valor_total_descontos " +
                "from grade_pedido_venda where id_pedido_venda = " + m["idPedido"] + " and sequencia_item = " + refrigerante["sequenciaItem"];
            var operacao = new { IdProduto = 103, sequencia = refrigerante["sequenciaItem"], operacao = 1 };
            // operacao 1 adds a unit: 2 × 6,50 = 13,00 and the total becomes 208,00. The answer is
            // not kept, but the grade row already shows 2 units.
            Assert.Equal("208,00", (string)Chamar(nav, "AtualizarQuantidadeValor", m, operacao)["pedidoTotal"]);
            Assert.Equal("2.000|2.000|13.00|13.00|0.00", Sql(gradeRefrigerante));
            // operacao 2 is sent twice, after which the line and its grade row are back at one
            // unit.
            m = Chamar(nav, "AtualizarQuantidadeValor", m, new { IdProduto = 103, sequencia = refrigerante["sequenciaItem"], operacao = 2 });
            m = Chamar(nav, "AtualizarQuantidadeValor", m, new { IdProduto = 103, sequencia = refrigerante["sequenciaItem"], operacao = 2 });
            Assert.Equal("Refrigerante Lata|1|6,50", Itens(m)[1]);
            Assert.Equal("1.000|1.000|6.50|6.50|0.00", Sql(gradeRefrigerante));
            // Removing product 104, the weighed cheese, by its grouping sequence leaves three
            // lines: 201,50 − 30,00 = 171,50.
            m = Chamar(nav, "RemoverProdutoPedido", m, new { IdProduto = 104, sequenciaAgrupamento = m["listaItensPedido"][2]["sequenciaAgrupamento"] });
            Assert.Equal(3, m["listaItensPedido"].Count());
            Assert.Equal("171,50", (string)m["pedidoTotal"]);

            // Marguerita (101) costs 54,00. A 10 % discount gives 48,60 a unit, so the line of two
            // is 97,20 with 10,80 off.
            m = Chamar(nav, "CarregarItemPedidoDesconto", m, new { idItem = 101, sequenciaItem = m["listaItensPedido"][0]["sequenciaItem"] });
            Assert.Equal(54m, (decimal)m["itemDesconto"]["valorUnitarioBruto"]);
            m["itemDesconto"]["desconto"] = 10;
            m["itemDesconto"]["valorUnitarioLiquido"] = 48.6;
            m = Chamar(nav, "AdicionarDescontoItemPedido", m, new { sequenciaItemPedido = m["listaItensPedido"][0]["sequenciaItem"] });
            Assert.Empty(m["listaErros"]);
            Assert.Equal("48.600|10.000000|97.20|10.80", Sql("select i.valor_unitario_com_desconto || '|' || i.percentual_desconto || '|' || g.valor_total_liquido || '|' || g.valor_total_descontos " +
                "from item_pedido_venda i join grade_pedido_venda g using (id_pedido_venda, sequencia_item) where i.id_produto = 101 and i.sequencia_agrupamento = 1 and id_pedido_venda = " + m["idPedido"]));
            // A new unit price on a line of 3 units: the line's discount is 3 × 1,00.
            m = Chamar(nav, "AtualizarQuantidadeValor", m, operacao);
            // Two more units bring the soft drink line to 3 units before the discount by value.
            m = Chamar(nav, "AtualizarQuantidadeValor", m, operacao);
            m = Chamar(nav, "CarregarItemPedidoDesconto", m, new { idItem = 103, sequenciaItem = refrigerante["sequenciaItem"] });
            m["itemDesconto"]["descontoPercentual"] = false;
            m["itemDesconto"]["descontoValor"] = true;
            m["itemDesconto"]["valorUnitarioLiquido"] = 5.5;
            m = Chamar(nav, "AdicionarDescontoItemPedido", m, new { sequenciaItemPedido = refrigerante["sequenciaItem"] });
            Assert.Equal("3.000|3.000|19.50|16.50|3.00", Sql(gradeRefrigerante));
            // 97,20 + 16,50 + 57,00 = 170,70, and the grade rows' net values add up to the same
            // amount.
            Assert.Equal("170,70", (string)m["pedidoTotal"]);
            Assert.Equal("170.70", Sql("select sum(valor_total_liquido) from grade_pedido_venda where id_pedido_venda = " + m["idPedido"]));

            // The last line is the divided pizza, and its observation options come from product
            // 100's classifications.
            var dividido = m["listaItensPedido"].Last();
            var carregado = Chamar(nav, "CarregarItemPedidoObservacao", m, new { idItem = 100, sequenciaItem = dividido["sequenciaItem"], nomeItem = "Pizza Calabresa" });
            Assert.Equal(new[] { "Bem passada|False", "Sem cebola|False" }, carregado["listaItensClassificacaoPedido"].Select(c => c["descricaoItemClassificacao"] + "|" + c["marcado"]).OrderBy(c => c));
            carregado["itemObservacaoPedido"]["observacaoItem"] = "Sem cebola";
            // The answer's last line carries the observation, and reloading the options shows Sem
            // cebola ticked.
            Assert.Equal("Sem cebola", (string)Chamar(nav, "AdicionarObservacaoItemPedido", carregado, new { sequenciaItem = dividido["sequenciaItem"] })["listaItensPedido"].Last()["observacao"]);
            carregado = Chamar(nav, "CarregarItemPedidoObservacao", m, new { idItem = 100, sequenciaItem = dividido["sequenciaItem"], nomeItem = "Pizza Calabresa" });
            Assert.True((bool)carregado["listaItensClassificacaoPedido"].Single(c => (string)c["descricaoItemClassificacao"] == "Sem cebola")["marcado"]);

            m["observacao"] = "Portao azul";
            Chamar(nav, "AdicionarPedidoObservacao", m);
            // Cleared in the model, so the value loaded back can only come from what was saved.
            m["observacao"] = null;
            Assert.Equal("Portao azul", (string)Chamar(nav, "CarregarPedidoObservacao", m, new { idPedido = m["idPedido"] })["observacao"]);
            // On the screen, the ticked optional add-on is charged with its product only.
            string cliente = Nome("Insumo");
            // In the browser, the add-on is ticked under Marguerita, then Marguerita and
            // Portuguesa are added. Marguerita is stored at 62 (54 + 8 for the add-on) and
            // Portuguesa at 57 without it.
            using (var tela = new Tela("delivery", "/Pedido/PedidoCadastro"))
                tela.Escrever("clienteNome", cliente).Clicar("Buscar por nome").Clicar(cliente).Clicar("Cadastrar cliente novo").Escrever("quantidadeAdicao", "1").Clicar("Cardápio").Clicar("Pizzas")
                    .Clicar("Pizzas salgadas").Clicar("adicionais", "Pizza Marguerita").Marcar("Borda Catupiry").Clicar("Pizza Marguerita").Clicar("Pizza Portuguesa");
            Assert.Equal("101|62.000;102|57.000", Sql("select string_agg(id_produto || '|' || valor_unitario, ';' order by sequencia_item) from item_pedido_venda i " +
                "join pedido_venda p using (id_pedido_venda) where p.nome_cliente_orcamento = '" + cliente + "'"));
        }

        [Fact]
        public void Pagamentos_DebitoEDinheiro_SaldoETrocoAcompanham_RemoverDevolveOSaldo()
        {
            var (nav, m) = NovoPedido(Nome("Pagamento"));
            m = Adicionar(nav, Adicionar(nav, m, "789100000100"), "7891000001038");
            // 20 on debit with operator 702 leaves 46,50. Then 50 in cash against that balance
            // gives 70 paid and 3,50 change.
            m = Pagar(nav, m, 4, "20", "702");
            Assert.Equal(new[] { "66,50", "20,00", "46,50", "0,00" }, Totais(m));
            m = Pagar(nav, m, 1, "50");
            Assert.Equal(new[] { "66,50", "70,00", "0,00", "3,50" }, Totais(m));
            Assert.Equal(new[] { "Cartão de Débito", "Dinheiro" }, m["listaMeiosPagamento"].Select(p => (string)p["nome"]));
            // Both payments are stored as paid at sight. Only the debit carries an operator, and
            // neither has a due date.
            Assert.Equal("4|PagamentoAvista|true|702;1|PagamentoAvista|true|", Sql("select string_agg(meio_pagamento || '|' || indicador_pagamento || '|' || pago || '|' || " +
                "coalesce(id_operadora_cartao::text, '') || coalesce(data_vencimento::text, ''), ';' order by id_pagamento_pedido_venda) from pagamento_pedido_venda where id_pedido_venda = " + m["idPedido"]));

            // Removing the cash payment restores the totals seen after the debit alone.
            m = Chamar(nav, "RemoverPagamento", m, new { IdPagamento = m["listaMeiosPagamento"][1]["idPagamento"] });
            Assert.Equal(new[] { "66,50", "20,00", "46,50", "0,00" }, Totais(m));
            Assert.Equal("Cartão de Débito", (string)m["listaMeiosPagamento"].Single()["nome"]);
        }

        [Fact]
        public void CartaoDeCredito_ParcelasComValorDivididoEVencimentosDaOperadoraOuDe30Dias()
        {
            var (nav, m) = NovoPedido(Nome("Parcelas"));
            m = Adicionar(nav, m, "789100000100");
            // 45 in three instalments with operator 700 gives 15 each, due at 15, 30 and 45 days.
            // 15 in two with operator 701 gives 7,50 each, due at 30 and 60 days. None are marked
            // paid.
            m = Pagar(nav, m, 3, "45", "700", 3);
            m = Pagar(nav, m, 3, "15", "701", 2);
            Assert.Equal(new[] { "60,00", "60,00", "0,00", "0,00" }, Totais(m));
            Assert.Equal("700|15.00|15|PagamentoAprazo|false;700|15.00|30|PagamentoAprazo|false;700|15.00|45|PagamentoAprazo|false;701|7.50|30|PagamentoAprazo|false;701|7.50|60|PagamentoAprazo|false",
                Sql("select string_agg(id_operadora_cartao || '|' || valor_pagamento::numeric(12,2) || '|' || (data_vencimento::date - current_date) || '|' || indicador_pagamento || '|' || pago, " +
                "';' order by id_pagamento_pedido_venda) from pagamento_pedido_venda where meio_pagamento = 3 and id_pedido_venda = " + m["idPedido"]));

            // With no operator chosen, the instalments fall due every 30 days.
            var (semOperadora, s) = NovoPedido(Nome("Parcelas"));
            // 60 in two instalments gives 30 each, due at 30 and 60 days, with no operator id.
            s = Pagar(semOperadora, Adicionar(semOperadora, s, "789100000100"), 3, "60", "-1", 2);
            Assert.Equal("|30.00|30;|30.00|60", Sql("select string_agg(coalesce(id_operadora_cartao::text, '') || '|' || valor_pagamento::numeric(12,2) || '|' || " +
                "(data_vencimento::date - current_date), ';' order by id_pagamento_pedido_venda) from pagamento_pedido_venda where id_pedido_venda = " + s["idPedido"]));
        }

        [Fact]
        public void Itens_LinhaSemAgrupamentoDeItemCancelado_NaoListada()
        {
            var (nav, m) = NovoPedido(Nome("Cancelado"));
            // Pizza Calabresa and the soft drink are added, and their rows are then rewritten
            // below.
            m = Adicionar(nav, Adicionar(nav, m, "789100000100"), "7891000001038");
            // Lines written without grouping, as the back office writes them; the soft drink's item is cancelled.
            Sql("update item_pedido_venda set sequencia_agrupamento = 0, cancelado = (id_produto = 103) where id_pedido_venda = " + m["idPedido"] +
                "; update grade_pedido_venda set sequencia_agrupamento = 0 where id_pedido_venda = " + m["idPedido"]);
            nav.Pagina("/Pedido/Pedido"); // the list starts the orders' shared session afresh, so the order is read again
            var reaberto = Navegador.ModeloDaPagina(nav.Pagina("/Pedido/PedidoCadastro"));
            reaberto["idPedido"] = m["idPedido"];
            // Adding Pizza Marguerita (789100000101) to the reopened order lists only the two
            // pizzas; the cancelled soft drink line is not shown.
            m = Adicionar(nav, reaberto, "789100000101");
            Assert.Equal(new[] { "Pizza Calabresa", "Pizza Marguerita" }, m["listaItensPedido"].Select(i => ((string)i["nomeItem"]).Trim()));
        }

        [Fact]
        public void Entrega_GravaFreteTransportadoraEEnderecoDoClienteSemEndereco_FinalizaSoSemSaldo_UltimasComprasSeRepetem()
        {
            var (nav, m) = NovoPedido(Nome("Entrega"));
            m = Adicionar(nav, m, "789100000100");
            string amanha = DateTime.Today.AddDays(1).ToString("dd/MM/yyyy");
            m["cidade"] = new JObject { ["id"] = 700 };
            m["logradouro"] = "Rua da Entrega";
            m["numero"] = "7";
            m["dataEntrega"] = amanha;
            m["transportadora"] = new JObject { ["id"] = 702 };
            m["valorFrete"] = 5;
            // Freight of 5 with carrier 702 brings the total to 60 + 5 = 65,00. The order stores
            // freight type 2, the delivery date and the address, which is also copied to the
            // customer.
            m = Chamar(nav, "SalvarDadosEntrega", m);
            Assert.Equal("65,00", (string)m["pedidoTotal"]);
            Assert.Equal("702|5.00|2|" + DateTime.Today.AddDays(1).ToString("yyyy-MM-dd") + "|Rua da Entrega|7|700", Sql("select id_entidade_transportadora || '|' || valor_frete || '|' || " +
                "tipo_frete || '|' || data_previsao_entrega_final::date || '|' || logradouro_cliente_orcamento || '|' || numero_endereco_cliente_orcamento || '|' || id_cidade_cliente_orcamento " +
                "from pedido_venda where id_pedido_venda = " + m["idPedido"]));
            Assert.Equal("Rua da Entrega|700", Sql("select logradouro || '|' || id_cidade from entidade where id_entidade = " + m["cliente"]["id"]));

            // Finishing is refused with nothing paid and again after 30. After 35 more the balance
            // is gone and the order moves to situation 2.
            Assert.Equal("O pedido não pode ser finalizado pois ainda existe saldo!", (string)Chamar(nav, "FinalizarPedido", m)["listaErros"].Single());
            m = Pagar(nav, m, 1, "30");
            Assert.Equal("O pedido não pode ser finalizado pois ainda existe saldo!", (string)Chamar(nav, "FinalizarPedido", m)["listaErros"].Single());
            m = Pagar(nav, m, 1, "35");
            Assert.Empty(Chamar(nav, "FinalizarPedido", m)["listaErros"]);
            Assert.Equal("2", Sql("select situacao from pedido_venda where id_pedido_venda = " + m["idPedido"]));

            var repetir = Navegador.ModeloDaPagina(nav.Pagina("/Pedido/PedidoCadastro"));
            // Customer 700 has exactly one last purchase, with two lines.
            repetir = Chamar(nav, "CarregarUltimasCompras", repetir, new { idCliente = 700 });
            var compra = repetir["listaUltimasCompras"].Single();
            Assert.Equal(new[] { "Pizza Calabresa|1,000|789100000100", "Refrigerante Lata|2,000|7891000001038" },
                compra["listaItens"].Select(i => i["nomeItem"] + "|" + i["quantidade"] + "|" + i["codigo"]));
            repetir["ultimaCompra"] = compra;
            repetir["cliente"] = new JObject { ["id"] = 700, ["nome"] = "Maria Entrega" };
            // Selecting it, with the customer set, creates an order for customer 700 holding both
            // items.
            repetir = Chamar(nav, "SelecionarUltimasCompra", repetir);
            Assert.Empty(repetir["listaErros"]);
            Assert.Equal(new[] { "Pizza Calabresa", "Refrigerante Lata" }, repetir["listaItensPedido"].Select(i => ((string)i["nomeItem"]).Trim()));
            Assert.Equal("700|2", Sql("select id_entidade_cliente || '|' || (select count(*) from item_pedido_venda i where i.id_pedido_venda = p.id_pedido_venda) " +
                "from pedido_venda p where id_pedido_venda = " + repetir["idPedido"]));
        }

        [Fact]
        public void Imprimir_TicketsPorSetor_EoFechamentoComItensEPagamentosQuandoAFilialPede_DadosDoReciboEBalanca()
        {
            string clienteMatriz = Nome("Matriz");
            // As admin, printing gives only the two sector tickets, each showing the order's nsu,
            // the sector and the quantities.
            var (admin, pedidoMatriz) = NovoPedido(clienteMatriz, "admin");
            pedidoMatriz = Adicionar(admin, Adicionar(admin, pedidoMatriz, "789100000100"), "7891000001038");
            var inicio = DateTime.Now.AddSeconds(-1);
            // ImprimirPedidoThread answers with no JSON body.
            Assert.Null(admin.Post("/Pedido/ImprimirPedidoThread", new JObject { ["pPedidoCadastroModel"] = pedidoMatriz }));
            var tickets = Impressoes(inicio, clienteMatriz, 2);
            var cozinha = tickets.Single(t => t.Fila == "comanda_cozinha").Texto;
            Assert.Contains("Delivery " + pedidoMatriz["nsu"], cozinha);
            Assert.Contains("Setor: Pizzaria", cozinha);
            Assert.Contains("1 Pizza Calabresa", cozinha);
            Assert.Contains("1 Refrigerante Lata", tickets.Single(t => t.Fila == "comanda_bar").Texto);

            string cliente = Nome("Delivery");
            var (nav, m) = NovoPedido(cliente);
            m = Adicionar(nav, Adicionar(nav, m, "789100000100"), "7891000001038");
            // 40 in two credit instalments with operator 700 gives 20 each, due at 15 and 30 days.
            // 30 in cash makes 70 paid and 3,50 change, all of which appears on the closing print.
            m = Pagar(nav, Pagar(nav, m, 3, "40", "700", 2), 1, "30");
            inicio = DateTime.Now.AddSeconds(-1);
            nav.Post("/Pedido/ImprimirPedidoThread", new JObject { ["pPedidoCadastroModel"] = m });
            // As delivery the same order gives three prints: the two sector tickets and the
            // closing print on the Caixa queue.
            var impressoes = Impressoes(inicio, cliente, 3);
            Assert.Equal(new[] { "Caixa", "comanda_bar", "comanda_cozinha" }, impressoes.Select(i => i.Fila).OrderBy(f => f));
            var fechamento = impressoes.Single(i => i.Fila == "Caixa").Texto;
            Assert.Contains("Restaurante Modelo Delivery", fechamento);
            // The closing print shows the nsu padded with zeros to nine digits.
            Assert.Contains("Delivery " + ((string)m["nsu"]).PadLeft(9, '0'), fechamento);
            Assert.Contains("1 PZ Pizza Calabresa Grande 60,00", fechamento);
            Assert.Contains("1 UN Refrigerante Lata 6,50", fechamento);
            Assert.Contains(DateTime.Today.AddDays(15).ToString("dd/MM/yy") + " 20,00", fechamento);
            Assert.Contains(DateTime.Today.AddDays(30).ToString("dd/MM/yy") + " 20,00", fechamento);
            Assert.Contains("Dinheiro 30,00", fechamento);
            Assert.Contains("Troco: 3,50", fechamento);
            // Printing marks the order as printed (situacao_impressao true).
            Assert.Equal("t", Sql("select situacao_impressao from pedido_venda where id_pedido_venda = " + m["idPedido"]));

            // GetPedidoImpressao returns the receipt data: branch details, nsu, attendant, and a
            // subtotal and total of 66,50 with no discounts.
            var recibo = nav.Post("/Pedido/GetPedidoImpressao", new JObject { ["pPedidoCadastroModel"] = m });
            Assert.Equal(new[] { "Restaurante Modelo Delivery", "11222333000343", "Rua Pinheiro Machado 700 Centro Caxias do Sul RS", "5432220700",
                (string)m["nsu"], "Atendente Delivery", "66,50", "66,50" },
                new[] { "nomefilial", "cnpj", "endereco", "fone", "codigo", "atendente", "valorsubtotal", "valortotal" }.Select(c => (string)recibo[c]));
            Assert.Equal(new[] { "Pizza Calabresa|1,000|0,00|60,00", "Refrigerante Lata|1,000|0,00|6,50" },
                recibo["list"].Select(i => i["descricao"] + "|" + i["qtde"] + "|" + i["desconto"] + "|" + i["valor"]));
            // Scale 31 loads its description.
            Assert.Equal("Balança do balcão", (string)nav.Post("/Pedido/CarregarBalanca", new { id_balanca = 31 })["descricao"]);
        }
    }
}
