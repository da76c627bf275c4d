using static SyveVio.Dominio.Entidades.Enumerados;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;
using System;
using System.Diagnostics.CodeAnalysis;

namespace SyveVio.Dominio.Entidades.Comercial
{
    /// <summary>
    /// Table [Comercial_Item_Pre_Venda]
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class COM_Item_Pre_Venda : IEntidade
    {
        /// <summary>
        /// Id_Item_Pre_Venda
        /// </summary>
        public virtual Int32 Id_Item_Pre_Venda { get; set; }
        /// <summary>
        /// Pre_Venda
        /// </summary>
        public virtual COM_Pre_Venda Pre_Venda { get; set; }
        /// <summary>
        /// Produto_Variacao
        /// </summary>
        public virtual LGT_Produto_Variacao Produto_Variacao { get; set; }
        /// <summary>
        /// Id_Variacao
        /// </summary>
        public virtual Int16 Id_Variacao { get; set; }

        /// <summary>
        /// Codigo_Sinonimo
        /// </summary>
        public virtual String Codigo_Sinonimo { get; set; }
        /// <summary>
        /// Sigla_Unidade_Logistica_Secundaria
        /// </summary>
        public virtual String Sigla_Unidade_Logistica_Secundaria { get; set; }
        /// <summary>
        /// Quantidade_Secundaria
        /// </summary>
        public virtual decimal Quantidade_Secundaria { get; set; }
        /// <summary>
        /// Sigla_Unidade_Logistica
        /// </summary>
        public virtual String Sigla_Unidade_Logistica { get; set; }
        /// <summary>
        /// Quantidade_Primaria
        /// </summary>
        public virtual decimal Quantidade_Primaria { get; set; }
        /// <summary>
        /// Valor_Unitario_Bruto
        /// </summary>
        public virtual decimal Valor_Unitario_Bruto { get; set; }
        /// <summary>
        /// Valor_Unitario_Liquido
        /// </summary>
        public virtual decimal Valor_Unitario_Liquido { get; set; }
        /// <summary>
        /// Valor_Total_Liquido
        /// </summary>
        public virtual decimal Valor_Total_Liquido { get; set; }
        /// <summary>
        /// Usuario_Vendedor
        /// </summary>
        public virtual SIS_Usuario Usuario_Vendedor { get; set; }
        /// <summary>
        /// Id_Motivo_Desconto
        /// </summary>
        public virtual Nullable<Int16> Id_Motivo_Desconto { get; set; }
        /// <summary>
        /// Usuario_Desconto
        /// </summary>
        public virtual SIS_Usuario Usuario_Desconto { get; set; }
        /// <summary>
        /// Numero_Serie
        /// </summary>
        public virtual String Numero_Serie { get; set; }
        /// <summary>
        /// Id_Promocao
        /// </summary>
        public virtual Nullable<Int16> Id_Promocao { get; set; }

        /// <summary>
        /// Cancelado
        /// </summary>
        public virtual Boolean Cancelado { get; set; }
        /// <summary>
        /// Data_Controle_Restaurante
        /// </summary>
        public virtual string Data_Controle_Restaurante { get; set; }
        /// <summary>
        /// Nome_Completo_Item
        /// </summary>
        public virtual String Nome_Completo_Item { get; set; }
        /// <summary>
        /// Imprimir
        /// </summary>
        public virtual bool Imprimir { get; set; }
        /// <summary>
        /// Entregue
        /// </summary>
        public virtual Boolean Entregue { get; set; }
        /// <summary>
        /// Situacao
        /// </summary>
        public virtual SituacaoItemComanda Situacao { get; set; }
        /// <summary>
        /// Observacoes
        /// </summary>
        public virtual String Observacoes { get; set; }
        /// <summary>
        /// Sequencia
        /// </summary>
        public virtual Int32 Sequencia { get; set; }
    }
}
