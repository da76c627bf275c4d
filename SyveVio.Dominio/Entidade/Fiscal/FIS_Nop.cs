using static SyveVio.Dominio.Entidades.Enumerados;
using System;
using System.Diagnostics.CodeAnalysis;

namespace SyveVio.Dominio.Entidade.Fiscal
{
    /// <summary>
    /// Table [Fiscal_Nop]
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class FIS_Nop : IEntidade
    {
        /// <summary>
        /// Id_Nop
        /// </summary>
        public virtual Int16 Id_Nop { get; set; }
        /// <summary>
        /// Cfop
        /// </summary>
        public virtual FIS_Cfop Cfop { get; set; }
        /// <summary>
        /// Regra_Tributacao
        /// </summary>
        public virtual FIS_Regra_Tributacao Regra_Tributacao { get; set; }
        /// <summary>
        /// Codigo_Nop
        /// </summary>
        public virtual String Codigo_Nop { get; set; }
        /// <summary>
        /// Nome
        /// </summary>
        public virtual String Nome { get; set; }
        /// <summary>
        /// Ativa
        /// </summary>
        public virtual Boolean Ativa { get; set; }
        /// <summary>
        /// Tipo_Valoracao
        /// </summary>
        public virtual Nullable<Int16> Tipo_Valoracao { get; set; }
        /// <summary>
        /// Id_Cme
        /// </summary>
        public virtual Nullable<Int16> Id_Cme { get; set; }
        /// <summary>
        /// Id_Situacao_Tributaria_Icms
        /// </summary>
        public virtual Nullable<Int16> Id_Situacao_Tributaria_Icms { get; set; }
        /// <summary>
        /// Incide_Pis
        /// </summary>
        public virtual Boolean Incide_Pis { get; set; }
        /// <summary>
        /// Incide_Cofins
        /// </summary>
        public virtual Boolean Incide_Cofins { get; set; }
        /// <summary>
        /// Incide_Ipi
        /// </summary>
        public virtual Boolean Incide_Ipi { get; set; }
        /// <summary>
        /// Tipo_Nop
        /// </summary>
        public virtual TipoOperacaoNotaFiscal Tipo_Nop { get; set; }
        /// <summary>
        /// Nop_Contrapartida_Externa
        /// </summary>
        public virtual FIS_Nop Nop_Contrapartida_Externa { get; set; }
        /// <summary>
        /// Plano_De_Contas
        /// </summary>
        public virtual FIN_Plano_De_Contas Plano_De_Contas { get; set; }
        /// <summary>
        /// Situacao_Tributaria_Pis
        /// </summary>
        public virtual FIS_Situacao_Tributaria_Pis Situacao_Tributaria_Pis { get; set; }
        /// <summary>
        /// Situacao_Tributaria_Cofins
        /// </summary>
        public virtual FIS_Situacao_Tributaria_Cofins Situacao_Tributaria_Cofins { get; set; }
        /// <summary>
        /// Situacao_Tributaria_Ipi
        /// </summary>
        public virtual FIS_Situacao_Tributaria_Ipi Situacao_Tributaria_Ipi { get; set; }
        /// <summary>
        /// Aliquota_Pis
        /// </summary>
        public virtual Decimal Aliquota_Pis { get; set; }
        /// <summary>
        /// Aliquota_Cofins
        /// </summary>
        public virtual Decimal Aliquota_Cofins { get; set; }
        /// <summary>
        /// Aliquota_Ipi
        /// </summary>
        public virtual Decimal Aliquota_Ipi { get; set; }
        /// <summary>
        /// Cod_Nat_Receita_Pis
        /// </summary>
        public virtual String Cod_Nat_Receita_Pis { get; set; }
        /// <summary>
        /// Cod_Nat_Receita_Cofins
        /// </summary>
        public virtual String Cod_Nat_Receita_Cofins { get; set; }

        /// <summary>
        /// Mostrar Código do Nop no ToString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Uses Codigo_Nop for display; an empty code falls back to the type name.
            if (!string.IsNullOrEmpty(Codigo_Nop))
            {
                return Codigo_Nop;
            }
            return base.ToString();
        }

        /// <summary>
        /// Operacao_Nop
        /// </summary>
        public virtual OperacaoNop Operacao_Nop { get; set; }

        /// <summary>
        /// Direction is taken from the first character of Codigo_Nop, not from Tipo_Nop or
        /// Operacao_Nop, so the code text must start with the CFOP-style digit for this to be
        /// right.
        /// </summary>
        public virtual TipoOperacaoNop OperacaoNopEntradaSaida
        {
            get
            {
                // Anything not starting with "1", "2" or "3" counts as an exit, including codes
                // starting with letters or other digits.
                var operacaoNop = TipoOperacaoNop.Saida;
                // Throws NullReferenceException when Codigo_Nop is null, unlike ToString which
                // tolerates it. StartsWith here uses the current culture comparison.
                if (Codigo_Nop.StartsWith("1") || Codigo_Nop.StartsWith("2") || Codigo_Nop.StartsWith("3"))
                {
                    // Codes such as "1102", "2102" or "3102" become Entrada; "5102" stays Saida.
                    operacaoNop = TipoOperacaoNop.Entrada;
                }
                return operacaoNop;
            }
        }
    }
}
