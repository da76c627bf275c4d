using System.Linq;
using System.Web;
using NHibernate.Linq;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Framework.Sessoes
{
    public static class SessaoEmpresaContexto
    {
        /// <summary>
        /// The company of the logged-in user's working branch; throws when nobody is logged in.
        /// </summary>
        public static short EmpresaConectada
        {
            get
            {
                string login = HttpContext.Current.User.Identity.Name.ToUpper();
                return NHibernateSession.Session.Query<SIS_Usuario>()
                    .Where(x => x.Login.ToUpper() == login)
                    .Select(x => x.Filial_Trabalho.Empresa.Id_Empresa)
                    .First();
            }
        }
    }
}
