namespace SyveVio.Dominio.Entidades.Relatorio
{
    /// <summary>
    /// Row of the customers' orders report (RepositorioCliente.ConsultarClientesRelatorio).
    /// </summary>
    public class Relatorio_pedido
    {
    }
}
