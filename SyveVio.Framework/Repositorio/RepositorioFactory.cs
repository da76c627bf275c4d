/*
 * Gives each caller its own repository holding one NHibernate session that opens lazily from the
 * shared factory and is replaced when found closed. Queries return deferred IQueryable objects
 * over that session, so they run only when enumerated and need it still open. Salva and Exclui go
 * through Persistir, which either joins a transaction the caller already began on
 * RepositorioSession or commits the change in one of its own.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using NHibernate;
using NHibernate.Linq;
using SyveVio.Framework.Repositorio.Config;

namespace SyveVio.Framework.Repositorio
{
    public static class RepositorioFactory<T>
    {
        /// <summary>
        /// Touches no database: the session opens on first use.
        /// </summary>
        public static IRepositorio<T> CriarRepositorio()
        {
            return new Repositorio<T>();
        }
    }

    internal class Repositorio<T> : IRepositorio<T>
    {
        private ISession sessao;

        public ISession RepositorioSession
        {
            get
            {
                // A closed session is replaced by a new one, so entities loaded through the old
                // one are not tracked by it.
                if (sessao == null || !sessao.IsOpen)
                    sessao = ConfigNHibernateSettings.Fabrica.OpenSession();
                return sessao;
            }
        }

        public void NovaSessao()
        {
            if (sessao != null && sessao.IsOpen)
                sessao.Close();
            sessao = null;
            // The empty transaction makes the connection open now, so an unreachable database
            // fails here rather than at the first query.
            using (var transacao = RepositorioSession.BeginTransaction())
                transacao.Commit();
        }

        public IQueryable<TE> Consulta<TE>()
        {
            return RepositorioSession.Query<TE>();
        }

        public IQueryable<TE> Consulta<TE>(Expression<Func<TE, bool>> filtro)
        {
            return RepositorioSession.Query<TE>().Where(filtro);
        }

        public IQueryable<T> Consulta(Expression<Func<T, bool>> filtro)
        {
            return Consulta<T>(filtro);
        }

        public TE Retorna<TE>(object id)
        {
            // Example: for an int key, a long 5 or the string "5" is converted to int 5 before
            // Get; an id that is not IConvertible is passed as it is.
            var tipoChave = RepositorioSession.SessionFactory.GetClassMetadata(typeof(TE)).IdentifierType.ReturnedClass;
            if (id is IConvertible && id.GetType() != tipoChave)
                id = Convert.ChangeType(id, tipoChave);
            return RepositorioSession.Get<TE>(id);
        }

        public void Salva<TE>(TE entidade)
        {
            Persistir(s => s.SaveOrUpdate(entidade));
        }

        public void Atualizar<TE>(TE entidade)
        {
            RepositorioSession.Refresh(entidade);
        }

        public void Exclui<TE>(TE entidade)
        {
            Persistir(s => s.Delete(entidade));
        }

        /// <summary>
        /// Inside the caller's open transaction the change is only flushed; otherwise it is
        /// committed in a transaction of its own.
        /// </summary>
        private void Persistir(Action<ISession> acao)
        {
            var s = RepositorioSession;
            // The transaction counts only if it was begun on this same session, for example
            // through RepositorioSession.BeginTransaction().
            if (s.GetCurrentTransaction() != null && s.GetCurrentTransaction().IsActive)
            {
                acao(s);
                // The SQL is sent now so that errors surface here, while commit or rollback stays
                // with the caller's transaction.
                s.Flush();
                return;
            }
            using (var transacao = s.BeginTransaction())
            {
                acao(s);
                transacao.Commit();
            }
        }
    }
}
