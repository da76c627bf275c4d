/*
 * Serves the sector screens: the sector list, the sector form with its printer choice, and the
 * order-item panel filtered by sector. Each GET action builds a model, fills it through a private
 * loader, serializes it with JsonHelper and passes that JSON string to the view as its model. Each
 * POST action takes the posted model, runs a loader or a save, turns any exception into a message
 * in ListaErros, and returns the same model as JSON. All actions share one repository field, and
 * the loaders call RepositorioSession.Close on it before they query.
 */
using SyveVio.Dominio;
using SyveVio.Dominio.Entidades.Comercial;
using SyveVio.Dominio.Entidades.Sistema;
using static SyveVio.Dominio.Entidades.Enumerados;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Framework.Repositorio;
using DraraTro.Helpers;
using DraraTro.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using NHibernate;
using NHibernate.Transform;
using NHibernate.Criterion;
using SyveVio.Dominio.Entidade.Comercial;

namespace DraraTro.Controllers
{
    [Authorize]
    public class SetorController : Controller
    {
        /// <summary>
        /// One repository per controller instance, shared by every action and loader below.
        /// </summary>
        public IRepositorio<IEntidade> repositorio = RepositorioFactory<IEntidade>.CriarRepositorio();
        [System.Web.Mvc.Authorize]
        public ActionResult Setor()
        {
            SetorModel setorModel = new SetorModel();

            // The POST search uses the same loader, so the first page load and later searches give
            // lists of the same shape.
            setorModel.ListaSetor = CarregarListaSetores(setorModel);

            String jsonData = JsonHelper.ConverterParaJson(setorModel);

            // The JSON string is the view's model, and the empty string is the master-page name
            // argument.
            return View("Setor", "", jsonData);
        }

        /// <summary>
        /// Each filter is applied only when set: Id_Setor above zero gives an exact match, a
        /// non-empty Nome gives a substring match, and Ativo true keeps only active sectors. Ativo
        /// false adds no filter, so active and inactive sectors both come back. For example,
        /// Id_Setor 0, Nome "Co" and Ativo true return the active sectors whose names contain "Co".
        /// </summary>
        private IList<SetorConsultaModel> CarregarListaSetores(SetorModel setorModel)
        {
            repositorio.RepositorioSession.Close();
            // Clearing first means a list that was posted back with the model is replaced rather
            // than added to.
            setorModel.ListaSetor.Clear();

            var consulta = repositorio.Consulta<COM_Setor>();
            if (setorModel.Id_Setor > 0)
            {
                consulta = consulta.Where(x => x.Id_Setor == setorModel.Id_Setor);
            }
            if (!String.IsNullOrEmpty(setorModel.Nome))
            {
                consulta = consulta.Where(x => x.Nome.Contains(setorModel.Nome));
            }
            if (setorModel.Ativo)
            {
                consulta = consulta.Where(x => x.Ativo == true);
            }

            consulta = consulta.OrderBy(x => x.Id_Setor);

            // The query runs here, when it is enumerated.
            foreach (var c in consulta)
            {
                SetorConsultaModel setor = new SetorConsultaModel();
                // Ids go out as strings, the same form the printer ids take in the form model.
                setor.Id = c.Id_Setor.ToString();
                setor.Nome = c.Nome;
                setor.Ativo = c.Ativo;

                setorModel.ListaSetor.Add(setor);
            }
            return setorModel.ListaSetor;
        }

        [System.Web.Mvc.HttpPost]
        public JsonResult ConsultarSetores(SetorModel pSetorModel)
        {
            try
            {
                // The loader fills pSetorModel.ListaSetor in place, so its return value is not
                // needed here.
                CarregarListaSetores(pSetorModel);
            }
            catch (Exception ex)
            {
                // Errors come back inside the model's JSON, so the client reads ListaErros instead
                // of getting an HTTP error.
                pSetorModel.ListaErros.Add(ex.Message);
            }
            return Json(JsonHelper.ConverterParaJson(pSetorModel));
        }

