/*
 * Tells NHibernate, through FluentNHibernate, how a fiscal note entity is stored in the
 * nota_fiscal table, giving each property's column, decimal precision, string length and whether
 * it is required. The constructor declares plain columns first, then many-to-one links to other
 * entities by foreign key, then three child collections keyed on id_nota_fiscal. Because those
 * collections are inverse and cascading, saving or deleting a note also saves or deletes its
 * children, while each child's own row carries the link.
 */
using System;
using FluentNHibernate.Mapping;
using SyveVio.Dominio.Entidade.Fiscal;
using SyveVio.Dominio.Entidade.Comercial;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidades.Sistema;
using SyveVio.Dominio.Entidades;
using static SyveVio.Dominio.Entidades.Enumerados;

namespace SyveVio.Dominio.Mapeamento.Fiscal
{
    public class FIS_Nota_FiscalMap : ClassMap<FIS_Nota_Fiscal>
    {
        public FIS_Nota_FiscalMap()
        {
            // Native lets the database dialect pick how new ids are made, such as an identity
            // column or a sequence, so Id_Nota_Fiscal gets its value when the note is saved.
            Table("nota_fiscal"); Id(x => x.Id_Nota_Fiscal, "id_nota_fiscal").GeneratedBy.Native();
            // Not.Nullable marks the column as required, so NHibernate's nullability check refuses
            // a null here and a schema generated from this mapping declares the column NOT NULL.
            Map(x => x.Operacao, "operacao").Not.Nullable();
            Map(x => x.Indicacao_Emitente, "indicacao_emitente").Not.Nullable();
            Map(x => x.Id_Modelo_Documento_Fiscal, "id_modelo_documento_fiscal").Not.Nullable();
            Map(x => x.Id_Situacao_Documento_Fiscal, "id_situacao_documento_fiscal").Not.Nullable();
            Map(x => x.Numero_Documento_Fiscal, "numero_documento_fiscal").Not.Nullable();
            Map(x => x.Data_Hora_Emissao, "data_hora_emissao").Not.Nullable();
            Map(x => x.Data_Entrada_Saida, "data_entrada_saida").Not.Nullable();
            // Precision 12 with scale 2 allows 10 digits before the point and 2 after, so the
            // largest amount is 9999999999.99; every money column down to Valor_Ipi uses the same
            // pair.
            Map(x => x.Valor_Total, "valor_total").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Valor_Total_Desconto, "valor_total_desconto").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Valor_Total_Itens, "valor_total_itens").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Tipo_Frete, "tipo_frete").Not.Nullable();
            Map(x => x.Valor_Frete, "valor_frete").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Valor_Seguro, "valor_seguro").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Valor_Despesas_Acessorias, "valor_despesas_acessorias").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Valor_Base_Calculo_Icms, "valor_base_calculo_icms").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Valor_Icms, "valor_icms").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Valor_Base_Calculo_Icms_St, "valor_base_calculo_icms_st").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Valor_Icms_St, "valor_icms_st").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Valor_Ipi, "valor_ipi").Precision(12).Scale(2).Not.Nullable();
            // Explicitly nullable, unlike the emission and entry or exit dates, so a row can be
            // stored with no cancellation time.
            Map(x => x.Data_Hora_Cancelamento, "data_hora_cancelamento").Nullable();
            // Columns without Not.Nullable, such as this one, accept null in the mapping.
            Map(x => x.Nsu, "nsu");
            Map(x => x.DescricaoNOP, "descricao_nop").Length(60);
            Map(x => x.Logradouro, "logradouro").Length(80);
            Map(x => x.Numero_Endereco, "numero_endereco").Length(60);
            Map(x => x.Complemento, "complemento").Length(60);
            Map(x => x.Bairro, "bairro").Length(80);
            Map(x => x.Cep, "cep").Length(8);
            Map(x => x.Id_Cidade, "id_cidade");
            Map(x => x.Fone_Ddd, "fone_ddd").Length(3);
            Map(x => x.Fone_Numero, "fone_numero").Length(10);
            Map(x => x.Quantidade, "quantidade").Not.Nullable();
            Map(x => x.Especie, "especie").Length(60);
            Map(x => x.Marca, "marca").Length(60);
            Map(x => x.Numero, "numero").Length(60);
            // Precision 9 with scale 3 leaves 6 digits before the point and 3 after, so weights go
            // up to 999999.999.
            Map(x => x.Peso_Bruto, "peso_bruto").Precision(9).Scale(3).Not.Nullable();
            Map(x => x.Peso_Liquido, "peso_liquido").Precision(9).Scale(3).Not.Nullable();
            Map(x => x.Placa_Veiculo, "placa_veiculo").Length(8);
            Map(x => x.Uf_Placa_Veiculo, "uf_placa_veiculo").Length(2);
            Map(x => x.Id_Local_Estoque, "id_local_estoque").Not.Nullable();
            Map(x => x.Id_Nfe_Unife, "id_nfe_unife");
            Map(x => x.Id_Lote_Unife, "id_lote_unife");
            Map(x => x.Protocolo_Autorizacao_Nfe, "protocolo_autorizacao_nfe").Length(15);
            Map(x => x.Protocolo_Cancelamento_Nfe, "protocolo_cancelamento_nfe").Length(15);
            Map(x => x.Status_Nfe, "status_nfe");
            Map(x => x.Motivo_Cancelamento, "motivo_cancelamento").Length(40);
            // Required and limited to 4 and 3 characters, so a note without series and subseries
            // values cannot be saved.
            Map(x => x.Serie_Documento_Fiscal_Terceiros, "serie_documento_fiscal_terceiros").Length(4).Not.Nullable();
            Map(x => x.Subserie_Documento_Fiscal_Terceiros, "subserie_documento_fiscal_terceiros").Length(3).Not.Nullable();
            Map(x => x.Id_Nop_Cabecalho, "id_nop_cabecalho");
            Map(x => x.Id_Situacao_Tributaria_Icms_Cabecalho, "id_situacao_tributaria_icms_cabecalho");
            // Both keys are required and sized 47 characters, so a note must carry a non-null
            // Chave_Documento_Fiscal_Referencia even when it refers to no other document.
            Map(x => x.Chave_Documento_Fiscal, "chave_documento_fiscal").Length(47).Not.Nullable();
            Map(x => x.Chave_Documento_Fiscal_Referencia, "chave_documento_fiscal_referencia").Length(47).Not.Nullable();
            Map(x => x.Tipo_Conhecimento_Transporte, "tipo_conhecimento_transporte");
            Map(x => x.Tipo_Pagamento, "tipo_pagamento").Not.Nullable();
            Map(x => x.Situacao_Registro, "situacao_registro");
            Map(x => x.Situacao_Replicacao_Multiloja, "situacao_replicacao_multiloja").Not.Nullable();
            Map(x => x.Tipo_Emissao, "tipo_emissao").Not.Nullable();
            Map(x => x.NFe_Cod_Motivo, "nfe_cod_motivo").Length(50);
            Map(x => x.NFe_Motivo, "nfe_motivo").Length(255);
            Map(x => x.Id_GRS_NFE, "id_grs_nfe");
            Map(x => x.Texto_Carta_Correcao, "texto_carta_correcao").Length(1000);
            Map(x => x.Id_Operacao_PDV, "id_operacao_pdv");
            Map(x => x.Id_Pedido_Venda, "id_pedido_venda");
            Map(x => x.Id_Devolucao_Venda, "id_devolucao_venda");
            Map(x => x.Id_Ordem_Servico, "id_ordem_servico");
            Map(x => x.Id_Comanda, "id_comanda");
            Map(x => x.Id_Consignacao_Venda, "id_consignacao_venda");
            Map(x => x.ConsumidorFinal, "consumidor_final");
            Map(x => x.Tipo_Origem_Emissao, "tipo_origem_emissao");
            Map(x => x.Gerar_Integracao_Financeiro, "gerar_integracao_financeiro");
            Map(x => x.Hash_Md5, "hash_md5");
            Map(x => x.Indicador_Presenca, "indicador_presenca");
            // CustomType with the enum type stores Tipo_Nota_Fiscal by its numeric value instead
            // of by enum name, and Nullable lets the column stay empty.
            Map(x => x.Tipo_Nota_Fiscal, "tipo_nota_fiscal").CustomType<TipoOperacaoNotaFiscal>().Nullable();
            Map(x => x.Referenciada_ECF_Modelo_Documento, "referenciada_ecf_modelo_documento").Length(2);
            Map(x => x.Referenciada_ECF_Numero_Sequencial, "referenciada_ecf_numero_sequencial");
            Map(x => x.Referenciada_ECF_Coo_Cupom, "referenciada_ecf_coo_cupom");

            Map(x => x.Referenciada_NFP_Modelo_Documento, "referenciada_nfp_modelo_documento").Length(2);
            // Property and column names differ here: Referenciada_NFP_CNPJ lives in
            // referenciada_nfp_cnpj_cpf, up to 14 characters, so raw SQL must use the column name.
            Map(x => x.Referenciada_NFP_CNPJ, "referenciada_nfp_cnpj_cpf").Length(14);
            Map(x => x.Referenciada_NFP_Ie, "referenciada_nfp_ie").Length(15);
            Map(x => x.Referenciada_NFP_Serie, "referenciada_nfp_serie");
            Map(x => x.Referenciada_NFP_Codigo_UF, "referenciada_nfp_codigo_uf");
            Map(x => x.Referenciada_NFP_Numero_NF, "referenciada_nfp_numero_nf");
            Map(x => x.Referenciada_NFP_Data_Emissao, "referenciada_nfp_data_emissao");

            // References maps a many-to-one link that stores only the foreign key on this row and
            // loads the linked entity from its own table; this one may be null.
            References(x => x.Serie_Documento_Fiscal, "id_serie_documento_fiscal");
            // Issuing user and filial are required links and must be set before the note is saved.
            References(x => x.Usuario_Emissao, "id_usuario_emissao").Not.Nullable();
            References(x => x.Usuario_Vendedor, "id_usuario_vendedor");
            References(x => x.Usuario_Cancelamento, "id_usuario_cancelamento");
            References(x => x.Filial, "id_filial").Not.Nullable();
            References(x => x.Entidade, "id_entidade");
            References(x => x.Entidade_Transportadora, "id_entidade_transportadora");
            References(x => x.Tabela_Preco, "id_tabela_preco");

            // Inverse leaves the link to each item's own mapping of id_nota_fiscal, so an item
            // added here must also point back to this note. AllDeleteOrphan saves and deletes
            // items along with the note and deletes any item removed from the list.
            HasMany(x => x.ItensNotaFiscal).KeyColumn("id_nota_fiscal").Cascade.AllDeleteOrphan().Inverse();
            // Invoices and complementary information follow the same rules as the items, on the
            // same key column.
            HasMany(x => x.FaturasNotaFiscal).KeyColumn("id_nota_fiscal").Cascade.AllDeleteOrphan().Inverse();
            HasMany(x => x.InformacoesComplementares).KeyColumn("id_nota_fiscal").Cascade.AllDeleteOrphan().Inverse();
        }
    }
}
