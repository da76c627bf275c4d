/*
 * Maps the PES_Configuracao_Filial settings entity to the configuracao_filial table with
 * FluentNHibernate, one row per filial keyed by its id. The constructor only declares bindings,
 * which NHibernate reads when the session factory is built. Each property must exist on the
 * entity, and each column name must match the database. Besides the scalar settings, one
 * many-to-one link to a service document model is declared at the end.
 */
using System;
using FluentNHibernate.Mapping;
using SyveVio.Dominio.Entidade.Pessoas;

namespace SyveVio.Dominio.Mapeamento.Pessoas
{
    public class PES_Configuracao_FilialMap : ClassMap<PES_Configuracao_Filial>
    {
        public PES_Configuracao_FilialMap()
        {
            Table("configuracao_filial");
            // The key is Assigned, so NHibernate never generates it: the caller must set Id_Filial
            // before saving.
            Id(x => x.Id_Filial, "id_filial").GeneratedBy.Assigned();
            Map(x => x.Id_Endereco_Estoque_Vendas, "id_endereco_estoque_vendas");
            Map(x => x.Tipo_Preco_Venda, "tipo_preco_venda");
            Map(x => x.Codigo_Regime_Tributario, "codigo_regime_tributario");
            Map(x => x.Situacao_Tributaria_Pis, "situacao_tributaria_pis");
            // Precision 5 and scale 2 declare a numeric(5,2) column, so the largest value is
            // 999.99. The other rate columns below with the same precision and scale have the same
            // range.
            Map(x => x.Aliquota_Pis, "aliquota_pis").Precision(5).Scale(2);
            Map(x => x.Situacao_Tributaria_Cofins, "situacao_tributaria_cofins");
            Map(x => x.Aliquota_Cofins, "aliquota_cofins").Precision(5).Scale(2);
            Map(x => x.Alterna_Preco_Varejo_Atacado, "alterna_preco_varejo_atacado");
            Map(x => x.Horario_Verao_Ativado, "horario_verao_ativado");
            // Length sets the column size for schema generation and the parameter length
            // NHibernate sends, here 80 characters.
            Map(x => x.Mensagem_Cupom_Fiscal, "mensagem_cupom_fiscal").Length(80);
            Map(x => x.Id_Regra_Tributacao, "id_regra_tributacao");
            Map(x => x.Id_Situacao_Tributaria_Simples_Nacional, "id_situacao_tributaria_simples_nacional");
            Map(x => x.Aliquota_Icms_Simples_Nacional, "aliquota_icms_simples_nacional").Precision(5).Scale(2);
            Map(x => x.Tipo_Tef, "tipo_tef");
            Map(x => x.Cupom_Mania_Ativo, "cupom_mania_ativo");
            Map(x => x.Forcar_Identificacao_Cliente_Pdv, "forcar_identificacao_cliente_pdv");
            Map(x => x.Minas_Legal_Ativo, "minas_legal_ativo");
            Map(x => x.Cod_Regra_Inc_Tributaria, "cod_regra_inc_tributaria");
            Map(x => x.Cod_Metodo_Apropr_Credito, "cod_metodo_apropr_credito");
            Map(x => x.Cod_Tipo_Contrib_Apurada, "cod_tipo_contrib_apurada");
            Map(x => x.Cod_Criterio_Escrituracao, "cod_criterio_escrituracao");
            Map(x => x.Usar_Campo_Observacao, "usar_campo_observacao");
            Map(x => x.Texto_Campo_Observacao, "texto_campo_observacao").Length(500);
            Map(x => x.Tipo_Mensagem_Promocional, "tipo_mensagem_promocional");
            // This column name keeps mixed case unlike its neighbours, so on a case-sensitive
            // database it must match exactly.
            Map(x => x.ConcessaoCreditoDF, "ConcessaoCreditoDF");
            Map(x => x.Formato_Impressao, "formato_impressao");
            Map(x => x.Ambiente, "ambiente");
            Map(x => x.Arquivo_Certificado_Digital, "arquivo_certificado_digital").Length(255);
            Map(x => x.Senha_Certificado_Digital, "senha_certificado_digital").Length(80);
            // The property and column names differ: Versao_Layout_NFe is stored in the column
            // "versao".
            Map(x => x.Versao_Layout_NFe, "versao");
            // BinaryBlobType maps the byte array to a blob column rather than a fixed-size binary
            // one.
            Map(x => x.Imagem_Logo, "imagem_logo").CustomType<NHibernate.Type.BinaryBlobType>();
            // Default only sets the column default in a schema generated from this map. Inserts
            // made by NHibernate still write the property's current value.
            Map(x => x.Email_Automatico_NFe, "email_nfe_automatico").Default("True");
            // CustomSqlType("text") makes generated schema declare a text column, so no mapped
            // length limits this message. Its default is an empty string.
            Map(x => x.Mensagem_Padrao_Email_NFe, "texto_padrao_email_nfe").Default(String.Empty).CustomSqlType("text");
            Map(x => x.Texto_Observacao_Item_Icms_St, "texto_observacao_item_icms_st").Length(500);
            Map(x => x.Ambiente_Servico, "ambiente_servico");
            // The column is declared NOT NULL with true as its generated default, so a row must
            // always carry a value here.
            Map(x => x.Consultar_Num_Serie_PDV, "consultar_num_serie_pdv").Not.Nullable().Default("true"); ;
            Map(x => x.Enquadramento_Simples_Nacional, "enquadramento_simples_nacional");
            Map(x => x.Id_Local_Estoque_Consignacao, "id_local_estoque_consignacao");
            Map(x => x.Id_Local_Estoque_Loja_Virtual, "id_local_estoque_loja_virtual");
            Map(x => x.Id_Local_Estoque_Pedido_Venda, "id_local_estoque_pedido_venda");
            // The property name mentions Estoque but the column is id_local_ordem_servico, so
            // queries against the table must use the column name.
            Map(x => x.Id_Local_Estoque_Ordem_Servico, "id_local_ordem_servico");
            Map(x => x.Aliquota_Servico, "aliquota_servico").Precision(5).Scale(2);
            Map(x => x.URL_N49, "url_n49");
            Map(x => x.Merchant_ID, "merchant_id");
            // Token_Api_Ibpt is stored in the generic column "token".
            Map(x => x.Token_Api_Ibpt, "token");
            Map(x => x.Ultimo_NSU_NFe_Destinada, "ultimo_nsu_nfe_destinada");
            
            Map(x => x.Token_Api_Umovme, "token_api_umovme").Length(200);
            Map(x => x.Url_Api_Umovme, "url_api_umovme ").Length(200);
            Map(x => x.Integrar_Forca_Vendas, "integrar_forca_vendas ").Length(200);

            Map(x => x.Controlar_Estoque_PDV, "").Not.Nullable().Default("True");
            Map(x => x.Login_Inicial, "").Not.Nullable().Default("False");
            // The table-service flags from here on are NOT NULL with False as the generated
            // default.
            Map(x => x.Habilitar_Controle_Mesas, "habilitar_controle_mesas").Not.Nullable().Default("False");
            // Precision 7 and scale 4 give numeric(7,4), up to 999.9999. For example, a 10.5
            // percent service rate is stored as 10.5000.
            Map(x => x.Percentual_Taxa_Servico, "percentual_taxa_servico").Precision(7).Scale(4);
            Map(x => x.Gerar_Numero_Comandas, "gerar_numero_comandas").Not.Nullable().Default("False");
            Map(x => x.Imprimir_Fechamento_Concluir, "imprimir_fechamento_concluir").Not.Nullable().Default("False");
            Map(x => x.Numero_Maximo_Comanda, "numero_maximo_comanda");
            Map(x => x.Local_Entrega_Automatico_Delivery, "local_entrega_automatico_delivery");
            Map(x => x.Imprimir_Delivery_Fechamento, "imprimir_delivery_fechamento").Not.Nullable().Default("False");

            // Many-to-one: id_modelo_documento_servico holds the id of the referenced model. Since
            // it is not marked Not.Nullable, a configuration may have no model.
            References(x => x.ModeloDocumentoServico, "id_modelo_documento_servico");
        }
    }
}
