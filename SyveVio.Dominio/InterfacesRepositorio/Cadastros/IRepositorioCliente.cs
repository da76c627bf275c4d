using System.Collections.Generic;
using SyveVio.Dominio.Entidades.Cadastros;

namespace SyveVio.Dominio.InterfacesRepositorio.Cadastros
{
    /// <summary>
    /// Customers of the connected company.
    /// </summary>
    public interface IRepositorioCliente
    {
        /// <summary>
        /// The customer, or null when absent or of another company.
        /// </summary>
        Cliente Consultar(int id);

        IEnumerable<Cliente> ConsultarTodos();
    }
}
