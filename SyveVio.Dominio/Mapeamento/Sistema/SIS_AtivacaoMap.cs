using SyveVio.Dominio.Entidades.Sistema;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Sistema
{
    /// <summary>
    /// Maps the stored activation code to "ativacao". The licence screens keep a single row
    /// here, deleting the old one before saving a new one.
    /// </summary>
    public class SIS_AtivacaoMap : ClassMap<SIS_Ativacao>
    {
        public SIS_AtivacaoMap()
        {
            this.Table("ativacao");
            this.Id(x => x.Id_Ativacao, "id_ativacao").GeneratedBy.Native();
            // The encrypted code has no fixed size.
            this.Map(x => x.Codigo_Ativacao, "codigo_ativacao").Length(int.MaxValue);
        }
    }
}
