using SyveVio.Dominio.Entidades.Sistema;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Sistema
{
    /// <summary>
    /// Maps a printer to "impressoras". Sectors, hierarchy nodes and user printers point here
    /// through id_impressora.
    /// </summary>
    public class SIS_ImpressorasMap : ClassMap<SIS_Impressoras>
    {
        public SIS_ImpressorasMap()
        {
            this.Table("impressoras");
            this.Id(x => x.Id_Impressora, "id_impressora").GeneratedBy.Native();
            this.Map(x => x.Descricao, "descricao");
            // The queue name the print jobs are sent to.
            this.Map(x => x.Nome_Impressora, "nome_impressora");
            this.Map(x => x.Porta, "porta");
            this.Map(x => x.Endereco_Rede, "endereco_rede");
            this.Map(x => x.Tipo_Comunicacao, "tipo_comunicacao");
            this.Map(x => x.Modelo_Impressora, "modelo_impressora");
            this.Map(x => x.Principal, "principal");
        }
    }
}
