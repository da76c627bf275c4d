using System.Collections.Generic;
using SyveVio.Dominio.Entidades.Acessos;
using SyveVio.Framework.Sessoes;

namespace SyveVio.Infraestrutura.Repositorios.Acessos
{
    public class RepositorioPontoVendaGrupo : RepositorioBase
    {
        public IEnumerable<PontoVendaGrupo> ConsultarTodos()
        {
            // There is no company filter here, so every group in the table is returned.
            return NHibernateSession.Session.CreateCriteria<PontoVendaGrupo>().List<PontoVendaGrupo>();
        }
    }
}
