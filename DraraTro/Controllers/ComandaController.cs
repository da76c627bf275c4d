/*
 * Serves an order-pad screen built around COM_Pre_Venda records, called comandas here. The first
 * page load builds a ComandaModel, sets its keypad options from three configuration flags, and
 * hands it to the view as a JSON string. Later AJAX posts send a ComandaModel back, and the
 * actions fill it in and return it wrapped as JSON. Loading a comanda finds an open one by locator
 * code within the seller's branch or creates one, and can generate the number from a capped daily
 * range or a global NSU sequence. Product search tries the name, then an exact barcode, then a
 * scale-label barcode.
 */
namespace DraraTro.Controllers
{
    using SyveVio.Dominio.Entidade.Comercial;
    using SyveVio.Dominio.Entidade.Sistema;
    using SyveVio.Dominio.Entidades.Comercial;
    using SyveVio.Dominio.Entidades.Sistema;
    using SyveVio.Framework.Repositorio;
    using SyveVio.Framework.Util;
    using DraraTro.Helpers;
    using DraraTro.Models;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;
    using System.Drawing;

    [Authorize]
    public partial class ComandaController : Controller
    {
        /// <summary>
        /// Comanda joins the first three flags into a three-character key that picks the keypad
        /// mode.
        /// </summary>
        public bool loginInicial;
        public bool habilitarControleMesas;
        public bool gerarNumeroComandas;
        /// <summary>
        /// When positive, this caps the daily comanda numbers that CarregarComanda generates. When
        /// zero or less, generated numbers come from the global NSU sequence instead.
        /// </summary>
        public short numeroMaximoComanda;
        
        /// <summary>
        /// Supplies the stored login and password that resolve the seller in Comanda, and the
        /// branch used to filter the day's comandas in CarregarComanda.
        /// </summary>
        public SyveVio.Dominio.Entidades.Sistema.SIS_Usuario usuarioLogado;
        public SyveVio.Dominio.Entidade.Pessoas.PES_Configuracao_Filial configuracaoFilial;
        [AuthorizeAttribute]
        public ActionResult Comanda()
        {
            #region :: Memória não finalizadas ficavam alocadas fazendo com que o termnal ficasse diferente ao reconectar ::
            repositorio.RepositorioSession.Close();
            #endregion

            #region :: Monta componentes iniciais ::

            // These are defaults: the keypad is shown in mode "1" and the quantity is 1. The
            // switch below overrides them only when loginInicial is set.
            var comandaModel = new ComandaModel();

            comandaModel.ExibirTecladoNumerico = true;
            comandaModel.ModoOperacaoTecladoNumerico = "1";
            comandaModel.QuantidadeAdicao = "1";

            var usuarioAtual = UsuarioHelper.UsuarioLogado;
            // The branch entity is loaded only to copy its logo into the model.
            var filial = repositorio.Retorna<SyveVio.Dominio.Entidades.Pessoas.PES_Filial>(usuarioAtual.Filial_Trabalho.Id_Filial);


            comandaModel.LogoEmpresa = filial.Imagem_Logo;

            CarregarConfiguracoes();

            if (loginInicial)
            {
                // With loginInicial, the seller is resolved from the logged user's own credentials
                // during page load, so the seller's name is in the model before any post.
                comandaModel.Vendedor = ValidarCredenciaisVendedor(usuarioLogado.Login, usuarioLogado.Senha);
                comandaModel.ComandaVendedor = comandaModel.Vendedor.Nome;
            }

            // The key is built in the order login, tables, numbering. For example, login on,
            // tables off and numbering on gives "101", which hides the keypad. All four keys
            // starting with "0" keep the defaults.
            var opcoesViews = (loginInicial ? "1" : "0") + (habilitarControleMesas ? "1" : "0") + (gerarNumeroComandas ? "1" : "0");
            switch (opcoesViews)
            {
                case "000": break;
                case "001": break;
                case "010": break;
                case "011": break;
                case "100": comandaModel.ModoOperacaoTecladoNumerico = "3"; break;
                case "101": comandaModel.ExibirTecladoNumerico = false; break;
                case "110": comandaModel.ModoOperacaoTecladoNumerico = "3"; break;
                case "111": comandaModel.ModoOperacaoTecladoNumerico = "5"; break;
            }


            comandaModel.loginInicial = loginInicial;
            comandaModel.habilitarControleMesas = habilitarControleMesas;
            comandaModel.gerarNumeroComandas = gerarNumeroComandas;
            // The model is serialized to JSON and passed as the view's model. The empty second
            // argument of View is the master name.
            string jsonConfigComanda = JsonHelper.ConverterParaJson(comandaModel);

            return View("Comanda", "", jsonConfigComanda);

            #endregion
        }

