/*
 * Maps the operation-nature record to the nop table. It holds required flags for PIS, COFINS and
 * IPI incidence, the rates of those taxes, and references to CFOP, tax rule, ledger account, a
 * counterpart operation and tax situations.
 */
using System;
using FluentNHibernate.Mapping;
using SyveVio.Dominio.Entidade.Fiscal;

namespace SyveVio.Dominio.Mapeamento.Fiscal
{
    public class FIS_NopMap : ClassMap<FIS_Nop>
    {
        public FIS_NopMap()
        {
            Table("nop");
            Id(x => x.Id_Nop, "id_nop").GeneratedBy.Native();
            Map(x => x.Codigo_Nop, "codigo_nop").Length(6).Not.Nullable();
            Map(x => x.Nome, "nome").Length(40).Not.Nullable();
            Map(x => x.Ativa, "ativa").Not.Nullable();
            Map(x => x.Tipo_Valoracao, "tipo_valoracao");
            // These two ids are mapped as plain values rather than References, so NHibernate loads
            // no related entity for them.
            Map(x => x.Id_Cme, "id_cme");
            Map(x => x.Id_Situacao_Tributaria_Icms, "id_situacao_tributaria_icms");
            Map(x => x.Incide_Pis, "incide_pis").Not.Nullable();
            Map(x => x.Incide_Cofins, "incide_cofins").Not.Nullable();
            Map(x => x.Incide_Ipi, "incide_ipi").Not.Nullable();
            Map(x => x.Tipo_Nop, "tipo_nop");
            Map(x => x.Operacao_Nop, "operacao_nop");
            // Precision 5 with scale 2 allows rates from -999.99 to 999.99, for example 1.65 or
            // 7.60.
            Map(x => x.Aliquota_Pis, "aliquota_pis").Precision(5).Scale(2);
            Map(x => x.Aliquota_Cofins, "aliquota_cofins").Precision(5).Scale(2);
            Map(x => x.Aliquota_Ipi, "aliquota_ipi").Precision(5).Scale(2);
            Map(x => x.Cod_Nat_Receita_Pis, "cod_nat_receita_pis").Length(10);
            Map(x => x.Cod_Nat_Receita_Cofins, "cod_nat_receita_cofins").Length(10);
            // Only CFOP is required among the references. The others may be null, and lazy proxies
            // are loaded on first access.
            References(x => x.Cfop, "id_cfop").Not.Nullable();
            References(x => x.Regra_Tributacao, "id_regra_tributacao");
            // Points at another nop row, making this a self-reference within the same table.
            References(x => x.Nop_Contrapartida_Externa, "id_nop_contrapartida_externa");
            References(x => x.Plano_De_Contas, "id_conta");
            References(x => x.Situacao_Tributaria_Pis, "id_situacao_tributaria_pis");
            References(x => x.Situacao_Tributaria_Cofins, "id_situacao_tributaria_cofins");
            References(x => x.Situacao_Tributaria_Ipi, "id_situacao_tributaria_ipi");
        }
    }
}
