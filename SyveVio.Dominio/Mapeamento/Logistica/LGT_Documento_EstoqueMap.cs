using SyveVio.Dominio.Entidades.Logistica;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Logistica
{
    /// <summary>
    /// Maps a stock movement document to "documento_estoque". Sales orders point here through
    /// id_documento_estoque for their stock reservation.
    /// </summary>
    public class LGT_Documento_EstoqueMap : ClassMap<LGT_Documento_Estoque>
    {
        public LGT_Documento_EstoqueMap()
        {
            Table("documento_estoque");
            Id(x => x.Id_Documento_Estoque, "id_documento_estoque").GeneratedBy.Native();
            Map(x => x.Id_Cme, "id_cme");
            Map(x => x.Id_Filial, "id_filial");
            Map(x => x.Id_Local_Estoque, "id_local_estoque");
            Map(x => x.Data_Hora_Geracao, "data_hora_geracao");
            Map(x => x.Estornado, "estornado");
            Map(x => x.Data_Hora_Estorno, "data_hora_estorno");
            Map(x => x.Historico, "historico");
            Map(x => x.Observacao, "observacao");
            Map(x => x.Operacao, "operacao");
            Map(x => x.Id_Documento_Estoque_Estorno, "id_documento_estoque_estorno");
            Map(x => x.Id_Documento_Estoque_Contrapartida, "id_documento_estoque_contrapartida");
            Map(x => x.Motivo_Estorno, "motivo_estorno");
            Map(x => x.Situacao_Replicacao_Multiloja, "situacao_replicacao_multiloja");
            Map(x => x.Id_Local_Estoque_Contrapartida, "id_local_estoque_contrapartida");

            References(x => x.Usuario_Geracao, "id_usuario_geracao");
            References(x => x.Usuario_Estorno, "id_usuario_estorno");

            // Items are saved and deleted with the document. Inverse leaves each item to write
            // id_documento_estoque, which AdicionarItemDocumentoEstoque sets.
            HasMany(x => x.ItensDocumentoEstoque).KeyColumn("id_documento_estoque")
                .Cascade.AllDeleteOrphan().Inverse();
        }
    }
}
