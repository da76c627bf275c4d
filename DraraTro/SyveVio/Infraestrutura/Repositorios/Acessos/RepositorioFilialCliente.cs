using System.Collections.Generic;
using NHibernate.Criterion;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Framework.Sessoes;

namespace SyveVio.Infraestrutura.Repositorios.Acessos
{
    /// <summary>
    /// The branches of the connected company.
    /// </summary>
    public class RepositorioFilialCliente : RepositorioBase
    {
        public IEnumerable<PES_Filial> ConsultarTodos()
        {
            // Filters on the company id through the Empresa association, so only branches of the
            // session's company are listed.
            return NHibernateSession.Session.CreateCriteria<PES_Filial>()
                .Add(Restrictions.Eq("Empresa.Id_Empresa", SessaoEmpresaContexto.EmpresaConectada))
                .List<PES_Filial>();
        }
    }
}
