/*
 * Maps the card operator entity to the operadora_cartao table through FluentNHibernate, setting
 * column names, text lengths, required columns and a many-to-one link to PES_Entidade through the
 * id_entidade column.
 */
using SyveVio.Dominio.Entidade.Fiscal;
using static SyveVio.Dominio.Entidades.Enumerados;
using SyveVio.Dominio.Entidades.Pessoas;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Comercial
{
    public class FIN_Operadora_CartaoMap : ClassMap<FIN_Operadora_Cartao>
    {
        public FIN_Operadora_CartaoMap()
        {
            Table("operadora_cartao");

            // Native leaves key generation to the database's own strategy, such as an identity or
            // sequence, so the id is set on insert.
            Id(x => x.Id_Operadora_Cartao, "id_operadora_cartao")
                .GeneratedBy.Native();

            Map(x => x.Nome, "nome")
                .Length(30)
                .Not.Nullable();

            Map(x => x.Nome_Rede, "nome_rede")
                .Length(20)
                .Not.Nullable();

            Map(x => x.Tipo_Transacao, "tipo_transacao")
                .Not.Nullable();

            Map(x => x.Quantidade_Dias_Primeiro_Venc, "quantidade_dias_primeiro_venc");
            // Precision 12 with scale 2 keeps up to ten integer digits and two decimals, so a rate
            // of 2.5 is stored as 2.50.
            Map(x => x.Taxa_Adm_Operadora, "taxa_adm_operadora")
                .Precision(12)
                .Scale(2);
            Map(x => x.Tipo_Utilizacao, "tipo_utilizacao")
                .CustomType<TipoUtilizacaoOperadoraCartao>()
                .Nullable();
            Map(x => x.Codigo_Nota_Fiscal, "codigo_nota_fiscal");

            // Relacionamentos
            References<PES_Entidade>(x => x.Entidade, "id_entidade");
        }
    }
}
