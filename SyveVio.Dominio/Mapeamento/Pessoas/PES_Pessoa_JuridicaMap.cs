using FluentNHibernate.Mapping;
using SyveVio.Dominio.Entidades.Pessoas;

namespace SyveVio.Dominio.Mapeamento.Pessoas
{
    /// <summary>
    /// Maps the company-person details of an entity to "pessoa_juridica". The row shares the
    /// key id_entidade with its "entidade" row, which PES_Entidade.PessoaJuridica reads.
    /// </summary>
    public class PES_Pessoa_JuridicaMap : ClassMap<PES_Pessoa_Juridica>
    {
        public PES_Pessoa_JuridicaMap()
        {
            Table("pessoa_juridica");
            // Assigned: the caller copies the id of the entity saved first.
            Id(x => x.Id_Entidade, "id_entidade").GeneratedBy.Assigned();
            Map(x => x.Cnpj, "cnpj").Length(14);
            Map(x => x.Ie, "ie");
            Map(x => x.Nome_Fantasia, "nome_fantasia").Length(80);
            Map(x => x.Suframa, "suframa");
            Map(x => x.IndicadorIE, "indicador_ie");
        }
    }
}
