using System;
using System.Diagnostics.CodeAnalysis;
using SyveVio.Dominio.Entidade.Fiscal;
using static SyveVio.Dominio.Entidades.Enumerados;
using SyveVio.Dominio.Entidades.Pessoas;

namespace SyveVio.Dominio.Entidade.Fiscal
{
    /// <summary>
    /// Table [Fin_Operadora_Cartao]
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class FIN_Operadora_Cartao : IEntidade
    {
        /// <summary>
        /// Id_Operadora_Cartao
        /// </summary>
        public virtual Int16 Id_Operadora_Cartao { get; set; }
        /// <summary>
        /// Nome
        /// </summary>
        public virtual String Nome { get; set; }
        /// <summary>
        /// Nome_Rede
        /// </summary>
        public virtual String Nome_Rede { get; set; }
        /// <summary>
        /// Tipo_Transacao
        /// </summary>
        public virtual Int16 Tipo_Transacao { get; set; }
        /// <summary>
        /// Quantidade_Dias_Primeiro_Venc
        /// </summary>
        public virtual Int32 Quantidade_Dias_Primeiro_Venc { get; set; }
        /// <summary>
        /// Taxa_Adm_Operadora
        /// </summary>
        public virtual Nullable<Decimal> Taxa_Adm_Operadora { get; set; }

        /// <summary>
        /// Entidade
        /// </summary>
        public virtual PES_Entidade Entidade { get; set; }

        /// <summary>
        /// Tipo_Utilizacao
        /// </summary>
        public virtual TipoUtilizacaoOperadoraCartao? Tipo_Utilizacao { get; set; }

        /// <summary>
        /// Codigo para nota fiscal
        /// </summary>
        public virtual String Codigo_Nota_Fiscal { get; set; }

    }
}
