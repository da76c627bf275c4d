/*
 * Manages report parameter records. GET actions fill the view with the record and with two
 * dropdown sources, branches and point-of-sale groups. POST actions take the bound record plus two
 * comma-separated id lists from the raw form, turn them into integer arrays and pass the record to
 * a new processor to insert or update, then redirect to Index.
 */
using System;
using System.Web;
using System.Web.Mvc;
using SyveVio.Dominio.Entidades.Relatorio.ParametrosRelatorio;
using SyveVio.Dominio.InterfacesRepositorio.Relatorio;
using SyveVio.Infraestrutura.Repositorios.Relatorio;
using SyveVio.Dominio.Aplicacao.Processadores;
using System.Web.Script.Serialization;
using SyveVio.Dominio.Entidades.Acessos;
using SyveVio.Infraestrutura.Repositorios.Acessos;
using SyveVio.Infraestrutura.Repositorios.Cadastros;

namespace DraraTro.Controllers
{
    [Authorize]
    public class ParametrosRelatorioController : Controller
    {
        //
        // GET: /Relatorio/

        readonly IRepositorioParametrosRelatorio _IRepositorioParametrosRelatorio = new RepositorioParametrosRelatorio();

        public ActionResult Index()
        {
            var listParametrosRelatorio = _IRepositorioParametrosRelatorio.ConsultarTodos();
            return Request.IsAjaxRequest() ? View(listParametrosRelatorio) : View();
        }

        [Authorize]
        public ActionResult Editar(ParametrosRelatorio paramRelatorio)
        {
            // Only the Id of the bound argument is used; the record itself is reloaded from the
            // repository.
            ParametrosRelatorio parametroRelatorio = _IRepositorioParametrosRelatorio.Consultar(paramRelatorio.Id);

            // The SelectList arguments name the value and text properties, e.g. Id_Filial as the
            // option value and Nome_Fantasia as its label.
            ViewBag.ListaFiliais = new SelectList(new RepositorioFilialCliente().ConsultarTodos(), "Id_Filial", "Nome_Fantasia");
            ViewBag.ListaPontoVendaGrupo = new SelectList(new RepositorioPontoVendaGrupo().ConsultarTodos(), "Id", "Descricao");

            return View(parametroRelatorio);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Editar(ParametrosRelatorio parametroRelatorio, FormCollection fc)
        {
            // A fresh object is made so the id lists below can still be assigned.
            if (parametroRelatorio == null)
            {
                parametroRelatorio = new ParametrosRelatorio();
            }

            // The form field is one comma-separated string, e.g. "3,7,12", which becomes [3, 7,
            // 12].
            String input = fc["FilialIds"];

            // When the field is absent, Filiais keeps whatever the model binder set.
            if (input != null) 
            { 
                // Int32.Parse throws FormatException on any non-numeric piece, so an empty entry
                // such as in "3,,7" aborts the request.
                parametroRelatorio.Filiais = Array.ConvertAll(input.Split(','), Int32.Parse);
            }

            String pv = fc["PontoVendaIds"];

            if (pv != null)
            {
                parametroRelatorio.PontosVenda = Array.ConvertAll(pv.Split(','), Int32.Parse);
            }

            // The processor is created per request; the redirect only happens if Alterar returns
            // normally.
            new ParametrosRelatorioProcessador().Alterar(parametroRelatorio);

            return RedirectToAction("Index");
        }

        [Authorize]
        public ActionResult Criar()
        {
            // Same dropdown sources as the edit form, so both views can share markup.
            ViewBag.ListaFiliais = new SelectList(new RepositorioFilialCliente().ConsultarTodos(), "Id_Filial", "Nome_Fantasia");
            ViewBag.ListaPontoVendaGrupo = new SelectList(new RepositorioPontoVendaGrupo().ConsultarTodos(), "Id", "Descricao");

            return View();
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Criar(ParametrosRelatorio parametroRelatorio, FormCollection fc)
        {
            // Parsing here matches Editar, but the bound record is used without a null check.
            String input = fc["FilialIds"];

            if (input != null)
            {
                parametroRelatorio.Filiais = Array.ConvertAll(input.Split(','), Int32.Parse);
            }

            String pv = fc["PontoVendaIds"];

            if (pv != null)
            {
                parametroRelatorio.PontosVenda = Array.ConvertAll(pv.Split(','), Int32.Parse);
            }

            new ParametrosRelatorioProcessador().Inserir(parametroRelatorio);

            return RedirectToAction("Index");
        }

    }
}