        /// <summary>
        /// The order matters: the configuration is loaded, then the comanda is resolved or created,
        /// then its items and the parent hierarchies are listed into the same model. Json() wraps
        /// an already serialized string, so the client receives a JSON-encoded string that it must
        /// parse again.
        /// </summary>
        [HttpPost]
        public JsonResult CarregarDadosComanda(ComandaModel pComandaModel)
        {
            try
            {
                CarregarConfiguracoes();

                CarregarComanda(pComandaModel);
                
                ListarItensComanda(pComandaModel);
                
                ListarHierarquiasPai(pComandaModel);
            }
            catch (Exception e)
            {
                // On any failure the search code is blanked, and the error list is replaced so
                // that it holds only this message.
                pComandaModel.ComandaCodigoBusca = "";
                pComandaModel.ListaErros.Clear();
                pComandaModel.ListaErros.Add(e.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pComandaModel));
        }

        /// <summary>
        /// Lists the supplies of the product in CodigoBarras whose TipoInsumo is non-zero. When
        /// CodigoBarras is null, the model is returned unchanged.
        /// </summary>
        [HttpPost]
        public JsonResult CarregarInsumos(ComandaModel pComandaModel)
        {
            if (pComandaModel.CodigoBarras != null)
            {
                int idProduto = pComandaModel.CodigoBarras.Id;

                var listaInsumos = repositorio.Consulta<SyveVio.Dominio.Entidade.Logistica.LGT_Produto_Insumo>(x => x.Id_Produto == idProduto && x.TipoInsumo != 0).ToList();

                // Every supply entry gets the id of the first variation found for the parent
                // product.
                var variacao = repositorio.Consulta<SyveVio.Dominio.Entidades.Logistica.LGT_Produto_Variacao>(x => x.Produto.Id_Produto == idProduto).FirstOrDefault();

                // Clearing the list stops repeated calls for the same model from adding duplicate
                // entries.
                pComandaModel.ListaInsumos.Clear();

                if (listaInsumos.Count > 0)
                {
                    foreach (var insumo in listaInsumos)
                    {
                        var model = new InsumoModel();
                        model.IdProduto = idProduto.ToString();
                        model.IdVariacao = variacao.Id_Variacao.ToString();
                        // The name and price shown come from the supply's own product, not from
                        // the parent product.
                        var itemConsulta = repositorio.Retorna<SyveVio.Dominio.Entidades.Logistica.LGT_Produto>(insumo.Id_Produto_Insumo);
                        model.Nome = itemConsulta.Nome;
                        model.TipoInsumo = insumo.TipoInsumo;
                        // "n2" formats with two decimals in the current culture. For example,
                        // 1234.5 becomes "R$ 1,234.50" or "R$ 1.234,50", depending on the culture.
                        model.Preco = string.Format("R$ {0}", itemConsulta.Preco_Venda.ToString("n2"));
                        model.Quantidade = 0;
                        //Se for tipo Presente/Obrigatorio, 
                        //marcar o checkbox por padrão.
                        if (insumo.TipoInsumo == 1)
                        {
                            model.Marcado = true;
                        }
                        pComandaModel.ListaInsumos.Add(model);
                    }
                }
            }

            return Json(JsonHelper.ConverterParaJson(pComandaModel));
        }

