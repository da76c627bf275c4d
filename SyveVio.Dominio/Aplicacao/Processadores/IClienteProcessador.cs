/*
 * Declares insert, change and delete of one customer, each given the whole entity.
 */
using SyveVio.Dominio.Entidades.Cadastros;

namespace SyveVio.Dominio.Aplicacao.Processadores
{
    public interface IClienteProcessador
    {
        void Inserir(Cliente cliente);
        void Alterar(Cliente cliente);
        void Excluir(Cliente cliente);
    }
}
