using System;
using SyveVio.Dominio.Entidades.Cadastros;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Framework.Sessoes;
using SyveVio.Infraestrutura.Repositorios.Cadastros;

namespace SyveVio.Dominio.Aplicacao.Processadores
{
    /// <summary>
    /// Saves the connected company's customers.
    /// </summary>
    public class ClienteProcessador : IClienteProcessador
    {
        readonly RepositorioCliente _repositorioCliente = new RepositorioCliente();

        public void Inserir(Cliente cliente)
        {
            Salvar(cliente);
        }

        public void Alterar(Cliente cliente)
        {
            Salvar(cliente);
        }

        /// <summary>
        /// Deletion skips both the validation and the company assignment.
        /// </summary>
        public void Excluir(Cliente cliente)
        {
            _repositorioCliente.Excluir(cliente);
        }

        private void Salvar(Cliente cliente)
        {
            // The name is checked only when the customer asks for validation, so a blank name is
            // saved otherwise.
            if (cliente.EfetuarValidacoesNecessarias && String.IsNullOrWhiteSpace(cliente.Nome))
                throw new Exception("Nome do cliente não informado");

            // The company is always overwritten with the connected one. Load gives a reference by
            // id without querying the company first.
            cliente.Empresa = NHibernateSession.Session.Load<PES_Empresa>(SessaoEmpresaContexto.EmpresaConectada);
            _repositorioCliente.Salvar(cliente);
        }
    }
}
