using SyveVio.Infraestrutura.Repositorios.Relatorio;
using ParametrosRelatorio = SyveVio.Dominio.Entidades.Relatorio.ParametrosRelatorio.ParametrosRelatorio;

namespace SyveVio.Dominio.Aplicacao.Processadores
{
    /// <summary>
    /// Inserir and Alterar both call SaveOrUpdate, so NHibernate chooses insert or update from the
    /// entity's identifier, not from the method called.
    /// </summary>
    public class ParametrosRelatorioProcessador
    {
        readonly RepositorioParametrosRelatorio _repositorio = new RepositorioParametrosRelatorio();

        public void Inserir(ParametrosRelatorio parametrosRelatorio)
        {
            _repositorio.Salvar(parametrosRelatorio);
        }

        public void Alterar(ParametrosRelatorio parametrosRelatorio)
        {
            _repositorio.Salvar(parametrosRelatorio);
        }
    }
}
