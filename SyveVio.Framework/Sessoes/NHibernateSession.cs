using System.Web;
using NHibernate;
using SyveVio.Framework.Repositorio.Config;

namespace SyveVio.Framework.Sessoes
{
    /// <summary>
    /// One session per web request, opened on first use from the framework's session factory.
    /// </summary>
    public static class NHibernateSession
    {
        public static ISession Session
        {
            get
            {
                var itens = HttpContext.Current.Items;
                var sessao = itens[typeof(NHibernateSession)] as ISession;
                if (sessao == null || !sessao.IsOpen)
                    itens[typeof(NHibernateSession)] = sessao = ConfigNHibernateSettings.Fabrica.OpenSession();
                return sessao;
            }
        }
    }
}
