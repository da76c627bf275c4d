using SyveVio.Dominio.Entidades.Logistica;
using static SyveVio.Dominio.Entidades.Enumerados;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Logistica
{
    /// <summary>
    /// Maps the card operator used by sales to table operadora_cartao, the same table
    /// FIN_Operadora_CartaoMap maps. The shared columns are written as in that map, and Ativa and
    /// Padrao are added.
    /// </summary>
    public class PDV_Operadora_CartaoMap : ClassMap<PDV_Operadora_Cartao>
    {
        public PDV_Operadora_CartaoMap()
        {
            Table("operadora_cartao");
            Id(x => x.Id_Operadora_Cartao, "id_operadora_cartao").GeneratedBy.Native();

            Map(x => x.Nome, "nome").Length(30);
            Map(x => x.Nome_Rede, "nome_rede").Length(20);
            // 0 is credit and 1 is debit for the order screen's lists.
            Map(x => x.Tipo_Transacao, "tipo_transacao");
            Map(x => x.Quantidade_Dias_Primeiro_Venc, "quantidade_dias_primeiro_venc");
            Map(x => x.Taxa_Adm_Operadora, "taxa_adm_operadora").Precision(12).Scale(2);
            // Stored as a number, as FIN_Operadora_CartaoMap stores the same column.
            Map(x => x.Tipo_Utilizacao, "tipo_utilizacao").CustomType<TipoUtilizacaoOperadoraCartao>().Nullable();
            Map(x => x.Codigo_Nota_Fiscal, "codigo_nota_fiscal");
            Map(x => x.Ativa, "ativa");
            Map(x => x.Padrao, "padrao");
        }
    }
}