        [Authorize]
        public ActionResult SetorCadastro(Nullable<int> idSetor)
        {
            repositorio.RepositorioSession.Close();
            SetorCadastroModel setorCadModel = new SetorCadastroModel();
            // "-2" is the id of the placeholder entry that CarregarImpressoras puts first, so a
            // new sector opens with no printer chosen and with Ativo already set.
            setorCadModel.Impressora = "-2";
            setorCadModel.Ativo = true;
            // When an id is given, CarregarSetor overwrites these defaults from the stored sector;
            // if that sector is not found, the defaults stay.
            if (idSetor.HasValue)
            {
                setorCadModel.IdSetor = idSetor.Value;
                CarregarSetor(setorCadModel);
            }
            // Printers are loaded in both cases, after the sector, so the dropdown is always
            // filled.
            setorCadModel.ListaImpressoras = CarregarImpressoras(setorCadModel);

            String jsonData = JsonHelper.ConverterParaJson(setorCadModel);
            return View("SetorCadastro", "", jsonData);
        }

        /// <summary>
        /// The list always starts with the "-2" placeholder, followed by every stored printer in
        /// the order the query returns them.
        /// </summary>
        private IList<SetorImpressorasModel> CarregarImpressoras(SetorCadastroModel pSetorCadModel)
        {
            repositorio.RepositorioSession.Close();
            pSetorCadModel.ListaImpressoras.Clear();

            var consulta = repositorio.Consulta<SIS_Impressoras>();

            SetorImpressorasModel impressora = new SetorImpressorasModel();
            impressora.Id = "-2";
            impressora.Descricao = "( selecione uma impressora )";
            pSetorCadModel.ListaImpressoras.Add(impressora);

            foreach (var c in consulta)
            {
                impressora = new SetorImpressorasModel();
                impressora.Id = c.Id_Impressora.ToString();
                impressora.Descricao = c.Descricao;

                pSetorCadModel.ListaImpressoras.Add(impressora);
            }
            return pSetorCadModel.ListaImpressoras;
        }

        private void CarregarSetor(SetorCadastroModel pSetorCadModel)
        {
            // A null result leaves the model unchanged, so the new-sector defaults remain.
            var cadastro = repositorio.Retorna<COM_Setor>(pSetorCadModel.IdSetor);
            if (cadastro == null)
                return;

            pSetorCadModel.Nome = cadastro.Nome;
            // The printer id is stored as a string so it matches the Id values in
            // ListaImpressoras.
            pSetorCadModel.Impressora = cadastro.Impressora.Id_Impressora.ToString();
            pSetorCadModel.Ativo = cadastro.Ativo;
        }

        [System.Web.Mvc.HttpPost]
        public JsonResult SalvarSetor(SetorCadastroModel pSetorCadModel)
        {
            try
            {
                // The checks run in order: the name first, then the printer. Text that is not a
                // number makes Int32.Parse throw, and that message is reported through ListaErros.
                // The "-2" placeholder is looked up like any other id, and only a null result
                // gives "Selecione uma impressora".
                if (string.IsNullOrEmpty(pSetorCadModel.Nome))
                {
                    throw new Exception("Nome do setor não informado");
                }

                var impressora = repositorio.Retorna<SIS_Impressoras>(Int32.Parse(pSetorCadModel.Impressora));
                if (impressora == null)
                {
                    throw new Exception("Selecione uma impressora");
                }

                SIS_Usuario usuario_logado = UsuarioHelper.UsuarioLogado;

                // An IdSetor with no stored sector, including zero, leads to a new COM_Setor;
                // otherwise the existing sector is updated.
                var setor = repositorio.Retorna<COM_Setor>(pSetorCadModel.IdSetor);

                if (setor == null)
                {
                    setor = new COM_Setor();
                }
                setor.Nome = pSetorCadModel.Nome;
                // Filial is set on every save, new or existing, from the logged-in user's
                // Filial_Trabalho.
                setor.Filial = usuario_logado.Filial_Trabalho;
                setor.Impressora = impressora;
                setor.Ativo = pSetorCadModel.Ativo;

                repositorio.Salva(setor);
                pSetorCadModel.MensagemSucesso = "Setor cadastrado com sucesso!";
                // The message depends only on whether IdSetor is above zero.
                if (pSetorCadModel.IdSetor > 0)
                {
                     pSetorCadModel.MensagemSucesso = "Setor atualizado com sucesso!";
                }
                
            }
            catch (Exception ex)
            {
                pSetorCadModel.ListaErros.Add(ex.Message);
            }
            return Json(JsonHelper.ConverterParaJson(pSetorCadModel));
        }

