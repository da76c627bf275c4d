/*
 * Exposes facts about the user signed in to the current web request. The user is found by
 * comparing each login with the request identity name, case-insensitively through ToUpper. Every
 * property creates a fresh repository and queries again on each read, with nothing cached. Most
 * properties go through UsuarioLogado, so they need HttpContext.Current to be set.
 */
using SyveVio.Dominio;
using SyveVio.Dominio.Entidade.Pessoas;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidades.Sistema;
using SyveVio.Framework.Repositorio;
using System.Linq;
using System.Web;

namespace DraraTro.Helpers
{
    public static class UsuarioHelper
    {
        public static SIS_Usuario UsuarioLogado
        {
            get { return RepositorioFactory<IEntidade>.CriarRepositorio().Consulta<SIS_Usuario>(x => x.Login.ToUpper().Equals(HttpContext.Current.User.Identity.Name.ToUpper())).FirstOrDefault(); }
        }

        public static bool TemImagem
        {
            get
            {
                // UsuarioLogado is queried up to three times here; the result is true only when
                // the entity and its image are non-null and the image is non-empty.
                if (UsuarioLogado.Entidade != null && UsuarioLogado.Entidade.Imagem != null && UsuarioLogado.Entidade.Imagem.Length > 0)
                    return true;
                else
                    return false;
            }
        }

        public static PES_Filial FilialUsuarioLogado
        {
            get { return UsuarioLogado != null ? UsuarioLogado.Filial_Trabalho : null; }
        }

        public static bool HabilitarControleMesas
        {
            get
            {
                // Unlike FilialUsuarioLogado, this needs both the user and Filial_Trabalho to be
                // non-null, since the configuration is fetched by the work branch id.
                var cfg = RepositorioFactory<IEntidade>.CriarRepositorio().Retorna<PES_Configuracao_Filial>(UsuarioLogado.Filial_Trabalho.Id_Filial);
                return cfg.Habilitar_Controle_Mesas;
            }
        }

        public static bool LoginInicial
        {
            get
            {
                var cfg = RepositorioFactory<IEntidade>.CriarRepositorio().Retorna<PES_Configuracao_Filial>(UsuarioLogado.Filial_Trabalho.Id_Filial);
                return cfg.Login_Inicial;
            }
        }

        /// <summary>
        /// Each permission property is true when at least one access row links the user's profile
        /// to the given permission code.
        /// </summary>
        public static bool PodeConsultar { get { return RepositorioFactory<IEntidade>.CriarRepositorio().Consulta<SIS_Permissao_Acesso_Perfil_Usuario>(x => x.Id_Perfil_Usuario == UsuarioLogado.Id_Perfil_Usuario && x.Id_Permissao_Acesso.Equals("49.8")).ToList().Count > 0; } }
        public static bool PodeTransferir { get { return RepositorioFactory<IEntidade>.CriarRepositorio().Consulta<SIS_Permissao_Acesso_Perfil_Usuario>(x => x.Id_Perfil_Usuario == UsuarioLogado.Id_Perfil_Usuario && x.Id_Permissao_Acesso.Equals("49.7")).ToList().Count > 0; } }
        public static bool PodeEntregar { get { return RepositorioFactory<IEntidade>.CriarRepositorio().Consulta<SIS_Permissao_Acesso_Perfil_Usuario>(x => x.Id_Perfil_Usuario == UsuarioLogado.Id_Perfil_Usuario && x.Id_Permissao_Acesso.Equals("14.12")).ToList().Count > 0; } }
    }
}
