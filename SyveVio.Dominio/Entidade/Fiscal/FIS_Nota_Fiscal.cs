/*
 * Models one fiscal note header: parties, series and number, dates, stored totals and tax sums,
 * transport and address data, emission and cancellation status, several nullable ids of source
 * documents, and referenced-document fields. It owns three child lists, for lines, Fatura entries
 * and complementary notes. Each list is filled through an Adicionar method that skips a child
 * already keyed under this note's id and otherwise sets the child's Nota_Fiscal back to this
 * instance. Clone gives a shallow copy through MemberwiseClone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyveVio.Dominio.Entidade.Comercial;
using static SyveVio.Dominio.Entidades.Enumerados;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidade.Fiscal
{
    public class FIS_Nota_Fiscal : IEntidade, ICloneable
    {
        /// <summary>
        /// Creating the three child lists here lets the Adicionar methods query them at once. The
        /// seven strings set below start as String.Empty rather than null, while other strings such
        /// as Logradouro or Cep still start null.
        /// </summary>
        public FIS_Nota_Fiscal()
        {
            ItensNotaFiscal = new List<FIS_Item_Nota_Fiscal>();
            FaturasNotaFiscal = new List<FIS_Fatura_Nota_Fiscal>();
            InformacoesComplementares = new List<FIS_Informacao_Complementar_Nota_Fiscal>();
            Chave_Documento_Fiscal = String.Empty;
            Chave_Documento_Fiscal_Referencia = String.Empty;
            Serie_Documento_Fiscal_Terceiros = String.Empty;
            Subserie_Documento_Fiscal_Terceiros = String.Empty;
            Marca = String.Empty;
            Numero = String.Empty;
            Placa_Veiculo = String.Empty;
        }

        public virtual String DescricaoNOP { get; set; }

        public virtual IList<FIS_Item_Nota_Fiscal> ItensNotaFiscal { get; set; }

        public virtual IList<FIS_Fatura_Nota_Fiscal> FaturasNotaFiscal { get; set; }

        public virtual IList<FIS_Informacao_Complementar_Nota_Fiscal> InformacoesComplementares { get; set; }

        /// <summary>
        /// The Adicionar methods match existing children by comparing their
        /// Nota_Fiscal.Id_Nota_Fiscal with this value, and FIS_Item_Nota_Fiscal hashes it too.
        /// Changing it after children are added means earlier children no longer match, so a
        /// repeated sequence would then be added again.
        /// </summary>
        public virtual Int32 Id_Nota_Fiscal { get; set; }

        public virtual PES_Filial Filial { get; set; }

        public virtual OperacaoNotaFiscal Operacao { get; set; }

        public virtual Int16 Indicacao_Emitente { get; set; }

        public virtual PES_Entidade Entidade { get; set; }

        public virtual Int16 Id_Modelo_Documento_Fiscal { get; set; }

        public virtual Int16 Id_Situacao_Documento_Fiscal { get; set; }

        public virtual FIS_Serie_Documento_Fiscal Serie_Documento_Fiscal { get; set; }

        public virtual Int32 Numero_Documento_Fiscal { get; set; }

        public virtual DateTime Data_Hora_Emissao { get; set; }

        public virtual DateTime Data_Entrada_Saida { get; set; }

        /// <summary>
        /// Valor_Total, Valor_Total_Desconto and Valor_Total_Itens are stored values; nothing in
        /// this class sums ItensNotaFiscal into them, so code that edits lines must refresh them
        /// itself.
        /// </summary>
        public virtual Decimal Valor_Total { get; set; }

        public virtual Decimal Valor_Total_Desconto { get; set; }

        public virtual Decimal Valor_Total_Itens { get; set; }

        public virtual Int16 Tipo_Frete { get; set; }

        public virtual PES_Entidade Entidade_Transportadora { get; set; }

        public virtual decimal Valor_Frete { get; set; }

        public virtual decimal Valor_Seguro { get; set; }

        public virtual decimal Valor_Despesas_Acessorias { get; set; }

        public virtual Decimal Valor_Base_Calculo_Icms { get; set; }

        public virtual decimal Valor_Icms { get; set; }

        public virtual Decimal Valor_Base_Calculo_Icms_St { get; set; }

        public virtual decimal Valor_Icms_St { get; set; }

        public virtual Decimal Valor_Ipi { get; set; }

        public virtual SIS_Usuario Usuario_Cancelamento { get; set; }

        public virtual DateTime? Data_Hora_Cancelamento { get; set; }

        public virtual Int32 Nsu { get; set; }

        public virtual String Logradouro { get; set; }

        public virtual String Numero_Endereco { get; set; }

        public virtual String Complemento { get; set; }

        public virtual String Bairro { get; set; }

        public virtual String Cep { get; set; }

        public virtual Int32? Id_Cidade { get; set; }

        public virtual String Fone_Ddd { get; set; }

        public virtual String Fone_Numero { get; set; }

        public virtual Int16 Quantidade { get; set; }

        public virtual String Especie { get; set; }

        public virtual String Marca { get; set; }

        public virtual String Numero { get; set; }

        public virtual Decimal Peso_Bruto { get; set; }

        public virtual Decimal Peso_Liquido { get; set; }

        public virtual String Placa_Veiculo { get; set; }

        public virtual String Uf_Placa_Veiculo { get; set; }

        public virtual SIS_Usuario Usuario_Emissao { get; set; }

        public virtual Int16 Id_Local_Estoque { get; set; }

        public virtual Int32 Id_Nfe_Unife { get; set; }

        public virtual Int32 Id_Lote_Unife { get; set; }

        public virtual String Protocolo_Autorizacao_Nfe { get; set; }

        public virtual String Protocolo_Cancelamento_Nfe { get; set; }

        public virtual StatusNfe Status_Nfe { get; set; }

        public virtual String Motivo_Cancelamento { get; set; }

        public virtual String Serie_Documento_Fiscal_Terceiros { get; set; }

        public virtual String Subserie_Documento_Fiscal_Terceiros { get; set; }

        public virtual Int16? Id_Nop_Cabecalho { get; set; }

        public virtual Int16? Id_Situacao_Tributaria_Icms_Cabecalho { get; set; }

        public virtual String Chave_Documento_Fiscal { get; set; }

        public virtual Int16 Tipo_Conhecimento_Transporte { get; set; }

        public virtual Int16 Tipo_Pagamento { get; set; }

        public virtual Int16 Situacao_Registro { get; set; }

        public virtual Int16 Situacao_Replicacao_Multiloja { get; set; }

        public virtual Int16 Tipo_Emissao { get; set; }

        public virtual SIS_Usuario Usuario_Vendedor { get; set; }

        public virtual String NFe_Cod_Motivo { get; set; }

        public virtual String NFe_Motivo { get; set; }

        public virtual Int32? Id_GRS_NFE { get; set; }

        public virtual String Texto_Carta_Correcao { get; set; }

        public virtual Int32? Id_Ordem_Servico { get; set; }

        public virtual Int32? Id_Pedido_Venda { get; set; }

        public virtual Int32? Id_Operacao_PDV { get; set; }

        public virtual Int32? Id_Devolucao_Venda { get; set; }

        public virtual Int32? Id_Comanda { get; set; }

        public virtual Int32? Id_Consignacao_Venda { get; set; }

        public virtual Boolean ConsumidorFinal { get; set; }

        public virtual String Hash_Md5 { get; set; }

        public virtual Int16 Tipo_Origem_Emissao { get; set; }

        public virtual String Chave_Documento_Fiscal_Referencia { get; set; }

        public virtual String Referenciada_ECF_Modelo_Documento { get; set; }

        public virtual Int32 Referenciada_ECF_Numero_Sequencial { get; set; }

        public virtual Int32 Referenciada_ECF_Coo_Cupom { get; set; }

        public virtual DateTime? Referenciada_NFP_Data_Emissao { get; set; }

        public virtual String Referenciada_NFP_CNPJ { get; set; }

        public virtual String Referenciada_NFP_Ie { get; set; }

        public virtual String Referenciada_NFP_Modelo_Documento { get; set; }

        public virtual Int32 Referenciada_NFP_Serie { get; set; }

        public virtual Int32 Referenciada_NFP_Numero_NF { get; set; }

        public virtual Int32 Referenciada_NFP_Codigo_UF { get; set; }

        #region Métodos

        /// <summary>
        /// Every line already in the list needs a Nota_Fiscal. A line is a duplicate when a line of
        /// this invoice has the same Sequencia_Item_Nota_Fiscal. Duplicates are ignored without
        /// any error.
        /// </summary>
        public virtual void AdicionarItemNotaFiscal(FIS_Item_Nota_Fiscal item)
        {
            FIS_Item_Nota_Fiscal itemAux = ItensNotaFiscal.Where(x =>
                x.Nota_Fiscal.Id_Nota_Fiscal == Id_Nota_Fiscal &&
                x.Sequencia_Item_Nota_Fiscal == item.Sequencia_Item_Nota_Fiscal).FirstOrDefault();

            if (itemAux != null)
                return;

            // The back-reference is set before adding because later lookups read
            // x.Nota_Fiscal.Id_Nota_Fiscal from every listed line.
            item.Nota_Fiscal = this;
            ItensNotaFiscal.Add(item);
        }

        /// <summary>
        /// This follows the same rule as AdicionarItemNotaFiscal, keyed on invoice id and
        /// Sequencia_Fatura_Nota_Fiscal.
        /// </summary>
        public virtual void AdicionarFatura(FIS_Fatura_Nota_Fiscal fatura)
        {
            // Example: with entries 1 and 2 under invoice 5, a second entry 1 is ignored and entry
            // 3 is appended. The same null rules as for lines apply.
            FIS_Fatura_Nota_Fiscal itemAux = FaturasNotaFiscal.Where(x => x.Nota_Fiscal.Id_Nota_Fiscal == Id_Nota_Fiscal && x.Sequencia_Fatura_Nota_Fiscal == fatura.Sequencia_Fatura_Nota_Fiscal).FirstOrDefault();

            if (itemAux != null)
                return;

            // The back-reference comes first for the same reason as in AdicionarItemNotaFiscal.
            fatura.Nota_Fiscal = this;
            FaturasNotaFiscal.Add(fatura);
        }

        /// <summary>
        /// Notes are treated as duplicates when they have the same invoice id and exactly the same
        /// Texto, using a case-sensitive ordinal string comparison.
        /// </summary>
        public virtual void AdicionarInfoComplementar(FIS_Informacao_Complementar_Nota_Fiscal infoComplementar)
        {
            // String == treats two null Texto values as equal, so a second note with null text is
            // also skipped; texts that differ only by trailing spaces are both kept.
            FIS_Informacao_Complementar_Nota_Fiscal infoAux = InformacoesComplementares.Where(x => x.Nota_Fiscal.Id_Nota_Fiscal == Id_Nota_Fiscal && x.Texto == infoComplementar.Texto).FirstOrDefault();

            if (infoAux != null)
                return;

            // Links the note back so the next duplicate check can read its invoice id.
            infoComplementar.Nota_Fiscal = this;
            InformacoesComplementares.Add(infoComplementar);
        }

        #endregion

        public virtual Boolean Gerar_Integracao_Financeiro { get; set; }

        public virtual COM_Tabela_Preco Tabela_Preco { get; set; }

        public virtual Int16 Indicador_Presenca { get; set; }

        public virtual TipoOperacaoNotaFiscal? Tipo_Nota_Fiscal { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy: the clone shares the three child lists and every
        /// referenced entity with the original. Adding a line through the clone therefore also adds
        /// it to the original's list, and existing children still point at the original through
        /// Nota_Fiscal.
        /// </summary>
        public virtual object Clone() => MemberwiseClone();
    }
}
