/*
 * Edits two kinds of settings: the database connection, read and written through ConexaoHelper,
 * and the PES_Configuracao_Filial record of the logged-in user's work filial, loaded and saved
 * through the shared repository. The GET connection action fills a ConexaoBancoModel from the
 * active connection, and the POST action turns that model into an Xml_Conexao, redirecting home
 * only when saving reports no errors. The settings page gets a JSON string that carries the
 * record's id, and SalvarConfiguracoes reloads the record by that id, parses the string flags
 * back, saves it, and answers with the model as JSON.
 */
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidade.Pessoas;
using SyveVio.Dominio.Entidades.Sistema;
using SyveVio.Framework.Conexao;
using SyveVio.Framework.Repositorio;
using DraraTro.Helpers;
using DraraTro.Models;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace DraraTro.Controllers
{
    public class ConfiguracoesController : Controller
    {
        /// <summary>
        /// Created once per controller instance and shared by Configuracoes and
        /// SalvarConfiguracoes.
        /// </summary>
        public IRepositorio<SyveVio.Dominio.IEntidade> repositorio = RepositorioFactory<SyveVio.Dominio.IEntidade>.CriarRepositorio();

        public ActionResult Index()
        {
            return View();
        }

        public ActionResult ConfigurarConexao()
        {
            var conexaoModel = new ConexaoBancoModel();

            // When there is no active connection this is null, so the form opens with empty
            // fields.
            var xml_conexao = ConexaoHelper.RetornaConexaoAtiva();

            if (xml_conexao != null)
            {
                conexaoModel.IpServidor = xml_conexao.IpServidor;
                conexaoModel.NomeBanco = xml_conexao.NomeDatabase;
                conexaoModel.Porta = xml_conexao.PortaBancoDados;
                conexaoModel.SenhaBanco = xml_conexao.SenhaBancoDados;
                conexaoModel.UsuarioBanco = xml_conexao.UsuarioBancoDados;
            }

            return View(conexaoModel);
        }

        [HttpPost]
        public ActionResult ConfigurarConexao(ConexaoBancoModel conexaoModel)
        {
            // A null model only adds an error, which makes ModelState invalid, so the null is
            // handed back to the view instead of being read.
            if (conexaoModel == null)
            {
                ModelState.AddModelError("", "Dados do forumário nulos");
            }

            if (ModelState.IsValid)
            {
                // Fields that are not on the form get fixed values, so the form sets only server,
                // database, port, user and password.
                var XmlConexao = new SyveVio.Framework.Conexao.Xml_Conexao
                {
                    ConexaoAtiva = 1,
                    IdConexao = 1,
                    IpServidor = conexaoModel.IpServidor,
                    NomeConexao = "ModernizaChef",
                    NomeDatabase = conexaoModel.NomeBanco,
                    PortaBancoDados = conexaoModel.Porta,
                    SalvarScriptBanco = 0,
                    SenhaBancoDados = conexaoModel.SenhaBanco,
                    TipoDeBanco = 1,
                    UsuarioBancoDados = conexaoModel.UsuarioBanco
                };

                // Returns the messages from saving, and an empty list means success; each message
                // is shown as a model-level error on the redisplayed form.
                var erros = ConexaoHelper.SalvarConexao(XmlConexao);

                if (erros.Count == 0)
                {
                    return RedirectToAction("Home", "Home");
                }

                foreach (var item in erros)
                {
                    ModelState.AddModelError("", item);
                }
            }

            return View(conexaoModel);
        }

        [Authorize]
        public ActionResult Configuracoes()
        {
            var configuracoesModel = new ConfiguracoesModel()
            {
                loginInicial = "false"
            };
            var usuarioLogado = UsuarioHelper.UsuarioLogado;
            // The configuration is looked up by the filial id, and that id is sent back as
            // configuracaoId so the save can find the same record.
            var configuracaoFilial = this.repositorio.Retorna<PES_Configuracao_Filial>(usuarioLogado.Filial_Trabalho.Id_Filial);
            configuracoesModel.configuracaoId = configuracaoFilial.Id_Filial;
            // bool.ToString gives "True" or "False", which bool.Parse in SalvarConfiguracoes reads
            // back because it ignores case.
            configuracoesModel.loginInicial = configuracaoFilial.Login_Inicial.ToString();
            configuracoesModel.habilitarControleMesas = configuracaoFilial.Habilitar_Controle_Mesas.ToString();
            configuracoesModel.gerarNumeroComandas = configuracaoFilial.Gerar_Numero_Comandas.ToString();
            configuracoesModel.taxaServico = configuracaoFilial.Percentual_Taxa_Servico;
            configuracoesModel.imprimirFechamentoConcluir = configuracaoFilial.Imprimir_Fechamento_Concluir.ToString();
            configuracoesModel.imprimirDeliveryFechamento = configuracaoFilial.Imprimir_Delivery_Fechamento.ToString();
            configuracoesModel.numeroMaximoComanda = configuracaoFilial.Numero_Maximo_Comanda;
            configuracoesModel.localEntregaAutomaticoDelivery = configuracaoFilial.Local_Entrega_Automatico_Delivery.ToString();

            configuracoesModel.listBalancas = this.repositorio.Consulta<SIS_Balancas>().ToList();
            // Adds a placeholder with id -1, and the sort by id places it ahead of every scale
            // whose id is above -1. For example, ids 3 and 1 become -1, 1, 3.
            SIS_Balancas balancaSelecione = new SIS_Balancas();
            balancaSelecione.Id_Balanca = -1;
            balancaSelecione.Descricao = "(selecione)";
            configuracoesModel.listBalancas.Add(balancaSelecione);
            configuracoesModel.listBalancas = configuracoesModel.listBalancas.OrderBy(x => x.Id_Balanca).ToList();

            var configuracoesJson = JsonHelper.ConverterParaJson(configuracoesModel);

            // Uses the overload that takes a view name, a master name and a model, so the JSON
            // string is passed as the model and not taken as a master name.
            return View("Configuracoes", "", configuracoesJson);
        }

        [HttpPost]
        [Authorize]
        public JsonResult SalvarConfiguracoes(ConfiguracoesModel pConfiguracoesModel)
        {
            // Any failure, such as a flag that is not "true" or "false", or a delivery value
            // outside the short range (for example 40000), skips Salva and leaves MensagemSucesso
            // unset. The error text is added to ListaErros.
            try
            {
                var configuracao =  this.repositorio.Retorna<PES_Configuracao_Filial>(pConfiguracoesModel.configuracaoId);

                configuracao.Login_Inicial = bool.Parse(pConfiguracoesModel.loginInicial);
                configuracao.Habilitar_Controle_Mesas = bool.Parse(pConfiguracoesModel.habilitarControleMesas);
                configuracao.Percentual_Taxa_Servico = pConfiguracoesModel.taxaServico;
                configuracao.Gerar_Numero_Comandas = bool.Parse(pConfiguracoesModel.gerarNumeroComandas);
                configuracao.Imprimir_Fechamento_Concluir = bool.Parse(pConfiguracoesModel.imprimirFechamentoConcluir);
                configuracao.Imprimir_Delivery_Fechamento = bool.Parse(pConfiguracoesModel.imprimirDeliveryFechamento);
                configuracao.Numero_Maximo_Comanda = pConfiguracoesModel.numeroMaximoComanda;
                configuracao.Local_Entrega_Automatico_Delivery = short.Parse(pConfiguracoesModel.localEntregaAutomaticoDelivery.ToString());

                this.repositorio.Salva(configuracao);
                pConfiguracoesModel.MensagemSucesso = "Configurações atualizadas com sucesso!";
            }
            catch (Exception ex)
            {
                pConfiguracoesModel.ListaErros.Add(ex.Message);
            }
            // Json serializes the already-built JSON text again, so the client gets it as one JSON
            // string value.
            return Json(JsonHelper.ConverterParaJson(pConfiguracoesModel));
        }
    }
}