        /// <summary>
        /// Feeds an autocomplete. An empty input returns one placeholder with Id -1. Otherwise it
        /// searches by name first and falls back to barcode matching only when no name matches.
        /// </summary>
        [HttpPost]
        public JsonResult ConsultaAC_Produtos(string parametros)
        {
            IList<ProdutoAutoCompleteItem> resultado = new List<ProdutoAutoCompleteItem>();

            if (string.IsNullOrEmpty(parametros))
            {
                resultado.Add(new ProdutoAutoCompleteItem { Id = -1, Nome = "Não localizado" });
                return Json(JsonHelper.ConverterParaJson(resultado));
            }
            else
            {
                // Only active products with Integrar_Tablet set, whose hierarchy is also marked
                // Integrar, are matched. At most 20 are taken.
                var produtos = repositorio.Consulta<SyveVio.Dominio.Entidades.Logistica.LGT_Produto>(x => x.Nome.Contains(parametros) && x.Integrar_Tablet == true && x.Hierarquia_Produto.Integrar == true && x.Situacao == (short)SyveVio.Dominio.Entidades.Enumerados.SituacaoProduto.Ativo).Take(20);
                if (produtos.Count() > 0)
                {
                    foreach (var p in produtos)
                    {
                        var prod = new ProdutoAutoCompleteItem();
                        prod.IdProduto = p.Id_Produto.ToString();
                        prod.Id = p.Id_Produto;
                        prod.Nome = p.Nome;
                        // Names longer than 20 characters are cut for display, and the full name
                        // goes into DescricaoItem. For example, a 25-character name gives a
                        // 20-character NomeItem and the full 25 characters as the description. A
                        // 12-character name gives an empty description.
                        prod.NomeItem = (p.Nome.Length > 20) ? p.Nome.Substring(0, 20) : p.Nome;
                        prod.DescricaoItem = (prod.NomeItem.Length == p.Nome.Length) ? "" : p.Nome;
                        // The hierarchy colours are parsed and written back through
                        // ColorTranslator, so the client gets them in the HTML form that
                        // ColorTranslator produces.
                        prod.CorFundo = ColorTranslator.ToHtml(ColorTranslator.FromHtml(p.Hierarquia_Produto.Cor_Padrao_Hierarquia));
                        prod.CorFonte = ColorTranslator.ToHtml(ColorTranslator.FromHtml(p.Hierarquia_Produto.Cor_Padrao_Texto_Hierarquia));

                        var variacao = repositorio.Consulta<SyveVio.Dominio.Entidades.Logistica.LGT_Produto_Variacao>(x => x.Produto.Id_Produto == prod.Id).FirstOrDefault();

                        prod.IdVariacao = variacao.Id_Variacao.ToString();

                        // The loop keeps overwriting Codigo, so it ends with the last synonym's
                        // barcode. When the product has no synonyms, Codigo is never set.
                        foreach (var sinonimo in p.ProdutoSinonimos)
                        {
                            prod.Codigo = sinonimo.Codigo_Barras;
                        }

                        if (p.Unidade_Medida != null)
                        {
                            prod.PossuiCasasDecimais = (p.Unidade_Medida.Casas_Decimais > 0);
                        }

                        // verifica se tem produto insumo
                        if (repositorio.Consulta<SyveVio.Dominio.Entidade.Logistica.LGT_Produto_Insumo>(x => x.Id_Produto == prod.Id && x.TipoInsumo != 0).ToList().Count > 0)
                        {
                            // This uses the same TipoInsumo != 0 filter as CarregarInsumos, so the
                            // flag matches whether that action will return supplies for the
                            // product.
                            prod.ProdutoInsumo = true;
                        }

                        prod.Preco = string.Format("(R$ {0})", p.Preco_Venda.ToString("n2"));

                        resultado.Add(prod);
                    }
                }
                else
                {
                    // No name matched, so the input is tried as a barcode. A scale label qualifies
                    // when it is exactly 13 characters long, starts with the digits of
                    // Identificador_Produto_Pesavel, and all the label settings are present.
                    string codigoProdutoBalanca = "";
                    var parametroGeral = repositorio.Consulta<SIS_Parametros_Gerais_Sistema>().FirstOrDefault();
                    if (parametroGeral.Identificador_Produto_Pesavel != null)
                        if (parametros.StartsWith(parametroGeral.Identificador_Produto_Pesavel.Value.ToString()) && parametros.Length == 13)
                            if (parametroGeral.Caracteres_Codigo_Produto_Balanca != null)
                                if (parametroGeral.Tipo_Informacao_Etiqueta_Balanca != null)
                                {
                                    int codigoProduto = 0;
                                    // The product code is read from index 1 for
                                    // Caracteres_Codigo_Produto_Balanca characters, whatever the
                                    // length of the identifier. For example, with 4 characters,
                                    // "2001234567890" gives "0012", which becomes 12 and then
                                    // "12". Input that does not parse gives "0".
                                    int.TryParse(parametros.Substring(1, parametroGeral.Caracteres_Codigo_Produto_Balanca.Value), out codigoProduto);
                                    codigoProdutoBalanca = codigoProduto.ToString();
                                }

                    // An exact barcode match uses the same active, tablet and hierarchy filters as
                    // the name search.
                    var produtosSinonimo = repositorio.Consulta<SyveVio.Dominio.Entidades.Logistica.LGT_Produto_Sinonimo>(x => x.Codigo_Barras.Equals(parametros) && x.Produto.Integrar_Tablet == true && x.Produto.Hierarquia_Produto.Integrar == true && x.Produto.Situacao == (short)SyveVio.Dominio.Entidades.Enumerados.SituacaoProduto.Ativo).Take(20);
                    if (produtosSinonimo.Count() == 0)
                    {
                        // Without an exact match, the extracted scale code is looked up as a
                        // barcode with no activity or tablet filters. Codigo keeps the whole
                        // scanned label rather than the extracted code.
                        produtosSinonimo = repositorio.Consulta<SyveVio.Dominio.Entidades.Logistica.LGT_Produto_Sinonimo>(x => x.Codigo_Barras.Equals(codigoProdutoBalanca)).Take(20);
                        if (produtosSinonimo.Count() > 0)
                        {
                            foreach (var p in produtosSinonimo)
                            {
                                ProdutoAutoCompleteItem prod = new ProdutoAutoCompleteItem();
                                prod.Id = p.Produto.Id_Produto;
                                prod.Nome = p.Produto.Nome;
                                prod.Codigo = parametros;

                                if (p.Produto.Unidade_Medida != null)
                                {
                                    prod.PossuiCasasDecimais = (p.Produto.Unidade_Medida.Casas_Decimais > 0);
                                }

                                resultado.Add(prod);
                            }
                        }
                    }
                    else if (produtosSinonimo.Count() > 0)
                    {
                        // Barcode results carry only the id, name, code and decimal flag. They
                        // have no variation, price or colours, unlike the results of a name match.
                        foreach (var p in produtosSinonimo)
                        {
                            ProdutoAutoCompleteItem prod = new ProdutoAutoCompleteItem();
                            prod.Id = p.Produto.Id_Produto;
                            prod.Nome = p.Produto.Nome;
                            prod.Codigo = p.Codigo_Barras;

                            if (p.Produto.Unidade_Medida != null)
                            {
                                prod.PossuiCasasDecimais = (p.Produto.Unidade_Medida.Casas_Decimais > 0);
                            }

                            resultado.Add(prod);
                        }
                    }
                }
            }
            // When nothing matches, an empty list is returned. Only empty input produces the
            // placeholder.
            return Json(JsonHelper.ConverterParaJson(resultado));
        }

