/*
 * Maps the chart-of-accounts entity to the plano_de_contas table through FluentNHibernate, with a
 * database-generated key and three enum-typed columns. Each account can point to another row of
 * the same table as Conta_Pai through id_conta_pai, so accounts form a parent and child tree.
 * Loading a parent is a separate many-to-one reference, not a collection of children.
 */
using System;
using SyveVio.Dominio.Entidade.Fiscal;
using static SyveVio.Dominio.Entidades.Enumerados;
using SyveVio.Dominio.Entidades.Pessoas;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Comercial
{
    public class FIN_Plano_De_ContasMap : ClassMap<FIN_Plano_De_Contas>
    {
        public FIN_Plano_De_ContasMap()
        {
            Table("plano_de_contas");

            Id(x => x.Id_Conta, "id_conta")
                .GeneratedBy.Native();

            Map(x => x.Descricao, "descricao")
                .Length(150);
            Map(x => x.Classificacao_Contabil, "classificacao_contabil")
                .Length(50);
            // Int32.MaxValue as length makes NHibernate treat the column as unbounded text when it
            // generates the schema, not a sized varchar.
            Map(x => x.Observacao, "observacao")
                .Length(Int32.MaxValue);
            Map(x => x.Aceita_Lancamento, "aceita_lancamento");
            Map(x => x.Tipo_Debito, "tipo_debito");
            Map(x => x.Sequencia, "sequencia");
            Map(x => x.Tipo_Conta_Dre, "tipo_conta_dre");
            // The column is required, and the "False" default takes effect only in a schema
            // NHibernate generates.
            Map(x => x.Inativa, "inativa")
                .Not.Nullable().Default("False");
            Map(x => x.Data_Hora_Cadastro, "data_hora_cadastro");
            // This enum column and the next one are nullable, so an account can have no nature or
            // indicator set.
            Map(x => x.Tipo_Natureza_Conta, "tipo_natureza_conta")
                .CustomType<TipoNaturezaConta>()
                .Nullable();
            Map(x => x.Indicador_Conta, "indicador_conta")
                .CustomType<IndicadorConta>()
                .Nullable();
            Map(x => x.Nivel, "nivel");
            Map(x => x.Codigo_Conta, "codigo_conta");
            Map(x => x.Codigo_Conta_Referenciado_RFB, "codigo_conta_referenciado_rfb");
            Map(x => x.CNPJ_Estabelecimento, "cnpj_estabelecimento");
            // Unlike the two enum columns above, this one does not state nullability, so the
            // NHibernate default applies.
            Map(x => x.Tipo_Plano_Conta, "tipo_plano_conta")
                .CustomType<TipoPlanoConta>();

            // Relacionamentos
            References<FIN_Plano_De_Contas>(x => x.Conta_Pai, "id_conta_pai");
        }
    }
}
