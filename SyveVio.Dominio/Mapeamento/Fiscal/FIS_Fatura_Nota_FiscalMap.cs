/*
 * Maps fatura_nota_fiscal rows, each bound to one Nota_Fiscal, with a database-generated key
 * (Native lets the dialect pick identity or sequence), a sequence, a due date and an amount.
 */
using SyveVio.Dominio.Entidade.Fiscal;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Fiscal
{
    public class FIS_Fatura_Nota_FiscalMap : ClassMap<FIS_Fatura_Nota_Fiscal>
    {
        public FIS_Fatura_Nota_FiscalMap()
        {
            Table("fatura_nota_fiscal");

            Id(x => x.Id_Fatura, "id_fatura").GeneratedBy.Native();

            Map(x => x.Sequencia_Fatura_Nota_Fiscal, "sequencia_fatura_nota_fiscal").Not.Nullable();
            Map(x => x.Data_Vencimento, "data_vencimento").Not.Nullable();
            // Precision 12, scale 2 allows ten integer digits and two decimals, for example
            // 9999999999.99.
            Map(x => x.Valor, "valor").Precision(12).Scale(2).Not.Nullable();
            // These ids are stored as plain nullable values, not associations, so no entity is
            // loaded for them.
            Map(x => x.Id_Documento_Receber, "id_documento_receber");
            Map(x => x.Id_Documento_Pagar, "id_documento_pagar");
            Map(x => x.Id_Tipo_Documento_Financeiro, "id_tipo_documento_financeiro");
            Map(x => x.Id_Centro_Custo, "id_centro_custo").Length(64);
            Map(x => x.Numero_Fatura, "numero_fatura").Length(40);
            Map(x => x.Pago, "pago");

            // Only the note link is required; the account and payment links may be null.
            References(x => x.Nota_Fiscal, "id_nota_fiscal").Not.Nullable();
            References(x => x.Conta_Contabil, "id_conta_contabil");
            References(x => x.Pagamento_Nota_Fiscal, "id_pagamento_nota_fiscal");
        }
    }
}
