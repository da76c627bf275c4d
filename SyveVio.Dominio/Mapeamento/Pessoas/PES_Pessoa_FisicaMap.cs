using FluentNHibernate.Mapping;
using SyveVio.Dominio.Entidades.Pessoas;

namespace SyveVio.Dominio.Mapeamento.Pessoas
{
    /// <summary>
    /// Maps the individual-person details of an entity to "pessoa_fisica". The row shares the
    /// key id_entidade with its "entidade" row, which PES_Entidade.PessoaFisica reads.
    /// </summary>
    public class PES_Pessoa_FisicaMap : ClassMap<PES_Pessoa_Fisica>
    {
        public PES_Pessoa_FisicaMap()
        {
            Table("pessoa_fisica");
            // Assigned: the caller copies the id of the entity saved first.
            Id(x => x.Id_Entidade, "id_entidade").GeneratedBy.Assigned();
            Map(x => x.Cpf, "cpf").Length(11);
            Map(x => x.Rg, "rg");
            Map(x => x.Data_Nascimento, "data_nascimento");
            Map(x => x.Sexo, "sexo");
            Map(x => x.Ie, "ie");
            Map(x => x.IndicadorIE, "indicador_ie");
            Map(x => x.NomeMae, "nome_mae");
            Map(x => x.NomePai, "nome_pai");
        }
    }
}
