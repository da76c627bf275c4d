/*
 * Maps the IPI situation entity to situacao_tributaria_ipi with a required 3-character code and a
 * 120-character name. The Assigned key means Id_Situacao_Tributaria_Ipi must be filled in by code
 * before the row is saved.
 */
using SyveVio.Dominio.Entidade.Fiscal;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Fiscal
{
    public class FIS_Situacao_Tributaria_IpiMap : ClassMap<FIS_Situacao_Tributaria_Ipi>
    {
        public FIS_Situacao_Tributaria_IpiMap()
        {
            Table("situacao_tributaria_ipi");

            Id(x => x.Id_Situacao_Tributaria_Ipi, "id_situacao_tributaria_ipi").GeneratedBy.Assigned();

            Map(x => x.Codigo_Situacao_Tributaria_Ipi, "codigo_situacao_tributaria_ipi").Length(3).Not.Nullable();
            Map(x => x.Nome, "nome").Length(120).Not.Nullable();
        }
    }
}
