/*
 * Maps the pre-sale header to pre_venda with its creation, alteration, cancellation and conclusion
 * data, the client, an optional mesa and the service charge fields. Items belong to the header
 * through a cascading inverse collection keyed on id_pre_venda.
 */
using SyveVio.Dominio.Entidade.Comercial;
using SyveVio.Dominio.Entidades.Comercial;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidades.Sistema;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Comercial
{
    /// <summary>
    /// Classe de mapeamento do cabeçalho da pré venda
    /// </summary>
    public class COM_Pre_VendaMap : ClassMap<COM_Pre_Venda>
    {
        /// <summary>
        /// Construtor da classe de mapeamento
        /// </summary>
        public COM_Pre_VendaMap()
        {
            Table("pre_venda");
            Id(x => x.Id_Pre_Venda, "id_pre_venda").GeneratedBy.Native();
            Map(x => x.Data_Hora_Cadastro, "data_hora_cadastro").Not.Nullable();
            Map(x => x.Data_Hora_Alteracao, "data_hora_alteracao");
            Map(x => x.Situacao, "situacao").Not.Nullable();
            Map(x => x.Nsu, "nsu");
            Map(x => x.Codigo_Localizador, "codigo_localizador").Length(20).Not.Nullable();
            Map(x => x.Data_Hora_Cancelamento, "data_hora_cancelamento");
            Map(x => x.Data_Hora_Conclusao, "data_hora_conclusao");
            // Fourteen characters hold an unformatted CNPJ, and an 11-digit CPF also fits.
            Map(x => x.Cpf_Cnpj_Entidade_Cliente, "cpf_cnpj_entidade_cliente").Length(14).Not.Nullable();
            Map(x => x.Situacao_Replicacao_Multiloja, "situacao_replicacao_multiloja").Not.Nullable();
            // The price table is kept as a raw id rather than a References, so no price table
            // entity is loaded with the pre-sale.
            Map(x => x.Id_Tabela_Preco, "id_tabela_preco");
            Map(x => x.Nome_Lugar, "nome_lugar").Length(100);
            Map(x => x.Entregue, "entregue").Default("True").Not.Nullable();
            // The default string is computed once, when this map is built, in dd/MM/yyyy HH:mm:ss
            // form, and only takes effect through the generated schema.
            Map(x => x.Data_Final_Entrega, "data_final_entrega").Default(System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
            Map(x => x.Percentual_Taxa_Servico, "percentual_taxa_servico").Nullable();
            Map(x => x.Valor_Taxa_Servico, "valor_taxa_servico").Nullable();
            Map(x => x.Observacoes, "observacoes");

            References(x => x.Filial, "id_filial").Not.Nullable();
            References(x => x.Usuario_Cadastro, "id_usuario_cadastro").Not.Nullable();
            References(x => x.Entidade_Cliente, "id_entidade_cliente");
            References(x => x.Usuario_Cancelamento, "id_usuario_cancelamento");
            References(x => x.Usuario_Alteracao, "id_usuario_alteracao");
            References(x => x.Mesa, "id_mesa");

            // Inverse lets each item write id_pre_venda itself. AllDeleteOrphan saves and deletes
            // items with the header and deletes any item removed from the list.
            HasMany(x => x.ItensPreVenda).KeyColumn("id_pre_venda").Cascade.AllDeleteOrphan()
                .Inverse();
        }
    }
}
