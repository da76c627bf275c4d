/*
 * Handles sign-in and sign-out, license activation through a SOAP portal, and assignment of
 * printers to users by sector, with every action using the one repository field. Login compares an
 * MD5 hash of the typed password with SIS_Usuario rows and then issues a persistent
 * forms-authentication cookie. Activation builds a machine identifier from processor and drive C
 * serials, asks the portal for a key, and stores it encrypted in SIS_Ativacao. The decrypted key
 * is an '@'-separated list of fields. The printer screens pass a ListaUsuarioModel back and forth
 * as JSON: each post sends the model, the action updates it, and it comes back serialized, with
 * any failure text in ListaErros instead of an HTTP error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using SyveVio.Dominio;
using SyveVio.Dominio.Entidade.Comercial;
using SyveVio.Dominio.Entidade.Sistema;
using SyveVio.Dominio.Entidades.Sistema;
using SyveVio.Framework.Criptografia;
using SyveVio.Framework.Repositorio;
using DraraTro.Helpers;
using DraraTro.Models;
using DraraTro.ReferenciaPortal;

namespace DraraTro.Controllers
{
    public class UsuarioController : Controller
    {
        /// <summary>
        /// Every action in this controller uses this one repository instance, which the factory
        /// creates when the controller is constructed.
        /// </summary>
        public IRepositorio<IEntidade> repositorio = RepositorioFactory<IEntidade>.CriarRepositorio();
        /// <summary>
        /// Endpoint address handed to each portal SOAP client, together with the configuration name
        /// "ws_ativacaoSoap".
        /// </summary>
        string UrlPortal = "http://portal.example/Portal/ws/ws_ativacao.asmx";

        public ActionResult Login()
        {
            try
            {
                // Opening a session here tests the database connection before the login form is
                // shown.
                repositorio.NovaSessao();
            }
            catch
            {
                // Any failure to open a session sends the user to the connection setup screen
                // instead of the login form.
                return RedirectToAction("ConfigurarConexao", "Configuracoes");
            }

            return View();
        }

        [HttpPost]
        public ActionResult Login(UsuarioModel usrModel)
        {
            string senhaCripto;
            try
            {

                // Both required-field checks run before the first IsValid test, so an empty user
                // and an empty password are reported together.
                if (string.IsNullOrEmpty(usrModel.Usuario))
                {
                    ModelState.AddModelError("", "O campo usuário é obrigatório");
                }

                if (string.IsNullOrEmpty(usrModel.Senha))
                {
                    ModelState.AddModelError("", "O campo senha é obrigatório");
                }

                if (ModelState.IsValid)
                {
                    senhaCripto = CriptografiaHelper.GeraHashMD5(usrModel.Senha);

                    // The login match ignores case because both sides are upper-cased, but the
                    // password hash must match exactly. FirstOrDefault means that when several
                    // rows match, any one of them counts as a successful login.
                    var usuario = repositorio.Consulta<SIS_Usuario>(x => x.Login.ToUpper().Equals(usrModel.Usuario.ToUpper()) && x.Senha.Equals(senhaCripto)).FirstOrDefault();
                    if (usuario == null)
                    {
                        ModelState.AddModelError("", "Usuário ou senha inválidos");
                    }
                }

                // The second check is needed because the lookup above can add the "invalid user or
                // password" error after the first check passed.
                if (ModelState.IsValid)
                {
                    if (User.Identity.IsAuthenticated)
                    {
                        // Any identity already on the request is signed out before the cookie for
                        // the new user is written.
                        FormsAuthentication.SignOut();
                    }

                    // The cookie holds the name as typed, not the stored Login value. The true
                    // argument makes the cookie persistent.
                    FormsAuthentication.SetAuthCookie(usrModel.Usuario, true);
                    return RedirectToAction("Home", "Home");
                }
            }
            catch (Exception e)
            {
                // Repository or hashing failures are shown on the form as model errors instead of
                // propagating.
                ModelState.AddModelError("", e.Message);
            }

            return View(usrModel);
        }

        public ActionResult Logout()
        {
            FormsAuthentication.SignOut();

            return RedirectToAction("Login", "Usuario");
        }

        [HttpPost]
        public JsonResult VerificaVersao()
        {
            RepostaJson _resposta = new RepostaJson();
            // The response starts as "demo" and is cleared only when a stored key says otherwise.
            // With no SIS_Ativacao row, the client always receives sucesso 1 with "demo".
            _resposta.sucesso = 1;
            _resposta.mensagem = "demo";

            var _SIS_Ativacao = repositorio.Consulta<SIS_Ativacao>().FirstOrDefault();
            if (_SIS_Ativacao != null)
            {

                // Field 1 of the decrypted '@'-separated key is compared with "1". If the text
                // contains no '@', index 1 does not exist and the exception leaves the action
                // unhandled.
                if (CriptografiaHelper.DecryptoV(_SIS_Ativacao.Codigo_Ativacao).Split('@')[1] == "1")//versao
                {
                    _resposta.mensagem = "";
                }
            }

            return Json(_resposta);
        }

        [HttpPost]
        public JsonResult AtivarSistema(string cnpj)
        {
            string _Erro = "";
            RepostaJson _resposta = new RepostaJson();
            // sucesso stays 0 on every failure path and becomes 1 only after the new key is saved.
            _resposta.sucesso = 0;
            _resposta.mensagem = "";
            try
            {
                // The machine identifier is read before the portal is contacted, so a WMI failure
                // lands in the catch with the generic connection message.
                string _ID = GetId();
                var wsAtivaco = new ReferenciaPortal.ws_ativacaoSoapClient("ws_ativacaoSoap", UrlPortal);
                var retornaSituacao = wsAtivaco.RetornaSituacaoClienteParceiro(cnpj, "", 5);

                // Portal codes 1 to 5 each set _Erro before throwing, so the catch keeps that
                // specific text. Any other code goes on to key generation.
                switch (retornaSituacao.Erro)
                {
                    case 1:
                        _Erro = "Motivo: Cliente não cadastrado no portal!";
                        throw new Exception(_Erro);
                    case 2:
                        _Erro = "Entre em contato com o suporte e informe o código: 02";
                        throw new Exception(_Erro);
                    case 3:
                        _Erro = "Motivo: Chave inválida para este Cliente";
                        throw new Exception(_Erro);
                    case 4:
                        _Erro = "Motivo: Chave vazia";
                        throw new Exception(_Erro);
                    case 5:
                        _Erro = "Entre em contato com o suporte e informe o código: 05";
                        throw new Exception(_Erro);
                    default:
                        var retornoChave = wsAtivaco.GerarChaveAtivacaoWeb(_ID, cnpj, 5);
                        if (retornoChave.Erro == 0)
                        {
                            // The existing activation row is deleted before the new one is saved.
                            // After this runs, FirstOrDefault in the other methods finds the newly
                            // saved row.
                            var _SIS_Ativacao = repositorio.Consulta<SIS_Ativacao>().FirstOrDefault();
                            if (_SIS_Ativacao != null)
                            {
                                repositorio.Exclui(_SIS_Ativacao);
                            }
                            // The portal's ContraSenha is stored only in encrypted form, and
                            // DecryptoV reverses it when the key is read.
                            string _codigoAtivaco = CriptografiaHelper.CryptoV(retornoChave.ContraSenha);
                            _SIS_Ativacao = new SIS_Ativacao();
                            _SIS_Ativacao.Codigo_Ativacao = _codigoAtivaco;
                            repositorio.Salva(_SIS_Ativacao);
                            _resposta.sucesso = 1;
                            _resposta.mensagem = "Sistema ativado com sucesso";
                        }
                        else
                        {
                            _Erro = "Falha ao gerar chave de ativação.";
                            // When the portal returns an error together with text in ContraSenha,
                            // that text becomes the message shown to the user.
                            if (!string.IsNullOrEmpty(retornoChave.ContraSenha))
                            {
                                _Erro = retornoChave.ContraSenha;
                            }
                            throw new Exception(_Erro);
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                // Exceptions thrown without first setting _Erro, such as SOAP or network faults,
                // are reported with the generic internet-connection message.
                if (string.IsNullOrEmpty(_Erro))
                {
                    _Erro = "Falha ao ativar licença verifique sua conexão com a internet.";
                }
                _resposta.mensagem = _Erro;
            }
            return Json(_resposta);
        }

        /// <summary>
        /// Ensures a usable license row exists. An existing key is checked for its field count and
        /// expiry and renewed through the portal when past its date. With no row, a demonstration
        /// key is fetched for this machine and saved. Every failure is rethrown as a new Exception
        /// that carries only the _erro text.
        /// </summary>
        private void ValidarDadosLicenca()
        {
            string _erro = string.Empty;
            DateTime _DataAtual = DateTime.Today;
            var sisAtivacao = repositorio.Consulta<SIS_Ativacao>().FirstOrDefault();
            if (sisAtivacao != null)
            {
                try
                {
                    string[] _dadosDescripto = CriptografiaHelper.DecryptoV(sisAtivacao.Codigo_Ativacao).Split('@');
                    // A decrypted key must split into exactly 6 fields. Any other count deletes
                    // the row so that a new key has to be obtained.
                    if (_dadosDescripto.Length != 6)
                    {
                        _erro = "Chave de validação incorreta, será necessário revalidar sua chave no portal.";
                        repositorio.Exclui(sisAtivacao);
                        throw new Exception(_erro);
                    }

                    string _id = _dadosDescripto[0];
                    string _cnpj = _dadosDescripto[2];
                    // Field positions used here: 0 machine id, 2 CNPJ, 3 expiry date, 4 and 5
                    // validation counters. Fields 4 and 5 are read but not used below.
                    DateTime _dataValidadeChave = Convert.ToDateTime(_dadosDescripto[3]);
                    string _validacoes = _dadosDescripto[4];
                    string _ult_validacao = _dadosDescripto[5];

                    // The key is still valid on its expiry day. A key dated day 10 passes on day
                    // 10, and revalidation starts on day 11.
                    if (_DataAtual > _dataValidadeChave)
                    {
                        var wsAtivaco = new ws_ativacaoSoapClient("ws_ativacaoSoap", UrlPortal);
                        // A CNPJ equal to this fixed literal skips the portal and goes straight to
                        // the demonstration-expired error.
                        if (_cnpj != "00000000000000")
                        {
                            var retornaSituacao = wsAtivaco.RetornaSituacaoClienteParceiro(_cnpj, "", 5);

                            switch (retornaSituacao.Erro)
                            {
                                case 1:
                                    _erro = "Motivo: Cliente não cadastrado no portal!";
                                    throw new Exception(_erro);
                                case 2:
                                    _erro = "Entre em contato com o suporte e informe o código: 02";
                                    throw new Exception(_erro);
                                case 3:
                                    _erro = "Motivo: Chave inválida para este Cliente";
                                    throw new Exception(_erro);
                                case 4:
                                    _erro = "Motivo: Chave vazia";
                                    throw new Exception(_erro);
                                case 5:
                                    _erro = "Entre em contato com o suporte e informe o código: 05";
                                    throw new Exception(_erro);
                                default:
                                    // Renewal asks for a demonstration key for the stored machine
                                    // id, field 0, rather than for a newly read one.
                                    var retornoChave = wsAtivaco.GerarChaveDemonstrativaWeb(_id, 5);
                                    if (retornoChave.Erro == 0)
                                    {
                                        // The renewed key's expiry is read from field 3 of the
                                        // plain ContraSenha, before encryption. It must fall on
                                        // today or later for the renewed key to be saved.
                                        _dataValidadeChave = Convert.ToDateTime(retornoChave.ContraSenha.Split('@')[3]);
                                        if (_DataAtual > _dataValidadeChave)
                                        {
                                            throw new Exception("Sua licença expirou, entre em contato com o suporte.");
                                        }
                                        else
                                        {
                                            string _codigoAtivaco = CriptografiaHelper.CryptoV(retornoChave.ContraSenha);
                                            // The existing row is updated in place rather than
                                            // deleted and recreated as AtivarSistema does.
                                            sisAtivacao.Codigo_Ativacao = _codigoAtivaco;
                                            repositorio.Salva(sisAtivacao);
                                        }
                                    }
                                    else
                                    {
                                        _erro = "Falha ao revalidar chave, entre em contato com o suporte.";
                                        throw new Exception(_erro);
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            _erro = "Seu periodo de demonstração expirou, adquira uma licença completa para continuar utilizando.";
                            throw new Exception(_erro);
                        }

                    }

                }
                catch (Exception e)
                {
                    if (string.IsNullOrEmpty(_erro))
                    {
                        _erro = "Falha ao validar licença demonstrativa verifique sua conexão com a internet.";
                    }
                    // The original exception is dropped. Callers see only the _erro text, or the
                    // generic connection message when _erro was never set.
                    throw new Exception(_erro);
                }
            }
            else
            {
                try
                {
                    // Without a stored row, a demonstration key is requested for the current
                    // machine's identifier.
                    string _ID = GetId();
                    var wsAtivaco = new ReferenciaPortal.ws_ativacaoSoapClient("ws_ativacaoSoap", UrlPortal);
                    var retornoChave = wsAtivaco.GerarChaveDemonstrativaWeb(_ID, 5);
                    if (retornoChave.Erro == 0)
                    {
                        string _codigoAtivaco = CriptografiaHelper.CryptoV(retornoChave.ContraSenha);
                        sisAtivacao = new SIS_Ativacao();
                        sisAtivacao.Codigo_Ativacao = _codigoAtivaco;
                        // The new row is saved before its expiry is checked, so an already-expired
                        // demonstration key is stored and an error is still raised.
                        repositorio.Salva(sisAtivacao);
                        DateTime _dataValidadeChave = Convert.ToDateTime(retornoChave.ContraSenha.Split('@')[3]);
                        if (_DataAtual > _dataValidadeChave)
                        {
                            _erro = "Seu periodo de demonstração expirou, adquira uma licença completa para continuar utilizando.";
                            throw new Exception(_erro);
                        }
                    }
                    else
                    {
                        _erro = "Falha ao gerar chave de demonstração.";
                        throw new Exception(_erro);
                    }
                }
                catch (Exception e)
                {
                    if (string.IsNullOrEmpty(_erro))
                    {
                        _erro = "Falha ao validar licença demonstrativa verifique sua conexão com a internet.";
                    }
                    throw new Exception(_erro);
                }
            }

        }

        /// <summary>
        /// Builds the machine identifier by joining the first non-empty processorID with the volume
        /// serial of drive C. If no processor reports an ID, the result is the volume serial alone.
        /// </summary>
        private string GetId()
        {
            string cpuID = string.Empty;

            //CPU ID
            ManagementClass mc = new ManagementClass("win32_processor");
            ManagementObjectCollection moc = mc.GetInstances();

            foreach (ManagementObject mo in moc)
            {
                if (mo.Properties["processorID"].Value != null)
                {
                    cpuID = mo.Properties["processorID"].Value.ToString();
                    // Only the first processor with a non-null ID is used. On multi-socket
                    // machines, the later processors do not affect the identifier.
                    break;
                }
            }

            //Hard Disk ID
            string drive = "C";
            ManagementObject dsk = new ManagementObject(@"win32_logicaldisk.deviceid=""" + drive + @":""");
            // Get loads the properties of the drive C instance so that VolumeSerialNumber can be
            // read on the next line.
            dsk.Get();

            string volumeSerial = dsk["VolumeSerialNumber"].ToString();

            // COMBINA OS 2 ID PARA GERAR UM ID MAIOR E MAIS COMPLEXO
            string _ID = cpuID + volumeSerial;

            return _ID;
        }

        [Authorize]
        public ActionResult ListaUsuarios()
        {

            var listaUsuarioModel = new ListaUsuarioModel();
            // Zero and "-1" mean that nothing is selected yet. SalvarSetorImpressora rejects them
            // because TryParse of "-1" gives -1, which is below 1.
            listaUsuarioModel.UsuarioSelecionado = 0;
            listaUsuarioModel.ImpressoraSelecionada = "-1";
            listaUsuarioModel.SetorSelecionado = "-1";
            listaUsuarioModel.IdUsuarioImpressora = 0;
            listaUsuarioModel.Principal = false;
            // Each loader appends entries to the model's own list and returns that same list, so
            // the assignment keeps the model pointing at the list that was filled.
            listaUsuarioModel.Lista = CarregarListaUsuarios(listaUsuarioModel);
            listaUsuarioModel.ListaSetor = CarregarListaSetores(listaUsuarioModel);
            listaUsuarioModel.ListaImpressora = CarregarListaImpressoras(listaUsuarioModel);
            string viewModel = JsonHelper.ConverterParaJson(listaUsuarioModel);
            // The serialized JSON string is passed as the view model, with no master layout name.
            return View("ListaUsuarios", string.Empty, viewModel);
        }

        private IList<UsuarioConsultaModel> CarregarListaUsuarios(ListaUsuarioModel listaUsuarioModel)
        {

            // Loads every user. The user id is exposed as a string because the lookup models use
            // string ids.
            IList<SIS_Usuario> usuarios = repositorio.Consulta<SIS_Usuario>().ToList();
            foreach (var usuario in usuarios)
            {
                UsuarioConsultaModel model = new UsuarioConsultaModel();

                model.Id = usuario.Id_Usuario.ToString();
                model.Nome = usuario.Nome;
                listaUsuarioModel.Lista.Add(model);
            }
            return listaUsuarioModel.Lista;
        }

        private IList<SetorConsultaModel> CarregarListaSetores(ListaUsuarioModel listaUsuarioModel)
        {

            // Only sectors with Ativo set to true are offered for assignment.
            IList<COM_Setor> setores = repositorio.Consulta<COM_Setor>(x => x.Ativo == true).ToList();
            foreach (var setor in setores)
            {
                SetorConsultaModel model = new SetorConsultaModel();

                model.Id = setor.Id_Setor.ToString();
                model.Nome = setor.Nome;
                listaUsuarioModel.ListaSetor.Add(model);
            }
            return listaUsuarioModel.ListaSetor;
        }

        private IList<ImpressoraConsultaModel> CarregarListaImpressoras(ListaUsuarioModel listaUsuarioModel)
        {

            IList<SIS_Impressoras> impressoras = repositorio.Consulta<SIS_Impressoras>().ToList();
            foreach (var impressora in impressoras)
            {
                ImpressoraConsultaModel model = new ImpressoraConsultaModel();

                model.Id = impressora.Id_Impressora.ToString();
                // The printer's Descricao is used as its display name.
                model.Nome = impressora.Descricao;
                listaUsuarioModel.ListaImpressora.Add(model);
            }
            return listaUsuarioModel.ListaImpressora;
        }

        [HttpPost]
        [Authorize]
        public JsonResult SalvarSetorImpressora(ListaUsuarioModel listaUsuarioModel)
        {
            try
            {
                // A principal assignment is not tied to any sector. The sector id is validated
                // only when Principal is false, and otherwise the sector stays null.
                bool principal = listaUsuarioModel.Principal;
                int _idSetor;
                // TryParse leaves 0 for non-numeric text, so a bad value falls into the "select a
                // …" errors below.
                int.TryParse(listaUsuarioModel.SetorSelecionado, out _idSetor);
                int _idImpressora;
                int.TryParse(listaUsuarioModel.ImpressoraSelecionada, out _idImpressora);
                short _idusuario = listaUsuarioModel.UsuarioSelecionado;

                COM_Setor setor = null;
                if (!principal)
                {
                    if (_idSetor < 1)
                    {
                        throw new Exception("Selecione um setor");
                    }
                    setor = repositorio.Retorna<COM_Setor>(_idSetor);
                }


                if (_idImpressora < 1)
                {
                    throw new Exception("Selecione uma impressora");
                }
                var impressora = repositorio.Retorna<SIS_Impressoras>(_idImpressora);

                if (_idusuario < 1)
                {
                    throw new Exception("Selecione um usuário");
                }
                var usuario = repositorio.Retorna<SIS_Usuario>(_idusuario);

                // A duplicate means the same sector, printer and user. For principal entries the
                // sector is null, so only one principal row per user and printer can exist.
                var usuarioImpressora = repositorio.Consulta<SIS_Usuario_Impressora>(x => x.Setor == setor && x.Impressora == impressora && x.Usuario == usuario).FirstOrDefault();

                if (usuarioImpressora == null)
                {
                    usuarioImpressora = new SIS_Usuario_Impressora();
                    usuarioImpressora.Setor = setor;
                    usuarioImpressora.Impressora = impressora;
                    usuarioImpressora.Usuario = usuario;
                    usuarioImpressora.Principal = principal;
                    // The new row's id is read after Salva and sent to the client, which later
                    // uses it to ask for deletion.
                    repositorio.Salva(usuarioImpressora);

                    var model = new UsuarioImpressoraModel();
                    model.IdUsuarioImpressora = usuarioImpressora.Id_Usuario_Impressora;
                    if (!principal)
                    {
                        // The sector name is read only for non-principal rows, because principal
                        // rows have a null sector.
                        model.Setor = usuarioImpressora.Setor.Nome;
                    }
                    model.Impressora = usuarioImpressora.Impressora.Descricao;
                    model.Principal = usuarioImpressora.Principal;
                    listaUsuarioModel.ListaUsuarioImpressora.Add(model);
                    // The selections are reset to their "nothing selected" values so the client
                    // form clears after a successful add.
                    listaUsuarioModel.ImpressoraSelecionada = "-1";
                    listaUsuarioModel.SetorSelecionado = "-1";
                    listaUsuarioModel.Principal = false;
                }
                else
                {
                    throw new Exception("Esta configuração já esta aplicada ao usuário.");
                }
            }
            catch (Exception e)
            {
                listaUsuarioModel.ListaErros.Add(e.Message);
            }
            // The model is serialized to a JSON string and then wrapped again by Json, so the
            // client receives a JSON string that it has to parse.
            return Json(JsonHelper.ConverterParaJson(listaUsuarioModel));
        }

        [HttpPost]
        [Authorize]
        public JsonResult ExcluirSetorImpressora(ListaUsuarioModel listaUsuarioModel)
        {
            try
            {
                int _idUsuarioImpressora = listaUsuarioModel.IdUsuarioImpressora;

                // An id with no matching row leaves both the database and the list unchanged and
                // adds no error.
                var usuarioImpressora = repositorio.Retorna<SIS_Usuario_Impressora>(_idUsuarioImpressora);
                if (usuarioImpressora != null)
                {
                    repositorio.Exclui(usuarioImpressora);
                    listaUsuarioModel.IdUsuarioImpressora = 0;
                    foreach (var impressoraUsuario in listaUsuarioModel.ListaUsuarioImpressora)
                    {
                        if (impressoraUsuario.IdUsuarioImpressora == _idUsuarioImpressora)
                        {
                            listaUsuarioModel.ListaUsuarioImpressora.Remove(impressoraUsuario);
                            // The loop stops right after Remove. Continuing to enumerate a list
                            // that has just been changed would throw.
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                listaUsuarioModel.ListaErros.Add(e.Message);
            }
            return Json(JsonHelper.ConverterParaJson(listaUsuarioModel));
        }

        [HttpPost]
        [Authorize]
        public JsonResult CarregarImpressorasUsuario(ListaUsuarioModel listaUsuarioModel)
        {
            try
            {
                // The list the client sent is discarded and rebuilt from the database for the
                // selected user.
                listaUsuarioModel.ListaUsuarioImpressora.Clear();
                short _idUsuario = listaUsuarioModel.UsuarioSelecionado;
                var usuario = repositorio.Retorna<SIS_Usuario>(_idUsuario);
                var usuarioImpressoras = repositorio.Consulta<SIS_Usuario_Impressora>(x => x.Usuario == usuario).ToList();

                if (usuarioImpressoras.Count > 0)
                {
                    foreach (var usuarioImpressora in usuarioImpressoras)
                    {
                        var model = new UsuarioImpressoraModel();
                        model.IdUsuarioImpressora = usuarioImpressora.Id_Usuario_Impressora;
                        if (!usuarioImpressora.Principal)
                        {
                            // A principal row has no sector, so its Setor field is left unset in
                            // the returned model.
                            model.Setor = usuarioImpressora.Setor.Nome;
                        }
                        model.Impressora = usuarioImpressora.Impressora.Descricao;
                        model.Principal = usuarioImpressora.Principal;
                        listaUsuarioModel.ListaUsuarioImpressora.Add(model);
                    }

                }
            }
            catch (Exception e)
            {
                listaUsuarioModel.ListaErros.Add(e.Message);
            }
            return Json(JsonHelper.ConverterParaJson(listaUsuarioModel));
        }
    }
}
