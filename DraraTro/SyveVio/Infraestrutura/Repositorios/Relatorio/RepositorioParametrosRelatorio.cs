using System.Collections.Generic;
using SyveVio.Dominio.InterfacesRepositorio.Relatorio;
using SyveVio.Framework.Sessoes;
using ParametrosRelatorio = SyveVio.Dominio.Entidades.Relatorio.ParametrosRelatorio.ParametrosRelatorio;

namespace SyveVio.Infraestrutura.Repositorios.Relatorio
{
    public class RepositorioParametrosRelatorio : RepositorioBase, IRepositorioParametrosRelatorio
    {
        public ParametrosRelatorio Consultar(int id)
        {
            // Get returns null for an unknown id.
            return NHibernateSession.Session.Get<ParametrosRelatorio>(id);
        }

        public IEnumerable<ParametrosRelatorio> ConsultarTodos()
        {
            // Returns every row, with no company filter.
            return NHibernateSession.Session.CreateCriteria<ParametrosRelatorio>().List<ParametrosRelatorio>();
        }
    }
}