        /// <summary>
        /// Adds the product of the first synonym whose barcode matches exactly, using that
        /// synonym's variation, and then redirects to the page with the code in the route. Any
        /// error is only logged, and the redirect then omits the code.
        /// </summary>
        public ActionResult LeituraBarcode(string codigo, ComandaModel pComandaModel)
        {
            try
            {
                var produtoBarCode = repositorio.Consulta<SyveVio.Dominio.Entidades.Logistica.LGT_Produto_Sinonimo>(x => x.Codigo_Barras.Equals(codigo)).FirstOrDefault();

                if (produtoBarCode == null)
                    throw new Exception("Produto não encontrado");

                AdicionarItem(pComandaModel, produtoBarCode.Produto_Variacao.Produto.Id_Produto, produtoBarCode.Produto_Variacao.Id_Variacao, null, null);

                return RedirectToAction("Comanda", new System.Web.Routing.RouteValueDictionary(new { codigo = codigo }));
            }
            catch(Exception ex)
            {
                FileLog.GravarLog(ex.Message);
            }
            return RedirectToAction("Comanda"); 
        }

        #region :: Comanda ::

        /// <summary>
        /// Resolves the comanda for the model. It may first generate a number, then it looks up an
        /// open comanda by code and creates one if none exists. Finally it copies the id, code,
        /// client and table into the model.
        /// </summary>
        private void CarregarComanda(ComandaModel pComandaModel)
        {
            SyveVio.Dominio.Entidades.Comercial.COM_Pre_Venda comanda = null;

            CarregarConfiguracoes();
            pComandaModel.Vendedor = VendedorAutenticado(pComandaModel.Vendedor);

            // Numbers are generated only when the client asks for it and has not typed a code
            // itself.
            if (pComandaModel.gerarNumeroComandas && string.IsNullOrEmpty(pComandaModel.ComandaCodigoBusca)) 
            {
                if (numeroMaximoComanda > 0)
                {
                    var diaDe = DateTime.Today;
                    // The window covers today from midnight to 23:59:59. It includes comandas of
                    // every status in the user's working branch.
                    var diaAte = new DateTime(diaDe.Year, diaDe.Month, diaDe.Day, 23, 59, 59);
                    var listaComandasDia = repositorio.Consulta<SyveVio.Dominio.Entidades.Comercial.COM_Pre_Venda>(x => x.Filial == usuarioLogado.Filial_Trabalho && x.Data_Hora_Cadastro >= diaDe && x.Data_Hora_Cadastro <= diaAte).ToList();
                    var codComandaMenorLivreDia = 0;
                    var codComandaMaiorAtivaDia = 0;
                    if (listaComandasDia.Count > 0)
                    {   
                        
                        foreach (var c in listaComandasDia)
                        {
                            var codigoComanda = 0;
                            // Locators that are not numeric parse to 0 and are skipped when
                            // looking for the highest number.
                            int.TryParse(c.Codigo_Localizador, out codigoComanda);
                            if (codigoComanda > 0 && codigoComanda > codComandaMaiorAtivaDia && codigoComanda <= numeroMaximoComanda)
                            {
                                codComandaMaiorAtivaDia = codigoComanda;
                            }
                            
                            // A paid or cancelled comanda frees its number for reuse, unless
                            // another comanda with the same code is still EmEdicao or Concluida
                            // today. The smallest freed number is kept.
                            if (c.Situacao == (short)SyveVio.Dominio.Entidades.Enumerados.SituacaoPreVenda.PagamentoRealizado || c.Situacao == (short)SyveVio.Dominio.Entidades.Enumerados.SituacaoPreVenda.Cancelada)
                            {
                                var comandaAtivaDia = repositorio.Consulta<SyveVio.Dominio.Entidades.Comercial.COM_Pre_Venda>(x => x.Filial == usuarioLogado.Filial_Trabalho && x.Data_Hora_Cadastro >= diaDe && x.Data_Hora_Cadastro <= diaAte && x.Codigo_Localizador == codigoComanda.ToString() && (x.Situacao == (short)SyveVio.Dominio.Entidades.Enumerados.SituacaoPreVenda.EmEdicao || x.Situacao == (short)SyveVio.Dominio.Entidades.Enumerados.SituacaoPreVenda.Concluida)).FirstOrDefault();
                                if (comandaAtivaDia == null)
                                {
                                   if (codComandaMenorLivreDia == 0 || codComandaMenorLivreDia > codigoComanda)
                                    {
                                        codComandaMenorLivreDia = codigoComanda; //Id da comanda livre para reutilizar
                                    }
                                }
                            }
                        }

                        // The next number follows the highest one in range. For example, with a
                        // cap of 50 and a highest of 37, comanda 38 is created. With a highest of
                        // 50, the next would be 51, so the smallest freed number is reused. If no
                        // number has been freed, an error is raised.
                        codComandaMaiorAtivaDia++;

                        if (codComandaMaiorAtivaDia > numeroMaximoComanda) //se a proxima comanda não ativa for maior que o numero maximo de comandas
                        {
                            if (codComandaMenorLivreDia == 0)
                                throw new Exception("Não possui numeração de comandas disponíveis abaixo da faixa definida de " + numeroMaximoComanda.ToString());

                            comanda = CriarNovaComanda(codComandaMenorLivreDia.ToString(), pComandaModel.Vendedor);

                            pComandaModel.ComandaCodigoBusca = comanda.Codigo_Localizador;

                        }
                        else
                        {
                            comanda = CriarNovaComanda(codComandaMaiorAtivaDia.ToString(), pComandaModel.Vendedor);

                            pComandaModel.ComandaCodigoBusca = comanda.Codigo_Localizador;
                        }
                    }
                    else // se não encontrou nenhuma comanda no dia faz a primeira comanda
                    {
                        // The first comanda of the day is numbered "1".
                        comanda = CriarNovaComanda("1", pComandaModel.Vendedor);

                        pComandaModel.ComandaCodigoBusca = comanda.Codigo_Localizador;
                    }
                    


                }
                else
                {
                    // With no cap, the number is the next global NSU.
                    var proximoNumeroComanda = GerarNsuComanda().ToString();

                    comanda = CriarNovaComanda(proximoNumeroComanda, pComandaModel.Vendedor);

                    pComandaModel.ComandaCodigoBusca = comanda.Codigo_Localizador;
                }
            }

            // When numbering is off and no code was typed, the request fails here.
            if (string.IsNullOrEmpty(pComandaModel.ComandaCodigoBusca))
                throw new Exception("Informe o código da comanda");

            // Only EmEdicao or Concluida comandas in the seller's branch match. A comanda
            // generated just above is saved as EmEdicao, so this query finds it.
            comanda = repositorio.Consulta<SyveVio.Dominio.Entidades.Comercial.COM_Pre_Venda>(x => x.Codigo_Localizador.Equals(pComandaModel.ComandaCodigoBusca) && (x.Situacao == (short)SyveVio.Dominio.Entidades.Enumerados.SituacaoPreVenda.EmEdicao || x.Situacao == (short)SyveVio.Dominio.Entidades.Enumerados.SituacaoPreVenda.Concluida) && x.Filial.Id_Filial == pComandaModel.Vendedor.IdFilial).FirstOrDefault(); 

            if (comanda == null)
            {
                // A typed code that has no open comanda gets a new comanda with that code.
                comanda = CriarNovaComanda(pComandaModel.ComandaCodigoBusca, pComandaModel.Vendedor);

                if (comanda == null)
                {
                    throw new Exception("Não foi possível criar a comanda");
                }
            }
            else if (comanda.Situacao == (short)SyveVio.Dominio.Entidades.Enumerados.SituacaoPreVenda.Concluida)
            {
                // A concluded comanda is still loaded, but it is flagged so the client knows.
                pComandaModel.ComandaConcluida = true;
            }

            pComandaModel.ComandaId = comanda.Id_Pre_Venda;
            pComandaModel.ComandaCodigo = pComandaModel.ComandaCodigoBusca;

            if (comanda.Entidade_Cliente != null)
            {
                pComandaModel.ComandaCliente = comanda.Entidade_Cliente.Nome;
            }
            else
            {
                // With no client on the comanda, the model's client fields are reset, so a client
                // left over from a previous comanda does not carry over.
                pComandaModel.Cliente.Id = 0;
                pComandaModel.Cliente.Nome = string.Empty;
            }

            if (comanda.Mesa != null)
            {
                pComandaModel.Mesa.Id = comanda.Mesa.Id_Mesa;
                pComandaModel.Mesa.CodigoMesa = comanda.Mesa.Codigo_Mesa;
            }

            // The search code is cleared so the next post does not look up the same code again.
            pComandaModel.ComandaCodigoBusca = "";
        }

