/*
 * Loads clients and a daily order report through the NHibernate session. Single and list lookups
 * are both limited to the company held in SessaoEmpresaContexto.EmpresaConectada, so callers never
 * see clients of another company. The report query projects orders joined to their table into
 * report rows.
 */
using System;
using System.Collections.Generic;
using SyveVio.Dominio.InterfacesRepositorio.Cadastros;
using SyveVio.Dominio.Entidades.Cadastros;
using NHibernate.Transform;
using NHibernate.Criterion;
using SyveVio.Dominio.Entidades.Relatorio;
using SyveVio.Framework.Sessoes;

namespace SyveVio.Infraestrutura.Repositorios.Cadastros
{
    public class RepositorioCliente : RepositorioBase, IRepositorioCliente
    {
        public Cliente Consultar(int id)
        {
            Cliente cliente = NHibernateSession
                .Session.Get<Cliente>(id);

            // A missing client passes through as null; a client of another company is also hidden
            // as null, e.g. a client of company 5 read while company 3 is connected.
            return cliente == null || SessaoEmpresaContexto.EmpresaConectada == cliente.Empresa.Id_Empresa
                ? cliente
                : null;
        }

        public IEnumerable<Cliente> ConsultarTodos()
        {
            // DistinctRootEntity drops repeated root objects that joined fetches could return once
            // per child row.
            return NHibernateSession.Session.CreateCriteria<Cliente>()
                .Add(Restrictions.Eq("Empresa.Id_Empresa", SessaoEmpresaContexto.EmpresaConectada))
                .SetResultTransformer(Transformers.DistinctRootEntity)
                .List<Cliente>();
        }

        public IEnumerable<Relatorio_pedido> ConsultarClientesRelatorio()
        {
            // The range runs from 00:00:00 to 23:59:59 of the current date via
            // DataInformadaMagica, so only today's orders appear, newest first.
            return NHibernateSession.Session.
                CreateQuery(@" select new SyveVio.Dominio.Entidades.Relatorio.ItensPedido( P.Cliente.Id, P.Cliente.Nome, P.DataEmissao, M.Descricao, P.Cliente.Bairro )
                                    FROM Pedido P inner join P.Cliente C
									INNER JOIN P.MesaPedido MP INNER JOIN MP.Mesa M
                                    where P.DataEmissao BETWEEN :dataInicio AND :dataFim
									ORDER BY P.DataEmissao DESC")
                .SetParameter("dataInicio", SyveVio.Framework.Datas.DataInformadaMagica(DateTime.Now, "00:00:00"))
                .SetParameter("dataFim", SyveVio.Framework.Datas.DataInformadaMagica(DateTime.Now, "23:59:59"))
                .List<Relatorio_pedido>();
        }
    }
}