        [System.Web.Mvc.HttpPost]
        public JsonResult DesativarSetor(SetorModel pSetorModel)
        {
            try
            {
                var setor = repositorio.Retorna<COM_Setor>(pSetorModel.Id_Setor);
                // Deactivation only sets Ativo to false and saves, so the sector stays in storage
                // and still shows in lists that do not filter on Ativo.
                setor.Ativo = false;

                repositorio.Salva(setor);
                pSetorModel.MensagemSucesso = "Setor desativado com sucesso!";
            }
            catch (Exception ex)
            {
                pSetorModel.ListaErros.Add(ex.Message);
            }
            return Json(JsonHelper.ConverterParaJson(pSetorModel));
        }

        [Authorize]
        public ActionResult SetorComandaItens()
        {
            SetorComandaItensModel setorComandaItensModel = new SetorComandaItensModel();

            // With "-2", the setor filter in CarregarItensComanda is skipped because that id is
            // not above zero.
            setorComandaItensModel.Setor = "-2";

            // The window runs from five days before today to midnight of tomorrow, so all of today
            // is included. The dates are short-date strings in the server culture, which
            // DateTime.TryParse reads back in the same culture.
            setorComandaItensModel.DataConsultaIni = DateTime.Today.AddDays(-5).ToShortDateString();
            setorComandaItensModel.DataConsultaFim = DateTime.Today.AddDays(1).ToShortDateString();

            setorComandaItensModel = CarregarItensComanda(setorComandaItensModel);

            SetorModel setorModel = new SetorModel();
            setorModel.Ativo = true;
            // The sector list is built with Ativo true, so the dropdown holds only active sectors.
            setorComandaItensModel.ListaSetores = CarregarListaSetores(setorModel);

            String jsonData = JsonHelper.ConverterParaJson(setorComandaItensModel);

            return View("SetorComandaItens", "", jsonData);
        }