        /// <summary>
        /// Moves the comanda identified by ComandaCodigo to the table whose Codigo_Mesa equals
        /// Mesa.Id. It then recomputes the free or occupied status of both the new table and the
        /// previous one.
        /// </summary>
        public JsonResult SalvarMesaComanda(ComandaModel pComandaModel)
        {
            try
            {
                SyveVio.Dominio.Entidades.Comercial.COM_Pre_Venda comanda = null;
                pComandaModel.Vendedor = VendedorAutenticado(pComandaModel.Vendedor);

                comanda = repositorio.Consulta<SyveVio.Dominio.Entidades.Comercial.COM_Pre_Venda>(x => x.Codigo_Localizador.Equals(pComandaModel.ComandaCodigo) && (x.Situacao == (short)SyveVio.Dominio.Entidades.Enumerados.SituacaoPreVenda.EmEdicao || x.Situacao == (short)SyveVio.Dominio.Entidades.Enumerados.SituacaoPreVenda.Concluida) && x.Filial.Id_Filial == pComandaModel.Vendedor.IdFilial).FirstOrDefault();

                // This holds the previous table. The branch is assigned here only so the
                // placeholder is complete when the comanda has no table. The Id_Mesa > 0 check
                // below decides whether the old table is refreshed.
                var mesaAtual = new SyveVio.Dominio.Entidade.Comercial.COM_Mesa();
                mesaAtual.Filial = UsuarioHelper.UsuarioLogado.Filial_Trabalho;
                if (comanda.Mesa != null)
                {
                    mesaAtual = comanda.Mesa;
                }

                // The table must be active and belong to the logged user's branch. The client
                // sends the table code in the Mesa.Id field.
                comanda.Mesa = repositorio.Consulta<SyveVio.Dominio.Entidade.Comercial.COM_Mesa>(x => x.Codigo_Mesa == pComandaModel.Mesa.Id 
                                 && x.Ativa == true && x.Filial.Id_Filial == UsuarioHelper.UsuarioLogado.Filial_Trabalho.Id_Filial).FirstOrDefault();
                if (comanda.Mesa == null)
                    throw new Exception("Mesa informada é inválida, inativa ou não pertence a filial logada!");
                comanda.Mesa.Filial = UsuarioHelper.UsuarioLogado.Filial_Trabalho;
                // The comanda is saved before the statuses are refreshed, so the counting query
                // already sees it on its new table and no longer on the old one.
                repositorio.Salva(comanda);

                AtualizarStatusMesa(comanda.Mesa);
                if (mesaAtual.Id_Mesa > 0)
                    AtualizarStatusMesa(mesaAtual);

                pComandaModel.Mesa.CodigoMesa = comanda.Mesa.Codigo_Mesa;
            }
            catch (Exception e)
            {
                // The error is appended rather than replacing earlier ones, and the table id is
                // reset.
                pComandaModel.Mesa.Id = 0;
                pComandaModel.ListaErros.Add(e.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pComandaModel));
        }

