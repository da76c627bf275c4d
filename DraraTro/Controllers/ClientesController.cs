/*
 * Handles create, edit, delete and list requests for clients over MVC. Reads go straight to the
 * client repository, while writes go through the client processor. Create and edit both mark the
 * posted client for validation before handing it on, and every write ends with a redirect to
 * Index.
 */
using SyveVio.Dominio.Aplicacao.Processadores;
using SyveVio.Dominio.Entidades.Cadastros;
using SyveVio.Dominio.InterfacesRepositorio.Cadastros;
using SyveVio.Infraestrutura.Repositorios.Cadastros;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;

namespace DraraTro.Controllers
{
    public class ClientesController : Controller
    {
        /// <summary>
        /// Both collaborators are built with each controller instance rather than supplied from
        /// outside.
        /// </summary>
        readonly IClienteProcessador _clienteProcessador = new ClienteProcessador();
        readonly IRepositorioCliente _IRepositorioCliente = new RepositorioCliente();
        //
        // GET: /Clientes/

        public ActionResult Criar()
        {
            return View();
        }


        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Criar(Cliente cliente)
        {
            // The flag is set on every posted client before the processor runs.
            cliente.EfetuarValidacoesNecessarias = true;
            _clienteProcessador.Inserir(cliente);

            return RedirectToAction("Index");
        }


        public ActionResult Editar(Int32 id)
        {
            Cliente cliente = _IRepositorioCliente.Consultar(id);
            return View(cliente);
        }


        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Editar(Cliente cliente)
        {
            cliente.EfetuarValidacoesNecessarias = true;
            _clienteProcessador.Alterar(cliente);

            return RedirectToAction("Index");
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Excluir(Int32 id)
        {
            // The entity is reloaded by id rather than taken from the form; Consultar yields null
            // for an unknown id or one owned by another company.
            Cliente cliente = _IRepositorioCliente.Consultar(id);
            _clienteProcessador.Excluir(cliente);
            return RedirectToAction("Index");
        }

        public ActionResult Index()
        {
            IEnumerable<Cliente> listaClientes = _IRepositorioCliente.ConsultarTodos();

            // The query runs on every call, but only Ajax requests receive the list as the model;
            // plain requests get the view alone.
            return Request.IsAjaxRequest() ? View(listaClientes) : View();
        }

    }
}
