using System;
using System.Diagnostics.CodeAnalysis;
using static SyveVio.Dominio.Entidades.Enumerados;

namespace SyveVio.Dominio.Entidade.Fiscal
{
    /// <summary>
    /// Table [Fin_Plano_De_Contas]
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class FIN_Plano_De_Contas : IEntidade
    {
        /// <summary>
        /// Id_Conta
        /// </summary>
        public virtual int Id_Conta { get; set; }
        /// <summary>
        /// Descricao
        /// </summary>
        public virtual string Descricao { get; set; }
        /// <summary>
        /// Classificacao_Contabil
        /// </summary>
        public virtual string Classificacao_Contabil { get; set; }
        /// <summary>
        /// Observacao
        /// </summary>
        public virtual string Observacao { get; set; }
        /// <summary>
        /// Aceita_Lancamento
        /// </summary>
        public virtual bool Aceita_Lancamento { get; set; }
        /// <summary>
        /// Tipo_Debito
        /// </summary>
        public virtual bool Tipo_Debito { get; set; }
        /// <summary>
        /// Conta_Pai
        /// </summary>
        public virtual FIN_Plano_De_Contas Conta_Pai { get; set; }
        /// <summary>
        /// Sequencia
        /// </summary>
        public virtual short Sequencia { get; set; }
        /// <summary>
        /// Tipo_Conta_Dre
        /// </summary>
        public virtual byte Tipo_Conta_Dre { get; set; }
        /// <summary>
        /// Inativa
        /// </summary>
        public virtual bool Inativa { get; set; }
        /// <summary>
        /// Data_Hora_Cadastro
        /// </summary>
        public virtual Nullable<DateTime> Data_Hora_Cadastro { get; set; }

        /// <summary>
        /// Tipo_Natureza_Conta
        /// </summary>
        public virtual Nullable<TipoNaturezaConta> Tipo_Natureza_Conta { get; set; }
        /// <summary>
        /// Indicador_Conta
        /// </summary>
        public virtual Nullable<IndicadorConta> Indicador_Conta { get; set; }
        /// <summary>
        /// Nivel
        /// </summary>
        public virtual short Nivel { get; set; }
        /// <summary>
        /// Codigo_Conta
        /// </summary>
        public virtual string Codigo_Conta { get; set; }
        /// <summary>
        /// Codigo_Conta_Referenciado_RFB
        /// </summary>
        public virtual string Codigo_Conta_Referenciado_RFB { get; set; }
        /// <summary>
        /// CNPJ_Estabelecimento
        /// </summary>
        public virtual String CNPJ_Estabelecimento { get; set; }

        /// <summary>
        /// Plano_Conta
        /// </summary>
        public virtual TipoPlanoConta Tipo_Plano_Conta { get; set; }

    }
}
