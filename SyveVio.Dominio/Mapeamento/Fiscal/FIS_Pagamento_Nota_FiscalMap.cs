/*
 * Maps each payment of a fiscal note to the pagamento_nota_fiscal table, linking it to its note
 * and optionally to a card operator, with form, means, amount and card details as columns.
 */
using System;
using FluentNHibernate.Mapping;
using SyveVio.Dominio.Entidade.Fiscal;
using static SyveVio.Dominio.Entidades.Enumerados;
using SyveVio.Dominio.Entidades.Logistica;

namespace SyveVio.Dominio.Mapeamento.Fiscal
{
    public class FIS_Pagamento_Nota_FiscalMap : ClassMap<FIS_Pagamento_Nota_Fiscal>
    {
        public FIS_Pagamento_Nota_FiscalMap()
        {
            Table("pagamento_nota_fiscal");
            Id(x => x.Id_Pagamento_Nota_Fiscal, "id_pagamento_nota_fiscal").GeneratedBy.Native();
            // Required many-to-one link whose id_nota_fiscal column is the foreign key this
            // payment row stores to reach its note.
            References(x => x.Nota_Fiscal, "id_nota_fiscal").Not.Nullable();
            References(x => x.Operadora_Cartao, "id_operadora_cartao");
            Map(x => x.Indicador_Forma_Pagamento, "indicador_pagamento").Not.Nullable();
            Map(x => x.Meio_Pagamento, "meio_pagamento").Not.Nullable();
            Map(x => x.Valor_Pagamento, "valor_pagamento");
            Map(x => x.Tipo_Integracao, "tipo_integracao").CustomType<TipoIntegracaoPagamento>().Nullable();
            Map(x => x.Cnpj_Credenciadora_Cartao, "cnpj_credenciadora_cartao");
            Map(x => x.Codigo_Autorizacao, "codigo_autorizacao");
        }
    }
}
