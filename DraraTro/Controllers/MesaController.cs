/*
 * Serves the table screens of this MVC app: a filtered table list, a create/edit form, a
 * deactivate action, and a map view that can list a table's open pre-sales with their totals.
 * Every listing goes through CarregarListaMesas, which builds one LINQ query from the model's
 * filters. While it enumerates, it recomputes each table's situation from its open pre-sales and
 * saves it, so reading the list also writes. All actions share the repository field. The branch
 * configuration field is filled by CarregarConfiguracoes and read by CarregarComandas, so it must
 * be loaded first.
 */
using SyveVio.Dominio.Entidade.Comercial;
using SyveVio.Dominio.Entidade.Pessoas;
using SyveVio.Dominio.Entidades.Comercial;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidades.Sistema;
using SyveVio.Framework.Repositorio;
using DraraTro.Helpers;
using DraraTro.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace DraraTro.Controllers
{
    [Authorize]
    public class MesaController : Controller
    {
        /// <summary>
        /// Created once per controller instance and used by every action and helper below, so they
        /// all work through the same repository session.
        /// </summary>
        public IRepositorio<SyveVio.Dominio.IEntidade> repositorio =
        RepositorioFactory<SyveVio.Dominio.IEntidade>.CriarRepositorio();
        /// <summary>
        /// Null until CarregarConfiguracoes runs; CarregarComandas reads the service fee percentage
        /// from it.
        /// </summary>
        public PES_Configuracao_Filial configuracaoFilial;

        #region [Consultar Mesas]
        [AuthorizeAttribute]
        public ActionResult Mesa()
        {
            MesaModel mesaModel = new MesaModel();

            // CarregarListaMesas parses this to 0 and filters by it only if 0 is a defined
            // SituacaoMesa value; otherwise every situation is listed.
            mesaModel.Situacao = "0";
            mesaModel.Ativa = true;

            //Carregar filiais autorizadas
            CarregarFiliaisAutorizadasMesa(mesaModel);

            // Starts the list narrowed to the user's working branch rather than the "-1"
            // placeholder.
            mesaModel.FilialUsuario = UsuarioHelper.UsuarioLogado.Filial_Trabalho.Id_Filial.ToString();

            ///Carregar Mesas
            mesaModel.ListaMesa = CarregarListaMesas(mesaModel);

            var json = JsonHelper.ConverterParaJson(mesaModel);

            // The model reaches the view as a JSON string.
            return View("Mesa", "", json);
        }

        /// <summary>
        /// Fills the branch dropdown with a placeholder entry (Id -1) first, then one entry per
        /// branch linked to the user, loading each branch with its own Retorna call.
        /// </summary>
        private void CarregarFiliaisAutorizadasMesa(MesaModel mesaModel)
        {
            SIS_Usuario usuario = UsuarioHelper.UsuarioLogado;

            mesaModel.ListaFiliaisUsuarioAutorizado.Clear();
            var usuariosFiliais = repositorio.Consulta<SIS_Usuario_Filial>(x => x.Id_Usuario == usuario.Id_Usuario);

            var itemFirst = new ColletionItem();
            itemFirst.Id = -1;
            itemFirst.Descricao = "Escolha uma filial";

            mesaModel.ListaFiliaisUsuarioAutorizado.Add(itemFirst);

            foreach (var item in usuariosFiliais)
            {
                var filialAutorizada = repositorio.Retorna<PES_Filial>(item.Id_Filial);

                var collectionItem = new ColletionItem();

                collectionItem.Id = filialAutorizada.Id_Filial;
                collectionItem.Descricao = filialAutorizada.Razao_Social;

                mesaModel.ListaFiliaisUsuarioAutorizado.Add(collectionItem);
            }
        }

        /// <summary>
        /// Composes the filters onto one IQueryable, runs it ordered by table code, and refreshes
        /// each table's stored situation as it goes. It fills and returns mesaModel.ListaMesa
        /// itself, so callers that ignore the return value still find the rows in the model.
        /// </summary>
        private IList<MesaConsultaModel> CarregarListaMesas(MesaModel mesaModel)
        {
            repositorio.RepositorioSession.Close();

            mesaModel.ListaMesa.Clear();

            Int16 situacao = -1;
            // TryParse writes 0 into situacao when parsing fails, so null or "abc" end up as 0,
            // not -1.
            Int16.TryParse(mesaModel.Situacao, out situacao);

            IQueryable<COM_Mesa> mesas = repositorio.Consulta<COM_Mesa>();

            // Enum.IsDefined needs the boxed Int16 to match the enum's underlying type. The filter
            // applies to the stored situation before AtualizarStatusMesa recomputes it, so a row
            // can come back with a different situation than the one filtered on.
            if (Enum.IsDefined(typeof(SyveVio.Dominio.Entidades.Enumerados.SituacaoMesa), situacao))
            {
                SyveVio.Dominio.Entidades.Enumerados.SituacaoMesa situacaoFiltro = (SyveVio.Dominio.Entidades.Enumerados.SituacaoMesa)situacao;
                mesas = mesas.Where(x => x.Situacao == situacaoFiltro);
            }
            // A code of 0 or less means no code filter.
            if (mesaModel.Codigo > 0)
            {
                mesas = mesas.Where(x => x.Codigo_Mesa == mesaModel.Codigo);
            }
            // False does not select inactive tables; it drops the filter, so active and inactive
            // tables are both listed.
            if (mesaModel.Ativa)
            {
                mesas = mesas.Where(x => x.Ativa == true);
            }

            // Empty text and the "-1" placeholder both mean all branches.
            if (!String.IsNullOrEmpty(mesaModel.FilialUsuario) && mesaModel.FilialUsuario != "-1")
            {
                Int16 idFilial = 0;
                // Text that does not parse leaves idFilial at 0, so the query then looks for
                // branch id 0.
                Int16.TryParse(mesaModel.FilialUsuario, out idFilial);
                mesas = mesas.Where(x => x.Filial.Id_Filial == idFilial);
            }

            mesas = mesas.OrderBy(x => x.Codigo_Mesa);

            // Enumerating runs the query. Each row then costs one pre-sale query and one save in
            // AtualizarStatusMesa.
            foreach (var item in mesas)
            {
                AtualizarStatusMesa(item);

                var consultaMesa = new MesaConsultaModel();

                consultaMesa.Id = item.Id_Mesa.ToString();
                consultaMesa.Codigo = item.Codigo_Mesa.ToString();
                // A null description is sent as an empty string.
                consultaMesa.Descricao = item.Descricao != null ? item.Descricao : "";
                consultaMesa.Situacao = item.Situacao;
                consultaMesa.Ativa = item.Ativa;
                mesaModel.ListaMesa.Add(consultaMesa);
            }
            return mesaModel.ListaMesa;
        }

        /// <summary>
        /// A table counts as occupied while any pre-sale on it is EmEdicao or Concluida. With none
        /// open it becomes Livre, except a Reservada table keeps its reservation.
        /// </summary>
        private void AtualizarStatusMesa(COM_Mesa mesa)
        {
            var preVendas = repositorio.Consulta<COM_Pre_Venda>(x => x.Mesa.Id_Mesa == mesa.Id_Mesa
                                                    && (x.Situacao == (short)SyveVio.Dominio.Entidades.Enumerados.SituacaoPreVenda.EmEdicao
                                                     || x.Situacao == (short)SyveVio.Dominio.Entidades.Enumerados.SituacaoPreVenda.Concluida)).ToList();

            if (preVendas.Count <= 0)
            {
                // A reserved table stays reserved while no tab is open on it.
                if (mesa.Situacao != SyveVio.Dominio.Entidades.Enumerados.SituacaoMesa.Reservada)
                    mesa.Situacao = SyveVio.Dominio.Entidades.Enumerados.SituacaoMesa.Livre;
            }
            else
            {
                mesa.Situacao = SyveVio.Dominio.Entidades.Enumerados.SituacaoMesa.Ocupada;
            }
            // Saved every time, even when the situation did not change.
            repositorio.Salva(mesa);
        }

        /// <summary>
        /// Whether the logged-in user is authorized for that branch.
        /// </summary>
        private bool FilialAutorizada(short idFilial)
        {
            short idUsuario = UsuarioHelper.UsuarioLogado.Id_Usuario;
            // True as soon as one user-branch link row exists for the pair.
            return repositorio.Consulta<SIS_Usuario_Filial>(x => x.Id_Usuario == idUsuario && x.Id_Filial == idFilial).Any();
        }
        #endregion [Consultar Mesas]

        #region [Desativar Mesa]
        /// <summary>
        /// Failures come back as messages in ListaErros inside a normal JSON response, not as an
        /// HTTP error.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult ConsultarMesas(MesaModel pMesaModel)
        {
            try
            {
                CarregarListaMesas(pMesaModel);
            }
            catch (Exception exc)
            {
                pMesaModel.ListaErros.Add(exc.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pMesaModel));
        }

        [HttpPostAttribute]
        public JsonResult DesativarMesa(MesaModel pMesaModel)
        {
            try
            {
                // If the id matches no table, reading mesa.Filial throws and that exception's
                // message becomes the error shown.
                COM_Mesa mesa = repositorio.Retorna<COM_Mesa>(pMesaModel.Id);
                if (!FilialAutorizada(mesa.Filial.Id_Filial))
                {
                    throw new Exception("Filial não autorizada para o usuário");
                }

                // Deactivation only clears Ativa; the table's situation is left as it was.
                mesa.Ativa = false;
                repositorio.Salva(mesa);

                pMesaModel.MensagemSucesso = "Mesa desativada com sucesso!";
            }
            catch (Exception exc)
            {
                pMesaModel.ListaErros.Add(exc.Message);
            }
            return Json(JsonHelper.ConverterParaJson(pMesaModel));
        }
        #endregion [Desativar Mesa]

        #region [Cadastro de Mesa]
        [AuthorizeAttribute]
        public ActionResult MesaCadastro(Int16? idMesa)
        {
            repositorio.RepositorioSession.Close();

            MesaCadastroModel mesaCadModel = new MesaCadastroModel();

            // "1" is the text RetornaSituacaoMesa uses for Livre, so a new table starts as free.
            mesaCadModel.Situacao = "1";
            mesaCadModel.Ativa = true;
            //Carregar filiais autorizadas do usuario
            CarregarFiliaisAutorizadasUsuario(mesaCadModel);

            // Forces a branch choice for a new table; CarregarMesa overwrites it when editing.
            mesaCadModel.FilialUsuario = "-1";

            if (idMesa.HasValue)
            {
                mesaCadModel.IdMesa = idMesa.Value;
                CarregarMesa(mesaCadModel);
            }

            var json = JsonHelper.ConverterParaJson(mesaCadModel);

            return View("MesaCadastro", "", json);
        }

        /// <summary>
        /// Same dropdown build as CarregarFiliaisAutorizadasMesa, plus a default selected id.
        /// </summary>
        private void CarregarFiliaisAutorizadasUsuario(MesaCadastroModel pMesaCadModel)
        {
            SIS_Usuario usuario = UsuarioHelper.UsuarioLogado;

            pMesaCadModel.ListaFiliaisUsuarioAutorizado.Clear();
            var usuariosFiliais = repositorio.Consulta<SIS_Usuario_Filial>(x => x.Id_Usuario == usuario.Id_Usuario);

            var itemFirst = new ColletionItem();
            itemFirst.Id = -1;
            itemFirst.Descricao = "Escolha uma filial";

            pMesaCadModel.ListaFiliaisUsuarioAutorizado.Add(itemFirst);

            foreach (var item in usuariosFiliais)
            {
                var filialAutorizada = repositorio.Retorna<PES_Filial>(item.Id_Filial);

                var collectionItem = new ColletionItem();

                collectionItem.Id = filialAutorizada.Id_Filial;
                collectionItem.Descricao = filialAutorizada.Razao_Social;

                pMesaCadModel.ListaFiliaisUsuarioAutorizado.Add(collectionItem);
            }

            // The placeholder is added first, so this is always -1.
            pMesaCadModel.IdFilialUsuario = pMesaCadModel.ListaFiliaisUsuarioAutorizado.FirstOrDefault().Id;
        }

        /// <summary>
        /// Converts the situation to the text codes used by the form: Livre "1", Ocupada "2",
        /// Reservada "3", anything else "-1".
        /// </summary>
        private string RetornaSituacaoMesa(COM_Mesa mesa)
        {
            string ret = "-1";

            switch (mesa.Situacao)
            {
                case SyveVio.Dominio.Entidades.Enumerados.SituacaoMesa.Livre:
                    ret = "1";
                    break;

                case SyveVio.Dominio.Entidades.Enumerados.SituacaoMesa.Ocupada:
                    ret = "2";
                    break;

                case SyveVio.Dominio.Entidades.Enumerados.SituacaoMesa.Reservada:
                    ret = "3";
                    break;

            }

            return ret;
        }

        private void CarregarMesa(MesaCadastroModel pMesaCadModel)
        {
            COM_Mesa mesa = repositorio.Retorna<COM_Mesa>(pMesaCadModel.IdMesa);

            // An unknown id leaves the form with the defaults set in MesaCadastro.
            if (mesa == null) { return; }

            pMesaCadModel.CodigoMesa = mesa.Codigo_Mesa;
            pMesaCadModel.Descricao = mesa.Descricao;
            pMesaCadModel.Situacao = RetornaSituacaoMesa(mesa);
            pMesaCadModel.Cor = mesa.Cor;
            pMesaCadModel.Observacao = mesa.Observacao;
            pMesaCadModel.Ativa = mesa.Ativa;
            pMesaCadModel.FilialUsuario = mesa.Filial.Id_Filial.ToString();

            return;
        }

        /// <summary>
        /// Checks the fields, loads the table or starts a new one, and checks branch access and
        /// code uniqueness before copying the form onto the entity and saving. Any exception ends
        /// up as a message in ListaErros.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult SalvarMesa(MesaCadastroModel pMesaCadModel)
        {
            try
            {
                if (pMesaCadModel.CodigoMesa < 1)
                {
                    throw new Exception("Código da mesa não informado");
                }
                // Only null is rejected; an empty description passes.
                if (pMesaCadModel.Descricao == null)
                {
                    throw new Exception("Descrição não foi informada");
                }
                if (pMesaCadModel.FilialUsuario == "-1")
                {
                    throw new Exception("Filial não foi informada");
                }

                COM_Mesa mesaSalvar = repositorio.Retorna<COM_Mesa>(pMesaCadModel.IdMesa);
                if (mesaSalvar == null)
                {
                    mesaSalvar = new COM_Mesa();
                }
                // Int16.Parse throws on non-numeric text, which is reported like any other error.
                // The second check stops an existing table from being moved out of a branch the
                // user is not linked to.
                if (!FilialAutorizada(Int16.Parse(pMesaCadModel.FilialUsuario)) || (mesaSalvar.Filial != null && !FilialAutorizada(mesaSalvar.Filial.Id_Filial)))
                {
                    throw new Exception("Filial não autorizada para o usuário");
                }

                //Verificar se o código não existe
                int qtdMesas = repositorio.Consulta<COM_Mesa>(x => x.Codigo_Mesa == pMesaCadModel.CodigoMesa && x.Id_Mesa != pMesaCadModel.IdMesa && x.Filial.Id_Filial == Int16.Parse(pMesaCadModel.FilialUsuario)).Count();
                // Codes only need to be unique within a branch, and the table being edited is
                // excluded by its id. For example, table id 5 saved again with code 10 does not
                // clash with itself.
                if (qtdMesas > 0)
                {
                    throw new Exception("Já existe uma mesa cadastrada com o código informado");
                }


                mesaSalvar.Codigo_Mesa = pMesaCadModel.CodigoMesa;
                mesaSalvar.Descricao = pMesaCadModel.Descricao;
                mesaSalvar.Cor = pMesaCadModel.Cor;

                Int16 situacao = -1;
                // This text is cast straight to SituacaoMesa below without the mapping in
                // RetornaSituacaoMesa. If parsing fails the value is 0.
                Int16.TryParse(pMesaCadModel.Situacao.ToString(), out situacao);


                mesaSalvar.Situacao = (SyveVio.Dominio.Entidades.Enumerados.SituacaoMesa)situacao;
                mesaSalvar.Observacao = pMesaCadModel.Observacao;
                mesaSalvar.Ativa = pMesaCadModel.Ativa;

                Int16 idFilial = Int16.Parse(pMesaCadModel.FilialUsuario);
                // The branch entity is reloaded by id so the table references the persisted
                // branch.
                mesaSalvar.Filial = repositorio.Retorna<PES_Filial>(idFilial);


                repositorio.Salva(mesaSalvar);

                pMesaCadModel.MensagemSucesso = "Mesa cadastrada com sucesso!";
                // IdMesa above 0 means an existing table was edited, which picks the update
                // message.
                if (pMesaCadModel.IdMesa > 0)
                {
                    pMesaCadModel.MensagemSucesso = "Mesa atualizada com sucesso!";

                }
            }
            catch (Exception exc)
            {
                pMesaCadModel.ListaErros.Add(exc.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pMesaCadModel));

        }

        #endregion [Cadastro de Mesa]

        #region [Mapas Mesa]
        [AuthorizeAttribute]
        public ActionResult MesaMapa()
        {
            // mesaMapaModel goes to the view; mesaModel serves only as the filter passed to
            // CarregarListaMesas.
            MesaMapaModel mesaMapaModel = new MesaMapaModel();
            MesaModel mesaModel = new MesaModel();

            mesaModel.Ativa = true;

            //Carregar Filiais Autorizadas
            CarregarFiliaisAutorizadasUsuarioMapaMesa(mesaMapaModel);

            mesaMapaModel.FilialUsuario = UsuarioHelper.UsuarioLogado.Filial_Trabalho.Id_Filial.ToString();
            if (mesaModel.FilialUsuario != "-1")
            {
                mesaModel.FilialUsuario = mesaMapaModel.FilialUsuario;
            }
            // This sets only the view model; the filter passed below keeps MesaModel's default
            // situation.
            mesaMapaModel.Situacao = "0";
            //Carregar Mesas
            mesaMapaModel.ListaMesas = CarregarListaMesas(mesaModel);


            var json = JsonHelper.ConverterParaJson(mesaMapaModel);

            return View("MesaMapa", "", json);
        }

        /// <summary>
        /// Copies the map's filter fields into a MesaModel and reuses the table list. This action
        /// has no try/catch, so errors are not gathered into ListaErros here.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult ConsultarMapa(MesaMapaModel pMesaMapaModel)
        {
            MesaModel mesaModel = new MesaModel();
            mesaModel.Ativa = true;

            if (pMesaMapaModel.Codigo != null)
            {
                int codigo;
                // Non-numeric text gives 0, which CarregarListaMesas treats as no code filter.
                Int32.TryParse(pMesaMapaModel.Codigo, out codigo);
                mesaModel.Codigo = codigo;
            }
            if (pMesaMapaModel.Situacao != null)
            {
                mesaModel.Situacao = pMesaMapaModel.Situacao;
            }
            // The "-1" placeholder leaves the branch filter at MesaModel's default.
            if (pMesaMapaModel.FilialUsuario != "-1")
            {
                mesaModel.FilialUsuario = pMesaMapaModel.FilialUsuario;
            }

            pMesaMapaModel.ListaMesas = CarregarListaMesas(mesaModel);

            return Json(JsonHelper.ConverterParaJson(pMesaMapaModel));
        }

        /// <summary>
        /// Same dropdown build as the other two loaders, without setting a default selected id.
        /// </summary>
        private void CarregarFiliaisAutorizadasUsuarioMapaMesa(MesaMapaModel pMesaMapaModel)
        {
            SIS_Usuario usuario = UsuarioHelper.UsuarioLogado;

            pMesaMapaModel.ListaFiliaisUsuarioAutorizado.Clear();
            var usuariosFiliais = repositorio.Consulta<SIS_Usuario_Filial>(x => x.Id_Usuario == usuario.Id_Usuario);

            var itemFirst = new ColletionItem();
            itemFirst.Id = -1;
            itemFirst.Descricao = "Escolha uma filial";

            pMesaMapaModel.ListaFiliaisUsuarioAutorizado.Add(itemFirst);

            foreach (var item in usuariosFiliais)

            {
                var filialAutorizada = repositorio.Retorna<PES_Filial>(item.Id_Filial);

                var collectionItem = new ColletionItem();

                collectionItem.Id = filialAutorizada.Id_Filial;
                collectionItem.Descricao = filialAutorizada.Razao_Social;

                pMesaMapaModel.ListaFiliaisUsuarioAutorizado.Add(collectionItem);
            }
        }

        [HttpPostAttribute]
        public JsonResult VerComandas(MesaMapaModel pMesaMapaModel)
        {
            try
            {
                // A non-numeric id, a table not found, or a table with no open pre-sales all end
                // up as a message in ListaErros.
                var Mesa = repositorio.Consulta<COM_Mesa>(x => x.Id_Mesa == Int16.Parse(pMesaMapaModel.MesaSelecionada)).FirstOrDefault();
                pMesaMapaModel.ListaComandas = CarregarComandas(Mesa);
            }
            catch (Exception exc)
            {
                pMesaMapaModel.ListaErros.Add(exc.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pMesaMapaModel));
        }

        /// <summary>
        /// Lists the table's open pre-sales, using the same EmEdicao/Concluida rule as
        /// AtualizarStatusMesa, and throws when there are none. Each total is the sum of the net
        /// totals of items that are not cancelled, with the branch service fee added as a
        /// percentage of that sum.
        /// </summary>
        private List<Comanda> CarregarComandas(COM_Mesa mesa)
        {
            // Must run before the loop, which reads configuracaoFilial.
            CarregarConfiguracoes();

            var comandasMesa = repositorio.Consulta<SyveVio.Dominio.Entidades.Comercial.COM_Pre_Venda>(x => x.Mesa.Id_Mesa == mesa.Id_Mesa
                                                    && (x.Situacao == (short)SyveVio.Dominio.Entidades.Enumerados.SituacaoPreVenda.EmEdicao
                                                     || x.Situacao == (short)SyveVio.Dominio.Entidades.Enumerados.SituacaoPreVenda.Concluida)).ToList();

            if (comandasMesa.Count <= 0)
            {
                throw (new Exception("A mesa não possui comandas"));
            }

            List<Comanda> comandas = new List<Comanda>();
            foreach (var comanda in comandasMesa)
            {
                var comandaModel = new Comanda();

                comandaModel.Id = comanda.Id_Pre_Venda;
                comandaModel.CodigoLocalizador = comanda.Codigo_Localizador;

                // Runs one item query per pre-sale; cancelled items are left out of the total.
                var comandaItens = repositorio.Consulta<SyveVio.Dominio.Entidades.Comercial.COM_Item_Pre_Venda>(x => x.Pre_Venda.Id_Pre_Venda == comanda.Id_Pre_Venda && x.Cancelado == false).ToList();


                decimal vlrTotal = 0;
                foreach (var item in comandaItens)
                {
                    // For example, items of 30.00 and 20.00 give a total of 50.00 before any fee.
                    vlrTotal = vlrTotal + item.Valor_Total_Liquido;
                }
                comandaModel.Total = vlrTotal;

                // A fee of zero or less leaves the item sum unchanged.
                if (configuracaoFilial.Percentual_Taxa_Servico > 0)
                {
                    comandaModel.Total = comandaModel.Total + ((configuracaoFilial.Percentual_Taxa_Servico / 100) * comandaModel.Total);
                }

                comandas.Add(comandaModel);
            }

            return comandas;
        }

        private void CarregarConfiguracoes()
        {
            SIS_Usuario usuario = UsuarioHelper.UsuarioLogado;

            // Looks up the configuration by the user's working branch id, not by the branch of the
            // table being shown.
            configuracaoFilial = repositorio.Retorna<PES_Configuracao_Filial>(usuario.Filial_Trabalho.Id_Filial);
        }

        #endregion [Mapas Mesa]
    }
}