        /// <summary>
        /// Appends the matching order items to ListaItensComandas and returns the same model. Every
        /// join is inner except the one to Setor, so items missing an order, variation, product,
        /// table or hierarchy are left out. Items whose hierarchy has no sector still appear when
        /// no sector is chosen.
        /// </summary>
        private SetorComandaItensModel CarregarItensComanda(SetorComandaItensModel setorComandaItensModel)
        {
            repositorio.RepositorioSession.Close();

            COM_Pre_Venda aliasComanda = null;
            LGT_Produto_Variacao aliasProdutoVariacao = null;
            LGT_Produto aliasProduto = null;

            COM_Mesa aliasMesa = null;

            LGT_Hierarquia_Produto aliasHierarquiaProduto = null;
            COM_Setor aliasSetor = null;

            DateTime dataIni;
            // A date that cannot be parsed falls back to today at midnight.
            dataIni = DateTime.TryParse(setorComandaItensModel.DataConsultaIni, out dataIni) ? dataIni : DateTime.Today;
            DateTime dataFim;
            dataFim = DateTime.TryParse(setorComandaItensModel.DataConsultaFim, out dataFim) ? dataFim : DateTime.Today;

            // itemComanda and the alias variables are never dereferenced; NHibernate reads them
            // only inside the expressions, to name joins and target properties.
            ItemComanda itemComanda = null;

            try
            {
                var queryOver = repositorio.RepositorioSession.QueryOver<COM_Item_Pre_Venda>()
                                         .JoinAlias(x => x.Pre_Venda, () => aliasComanda)
                                         .JoinAlias(x => x.Produto_Variacao, () => aliasProdutoVariacao)
                                         .JoinAlias(() => aliasProdutoVariacao.Produto, () => aliasProduto)
                                         .JoinAlias(() => aliasComanda.Mesa, () => aliasMesa)
                                         .JoinAlias(() => aliasProduto.Hierarquia_Produto, () => aliasHierarquiaProduto)
                                         .Left.JoinAlias(() => aliasHierarquiaProduto.Setor, () => aliasSetor)
                                         .Where(() => aliasComanda.Data_Hora_Cadastro >= dataIni
                                                       && aliasComanda.Data_Hora_Cadastro <= dataFim);
                // For example, "3" becomes 3 and filters to sector 3, while "-2" becomes -2 and
                // adds no filter.
                int idSetor = short.Parse(setorComandaItensModel.Setor);
                if (idSetor > 0)
                {
                    // QueryOver.Where adds the condition to the same builder, so the result does
                    // not need to be assigned.
                    queryOver.Where(() => aliasSetor.Id_Setor == idSetor);
                }

                // AliasToBean sets each of the five projected columns on the ItemComanda property
                // named by its WithAlias, such as product name to DescricaoItem and table code to
                // Mesa.
                var lista = queryOver.SelectList(lm => lm.Select(x => x.Id_Item_Pre_Venda)
                                                              .WithAlias(() => itemComanda.IdItemComanda)
                                                              .Select(() => aliasProduto.Nome)
                                                              .WithAlias(() => itemComanda.DescricaoItem)
                                                              .Select(x => x.Situacao)
                                                              .WithAlias(() => itemComanda.Situacao)
                                                              .Select(() => aliasComanda.Id_Pre_Venda)
                                                              .WithAlias(() => itemComanda.IdComanda)
                                                              .Select(() => aliasMesa.Codigo_Mesa)
                                                              .WithAlias(() => itemComanda.Mesa))
                                     .TransformUsing(Transformers.AliasToBean<ItemComanda>())
                                     .List<ItemComanda>();

                // Items are appended in the order the query returns them, since it has no OrderBy.
                foreach (var item in lista)
                {
                    setorComandaItensModel.ListaItensComandas.Add(item);
                }

            }
            catch (Exception ex)
            {
                // Query errors are caught here, so the caller's own catch only sees failures
                // outside this block.
                setorComandaItensModel.ListaErros.Add(ex.Message);
            }

            return setorComandaItensModel;
        }

        [System.Web.Mvc.HttpPost]
        public JsonResult ConsultarSetoresItens(SetorComandaItensModel pSetorComandaItemModel)
        {
            try
            {
                // Resetting the list keeps the items posted with the model from being kept
                // alongside the new results.
                pSetorComandaItemModel.ListaItensComandas = new List<ItemComanda>();
                CarregarItensComanda(pSetorComandaItemModel);
            }
            catch (Exception ex)
            {
                pSetorComandaItemModel.ListaErros.Add(ex.Message);
            }
            return Json(JsonHelper.ConverterParaJson(pSetorComandaItemModel));
        }

        [System.Web.Mvc.HttpPost]
        public JsonResult AtualizarSituacaoComandaItem(SetorComandaItensModel pSetorComandaItemModel)
        {
            try
            {
                var itemPreVenda = repositorio.Retorna<COM_Item_Pre_Venda>(pSetorComandaItemModel.Id_ComandaItem);
                if (itemPreVenda == null)
                {
                    throw new Exception("Item de comanda inválido");
                }
                // The posted numeric value must match a SituacaoItemComanda member before it is
                // cast; a value matching no member gives "Situação do item inválida" and nothing
                // is saved.
                if (!Enum.IsDefined(typeof(SituacaoItemComanda), pSetorComandaItemModel.Situacao))
                {
                    throw new Exception("Situação do item inválida");
                }

                itemPreVenda.Situacao = (SituacaoItemComanda)pSetorComandaItemModel.Situacao;

                // On success the model returns with ListaErros empty and no success message set.
                repositorio.Salva(itemPreVenda);
            }
            catch (Exception ex)
            {
                pSetorComandaItemModel.ListaErros.Add(ex.Message);
            }
            return Json(JsonHelper.ConverterParaJson(pSetorComandaItemModel));
        }

    }
}
