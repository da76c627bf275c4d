using SyveVio.Dominio.Entidades.Logistica;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Logistica
{
    /// <summary>
    /// Maps a unit of measure to "unidade_medida". The screens read Casas_Decimais to tell
    /// whether a product is sold in fractions.
    /// </summary>
    public class LGT_Unidade_MedidaMap : ClassMap<LGT_Unidade_Medida>
    {
        public LGT_Unidade_MedidaMap()
        {
            Table("unidade_medida");
            Id(x => x.Id_Unidade_Medida, "id_unidade_medida").GeneratedBy.Native();
            Map(x => x.Sigla, "sigla").Length(20);
            Map(x => x.Nome, "nome").Length(80);
            Map(x => x.Casas_Decimais, "casas_decimais");
            Map(x => x.Unidade_Primaria, "unidade_primaria");
        }
    }
}
