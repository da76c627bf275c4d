/*
 * Maps a sales order to the pedido_venda table, with freight, expected dates, status, a copy of
 * the quoted customer's data, cancellation and integration columns. Links to customer, carrier,
 * representative, users, branch, stock reservation document and virtual store are many-to-one
 * references. Six child collections hang off id_pedido_venda. The children hold that foreign key,
 * so saving an order cascades to them, but each child must point back to the order.
 */
namespace SyveVio.Dominio.Mapeamento.Comercial
{
    using SyveVio.Dominio.Entidade.Comercial;
    using SyveVio.Dominio.Entidades.Logistica;
    using SyveVio.Dominio.Entidades.Pessoas;
    using SyveVio.Dominio.Entidades.Sistema;
    using FluentNHibernate.Mapping;

    public class COM_Pedido_VendaMap : ClassMap<COM_Pedido_Venda>
    {
        public COM_Pedido_VendaMap()
        {
            this.Table("pedido_venda");
            // Native leaves key generation to the database dialect's own mechanism.
            this.Id(x => x.Id_Pedido_Venda).GeneratedBy.Native().Column("id_pedido_venda");            
            
            this.Map(x => x.Tipo_Frete).Not.Nullable().Column("tipo_frete");
            // Precision 12 with scale 2 allows ten digits before the point, so the largest freight
            // is 9999999999.99.
            this.Map(x => x.Valor_Frete).Not.Nullable().Precision(12).Scale(2).Column("valor_frete");
            this.Map(x => x.Codigo_Pedido_Cliente).Length(20).Column("codigo_pedido_cliente");
            this.Map(x => x.Data_Previsao_Entrega_Inicial).Not.Nullable().Column("data_previsao_entrega_inicial");
            this.Map(x => x.Data_Previsao_Entrega_Final).Not.Nullable().Column("data_previsao_entrega_final");            
            this.Map(x => x.Data_Previsao_Faturamento).Not.Nullable().Column("data_previsao_faturamento");
            // Observacao is required, so an order with no note must store an empty string rather
            // than null.
            this.Map(x => x.Observacao).Not.Nullable().Length(512).Column("observacao");
            this.Map(x => x.Situacao).Not.Nullable().Column("situacao");
            this.Map(x => x.Data_Hora_Geracao).Not.Nullable().Column("data_hora_geracao");            
            this.Map(x => x.Data_Hora_Englobamento).Column("data_hora_englobamento");
            // Id_Englobamento is a plain number rather than a reference, so no linked entity is
            // loaded for it.
            this.Map(x => x.Id_Englobamento).Column("id_englobamento");
            this.Map(x => x.Operacao).Not.Nullable().Column("operacao");            

            // The *_Cliente_Orcamento fields keep customer data on the order itself, apart from
            // the Entidade_Cliente reference; all of them are required except the city id and
            // mobile number.
            this.Map(x => x.Nome_Cliente_Orcamento).Not.Nullable().Length(80).Column("nome_cliente_orcamento");
            this.Map(x => x.Nome_Contato_Cliente_Orcamento).Not.Nullable().Length(40).Column("nome_contato_cliente_orcamento");
            // Length 11 fits a CPF as bare digits, e.g. 12345678901; the punctuated form
            // 123.456.789-01 has 14 characters and would not fit.
            this.Map(x => x.Cpf_Cliente_Orcamento).Not.Nullable().Length(11).Column("cpf_cliente_orcamento");
            this.Map(x => x.Cnpj_Cliente_Orcamento).Not.Nullable().Length(14).Column("cnpj_cliente_orcamento");
            this.Map(x => x.Ie_Cliente_Orcamento).Not.Nullable().Length(14).Column("ie_cliente_orcamento");
            this.Map(x => x.Logradouro_Cliente_Orcamento).Not.Nullable().Length(80).Column("logradouro_cliente_orcamento");
            this.Map(x => x.Numero_Endereco_Cliente_Orcamento).Not.Nullable().Length(7).Column("numero_endereco_cliente_orcamento");
            this.Map(x => x.Bairro_Cliente_Orcamento).Not.Nullable().Length(80).Column("bairro_cliente_orcamento");
            this.Map(x => x.Complemento_Cliente_Orcamento).Not.Nullable().Length(80).Column("complemento_cliente_orcamento");
            this.Map(x => x.Cep_Cliente_Orcamento).Not.Nullable().Length(8).Column("cep_cliente_orcamento");
            this.Map(x => x.Id_Cidade_Cliente_Orcamento).Column("id_cidade_cliente_orcamento");
            this.Map(x => x.Fone_Ddd_Cliente_Orcamento).Not.Nullable().Length(2).Column("fone_ddd_cliente_orcamento");
            // The landline number allows 8 characters, while the mobile number below allows 18 and
            // may be null.
            this.Map(x => x.Fone_Numero_Cliente_Orcamento).Not.Nullable().Length(8).Column("fone_numero_cliente_orcamento");
            this.Map(x => x.Celular_Ddd_Cliente_Orcamento).Not.Nullable().Length(2).Column("celular_ddd_cliente_orcamento");
            this.Map(x => x.Celular_Numero_Cliente_Orcamento).Length(18).Column("celular_numero_cliente_orcamento");
            this.Map(x => x.Email_Cliente_Orcamento).Not.Nullable().Length(80).Column("email_cliente_orcamento");
            this.Map(x => x.Data_Validade_Orcamento).Column("data_validade_orcamento");

            this.Map(x => x.Nsu).Not.Nullable().Column("nsu");
            this.Map(x => x.Id_Tabela_Preco).Column("id_tabela_preco");
            // An MD5 digest written as hexadecimal is exactly 32 characters, which matches this
            // length.
            this.Map(x => x.Hash_Md5).Not.Nullable().Length(32).Column("hash_md5");
            this.Map(x => x.Situacao_Impressao).Not.Nullable().Column("situacao_impressao");
            this.Map(x => x.Situacao_Cancelamento).Not.Nullable().Column("situacao_cancelamento");
            this.Map(x => x.Motivo_Cancelamento).Length(255).Column("motivo_cancelamento");



            this.Map(x => x.Exportado_Modamix).Column("exportado_modamix");
            this.Map(x => x.Codigo_Loja_Virtual).Column("codigo_loja_virtual");
            this.Map(x => x.Id_Local_Estoque).Column("id_local_estoque");
            this.Map(x => x.Origem_Pedido_Venda).Column("origem_pedido_venda");
            this.Map(x => x.Codigo_Integracao_uMovme).Column("codigo_integracao_umovme");
            this.Map(x => x.Cliente_Consumidor_Final).Column("cliente_consumidor_final");
            this.Map(x => x.Situacao_Entrega).Column("situacao_entrega").Nullable();
            // Entidade_Cliente may be null, so an order can carry only the copied customer data
            // above.
            this.References(x => x.Entidade_Cliente).Column("id_entidade_cliente");
            this.References(x => x.Entidade_Transportadora).Column("id_entidade_transportadora");
            this.References(x => x.Representante).Column("id_representante");
            // Only the generating user and the selling branch are required references.
            this.References(x => x.Usuario_Geracao).Not.Nullable().Column("id_usuario_geracao");
            this.References(x => x.Usuario_Englobamento).Column("id_usuario_englobamento");
            this.References(x => x.Usuario_Vendedor).Column("id_usuario_vendedor");
            this.References(x => x.Filial_Venda).Not.Nullable().Column("id_filial_venda");
            // Documento_Estoque_Reserva is stored in id_documento_estoque, a column name that
            // differs from the property.
            this.References(x => x.Documento_Estoque_Reserva).Column("id_documento_estoque");
            this.References(x => x.Loja_Virtual).Column("id_loja_virtual");

            // Each collection is Inverse, so the child's own Pedido_Venda reference writes
            // id_pedido_venda. AllDeleteOrphan saves and deletes children along with the order,
            // and deletes a child that is removed from the collection. KeyColumns.Add here and
            // KeyColumn below set the same single key.
            this.HasMany(x => x.ItensPedidoVenda).KeyColumns.Add("id_pedido_venda").Cascade.AllDeleteOrphan().Inverse();
            this.HasMany(x => x.GradePedidoVenda).KeyColumn("id_pedido_venda").Cascade.AllDeleteOrphan().Inverse();
            this.HasMany(x => x.DatasPagamentoPedidoVenda).KeyColumn("id_pedido_venda").Cascade.AllDeleteOrphan().Inverse();
            this.HasMany(x => x.NotasFiscaisPedidoVenda).KeyColumn("id_pedido_venda").Cascade.AllDeleteOrphan().Inverse();
            this.HasMany(x => x.OperacoesPdvPedidoVenda).KeyColumn("id_pedido_venda").Cascade.AllDeleteOrphan().Inverse();
            // Payments map back through COM_Pagamento_Pedido_VendaMap, whose required Pedido_Venda
            // reference uses this same column.
            this.HasMany(x => x.PagamentosPedidoVenda).KeyColumn("id_pedido_venda").Cascade.AllDeleteOrphan().Inverse();
        }
    }
}