        /// <summary>
        /// A table is Livre when no EmEdicao or Concluida comanda references it, and Ocupada
        /// otherwise. The query filters by table id only, not by branch.
        /// </summary>
        private void AtualizarStatusMesa(SyveVio.Dominio.Entidade.Comercial.COM_Mesa mesa)
        {
            var comandasAbertas = repositorio.Consulta<SyveVio.Dominio.Entidades.Comercial.COM_Pre_Venda>(x => x.Mesa.Id_Mesa == mesa.Id_Mesa && (x.Situacao == (short)SyveVio.Dominio.Entidades.Enumerados.SituacaoPreVenda.EmEdicao || x.Situacao == (short)SyveVio.Dominio.Entidades.Enumerados.SituacaoPreVenda.Concluida)).ToList();
            if (comandasAbertas.Count <= 0)
            {
                mesa.Situacao = SyveVio.Dominio.Entidades.Enumerados.SituacaoMesa.Livre;

            }
            else
            {
                mesa.Situacao = SyveVio.Dominio.Entidades.Enumerados.SituacaoMesa.Ocupada;
            }

            repositorio.Salva(mesa);
        }

        /// <summary>
        /// Reopens a comanda by setting it back to EmEdicao and saving it at once.
        /// </summary>
        private void AtualizarComandaParaEdicao(SyveVio.Dominio.Entidades.Comercial.COM_Pre_Venda comanda)
        {
            comanda.Situacao = (short)SyveVio.Dominio.Entidades.Enumerados.SituacaoPreVenda.EmEdicao;
            repositorio.Salva(comanda);
        }

