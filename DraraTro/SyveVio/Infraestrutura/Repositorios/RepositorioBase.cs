using System;
using NHibernate;
using SyveVio.Framework.Sessoes;

namespace SyveVio.Infraestrutura.Repositorios
{
    /// <summary>
    /// Base of the repositories on the request's session (NHibernateSession); writes commit at once.
    /// </summary>
    public abstract class RepositorioBase
    {
        public void Salvar(object entidade)
        {
            Persistir(s => s.SaveOrUpdate(entidade));
        }

        public void Excluir(object entidade)
        {
            Persistir(s => s.Delete(entidade));
        }

        private static void Persistir(Action<ISession> acao)
        {
            using (var transacao = NHibernateSession.Session.BeginTransaction())
            {
                acao(NHibernateSession.Session);
                transacao.Commit();
            }
        }
    }
}
