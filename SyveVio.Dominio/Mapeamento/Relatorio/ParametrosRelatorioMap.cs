/*
 * Maps report parameters to "parametros_relatorio" with a native key; the chosen branches and
 * point-of-sale groups are kept as plain id lists in two link tables keyed by
 * id_parametros_relatorio.
 */
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Relatorio
{
    public class ParametrosRelatorioMap : ClassMap<Entidades.Relatorio.ParametrosRelatorio.ParametrosRelatorio>
    {
        public ParametrosRelatorioMap()
        {
            Table("parametros_relatorio");
            Id(x => x.Id, "id_parametros_relatorio").GeneratedBy.Native();
            HasMany(x => x.Filiais).Table("parametros_relatorio_filial").KeyColumn("id_parametros_relatorio").Element("id_filial");
            HasMany(x => x.PontosVenda).Table("parametros_relatorio_ponto_venda").KeyColumn("id_parametros_relatorio").Element("id_ponto_venda_grupo");
        }
    }
}