        /// <summary>
        /// Builds and saves an EmEdicao comanda for the seller's user and branch. The save happens
        /// at once, so the lookup in CarregarComanda can find it straight away.
        /// </summary>
        private SyveVio.Dominio.Entidades.Comercial.COM_Pre_Venda CriarNovaComanda(string codigo, UsuarioVendedor vendedor)
        {
            CarregarConfiguracoes();

            SyveVio.Dominio.Entidades.Comercial.COM_Pre_Venda comanda = new SyveVio.Dominio.Entidades.Comercial.COM_Pre_Venda();
            // A non-empty proximoCodigoLocalizadorComanda takes precedence over the requested
            // code.
            comanda.Codigo_Localizador = (!string.IsNullOrEmpty(proximoCodigoLocalizadorComanda)) ? proximoCodigoLocalizadorComanda : codigo;
            comanda.Data_Hora_Cadastro = DateTime.Now;
            comanda.Usuario_Cadastro = repositorio.Retorna<SIS_Usuario>(vendedor.Id);
            comanda.Filial = repositorio.Retorna<SyveVio.Dominio.Entidades.Pessoas.PES_Filial>(vendedor.IdFilial);
            comanda.Entregue = false;
            comanda.Cpf_Cnpj_Entidade_Cliente = string.Empty;
            comanda.Situacao_Replicacao_Multiloja = 0;
            comanda.Situacao = (short)SyveVio.Dominio.Entidades.Enumerados.SituacaoPreVenda.EmEdicao;
            // The NSU is computed again here, separately from any number generated in
            // CarregarComanda.
            comanda.Nsu = GerarNsuComanda();

            repositorio.Salva(comanda);

            return comanda;
        }

