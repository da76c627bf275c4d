using System;
using System.Linq;
using System.Linq.Expressions;
using NHibernate;

namespace SyveVio.Framework.Repositorio
{
    /// <summary>
    /// Data access on the repository's own NHibernate session; Salva and Exclui persist at once.
    /// </summary>
    public interface IRepositorio<T>
    {
        /// <summary>
        /// The open session; a closed one is replaced by a new session.
        /// </summary>
        ISession RepositorioSession { get; }

        /// <summary>
        /// Opens a new session and its connection; throws when no connection works.
        /// </summary>
        void NovaSessao();

        IQueryable<TE> Consulta<TE>();
        IQueryable<TE> Consulta<TE>(Expression<Func<TE, bool>> filtro);
        IQueryable<T> Consulta(Expression<Func<T, bool>> filtro);

        /// <summary>
        /// The entity with that key, or null; the id is converted to the key's type.
        /// </summary>
        TE Retorna<TE>(object id);

        void Salva<TE>(TE entidade);

        /// <summary>
        /// Reads the entity again from the database.
        /// </summary>
        void Atualizar<TE>(TE entidade);

        void Exclui<TE>(TE entidade);
    }
}
