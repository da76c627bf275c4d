using System;
using System.Diagnostics.CodeAnalysis;
using static SyveVio.Dominio.Entidades.Enumerados;
using SyveVio.Dominio.Entidades.Logistica;

namespace SyveVio.Dominio.Entidade.Fiscal
{
    /// <summary>
    /// Table [Fiscal_Pagamento_Nota_Fiscal]
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class FIS_Pagamento_Nota_Fiscal : IEntidade
    {
        /// <summary>
        /// Id_Pagamento_Nota_Fiscal
        /// </summary>
        public virtual Int32 Id_Pagamento_Nota_Fiscal { get; set; }
        /// <summary>
        /// Nota_Fiscal
        /// </summary>
        public virtual FIS_Nota_Fiscal Nota_Fiscal { get; set; }
        /// <summary>
        /// Indicador_Forma_Pagamento
        /// </summary>
        public virtual IndicadorFormaPagamento Indicador_Forma_Pagamento { get; set; }
        /// <summary>
        /// Meio_Pagamento
        /// </summary>
        public virtual MeioPagamento Meio_Pagamento { get; set; }
        /// <summary>
        /// Valor_Pagamento
        /// </summary>
        public virtual Decimal Valor_Pagamento { get; set; }

        /// <summary>
        /// Tipo_Integracao
        /// </summary>
        public virtual TipoIntegracaoPagamento? Tipo_Integracao { get; set; }
        /// <summary>
        /// Cnpj_Credenciadora_Cartao
        /// </summary>
        public virtual string Cnpj_Credenciadora_Cartao { get; set; }
        /// <summary>
        /// Operadora_Cartao
        /// </summary>
        public virtual PDV_Operadora_Cartao Operadora_Cartao { get; set; }
        /// <summary>
        /// Codigo_Autorizacao
        /// </summary>
        public virtual String Codigo_Autorizacao { get; set; }

    }
}