        /// <summary>
        /// Codes up to the cap are returned unchanged. Above the cap, the last comanda returned by
        /// the query gives the locator that is incremented. For example, with a cap of 30 and code
        /// "45", a last locator of "28" gives "29", while "30" raises an error. short.Parse rejects
        /// codes that are not numeric.
        /// </summary>
        private string ValidarNumeroMaximoComanda(string codigo)
        {
            var codigoNumerico = short.Parse(codigo);
            var ultimaComanda = 0;
            if (codigoNumerico > numeroMaximoComanda)
            {
                ultimaComanda = int.Parse(repositorio.Consulta<SyveVio.Dominio.Entidades.Comercial.COM_Pre_Venda>().ToList().Last().Codigo_Localizador.ToString());
                if ((ultimaComanda + 1) > numeroMaximoComanda)
                {
                    throw new Exception("Número máximo de " + numeroMaximoComanda.ToString() + " comandas foi atingido!");
                }
                else
                {
                    ultimaComanda++;

                    codigo = ultimaComanda.ToString();
                }
            }

            return codigo;
        }

        /// <summary>
        /// Returns one more than the highest Nsu across all comandas in every branch. For example,
        /// a highest of 120 gives 121. With no comandas at all, the result is 1.
        /// </summary>
        private int GerarNsuComanda()
        {
            var valorSugestao = 0;

            var listaComandas = repositorio.Consulta<COM_Pre_Venda>();
            if (listaComandas.Count() > 0)
            {
                valorSugestao = listaComandas.Max(x => x.Nsu).Value;
            }
            valorSugestao++;

            return valorSugestao;
        }

        #endregion 

        #region :: Carregar Item ::

        /// <summary>
        /// Loads the selected item into the model first, then records it in the navigation trail.
        /// Errors are appended to the model rather than thrown.
        /// </summary>
        [HttpPost]
        public JsonResult CarregarItem(ComandaModel pComandaModel, SelecaoItemPedido itemSelecionado)
        {
            try
            {
                CarregarItemSelecionado(pComandaModel, itemSelecionado);

                AdicionarItemSelecionadoNavegacao(pComandaModel, itemSelecionado);
            }
            catch (Exception e)
            {
                pComandaModel.ListaErros.Add(e.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pComandaModel));
        }

        #endregion
    }
}
