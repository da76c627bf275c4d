/*
 * Reads the stored report parameter sets, each listing branch and point-of-sale ids: all of them,
 * or one by id.
 */
using System.Collections.Generic;

namespace SyveVio.Dominio.InterfacesRepositorio.Relatorio
{
    public interface IRepositorioParametrosRelatorio
    {
        IEnumerable<Entidades.Relatorio.ParametrosRelatorio.ParametrosRelatorio> ConsultarTodos();
        Entidades.Relatorio.ParametrosRelatorio.ParametrosRelatorio Consultar(int id);
    }
}
