/*
 * Maps sales-order payments to the pagamento_pedido_venda table. Each payment belongs to one order
 * through id_pedido_venda. The order's PagamentosPedidoVenda collection is inverse on that column,
 * so this side writes it.
 */
namespace SyveVio.Dominio.Mapeamento.Comercial
{
    using SyveVio.Dominio.Entidade.Comercial;
    using static SyveVio.Dominio.Entidades.Enumerados;
    using SyveVio.Dominio.Entidades.Logistica;
    using FluentNHibernate.Mapping;

    public class COM_Pagamento_Pedido_VendaMap : ClassMap<COM_Pagamento_Pedido_Venda>
    {
        public COM_Pagamento_Pedido_VendaMap()
        {
            this.Table("pagamento_pedido_venda");

            this.Id(x => x.Id_Pagamento_Pedido_Venda).Column("id_pagamento_pedido_venda").GeneratedBy.Native();

            this.Map(x => x.Indicador_Forma_Pagamento).Not.Nullable().Column("indicador_pagamento");
            // Meio_Pagamento is required and converted through the MeioPagamento custom type;
            // Tipo_Integracao below uses a custom type too but may be null.
            this.Map(x => x.Meio_Pagamento).Not.Nullable().CustomType<MeioPagamento>().Column("meio_pagamento");
            this.Map(x => x.Valor_Pagamento).Column("valor_pagamento");            
            this.Map(x => x.Tipo_Integracao).Column("tipo_integracao").CustomType<TipoIntegracaoPagamento>().Nullable();            
            this.Map(x => x.Cnpj_Credenciadora_Cartao).Column("cnpj_credenciadora_cartao");
            this.Map(x => x.Codigo_Autorizacao).Column("codigo_autorizacao");
            this.Map(x => x.Gerar_Fatura_Nf).Column("gerar_fatura_nf");
            this.Map(x => x.Data_Vencimento).Column("data_vencimento");            
            this.Map(x => x.Pago).Column("pago");

            // Because the order's collection is inverse, a payment gets its order id only if
            // Pedido_Venda is set here, and the column rejects null.
            this.References(x => x.Pedido_Venda).Column("id_pedido_venda").Not.Nullable();
            this.References(x => x.Operadora_Cartao).Column("id_operadora_cartao");

        }
    }
}
