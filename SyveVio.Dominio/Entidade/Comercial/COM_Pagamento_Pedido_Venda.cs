/*
 * Holds one payment entry of a sales order: card operator, payment indicator and means, amount, an
 * optional integration type, the Cnpj_Credenciadora_Cartao and Codigo_Autorizacao strings, a
 * Gerar_Fatura_Nf flag, an optional due date and a paid flag. It defines no behaviour and keeps
 * default equality.
 */
using System;
using static SyveVio.Dominio.Entidades.Enumerados;
using SyveVio.Dominio.Entidades.Logistica;

namespace SyveVio.Dominio.Entidade.Comercial
{
    public class COM_Pagamento_Pedido_Venda : IEntidade
    {
        public virtual Int32 Id_Pagamento_Pedido_Venda { get; set; }
        public virtual COM_Pedido_Venda Pedido_Venda { get; set; }
        public virtual PDV_Operadora_Cartao Operadora_Cartao { get; set; }
        public virtual IndicadorFormaPagamento Indicador_Forma_Pagamento { get; set; }
        public virtual MeioPagamento Meio_Pagamento { get; set; }
        public virtual Decimal Valor_Pagamento { get; set; }
        public virtual TipoIntegracaoPagamento? Tipo_Integracao { get; set; }
        public virtual String Cnpj_Credenciadora_Cartao { get; set; }
        public virtual String Codigo_Autorizacao { get; set; }
        public virtual Boolean Gerar_Fatura_Nf { get; set; }
        public virtual DateTime? Data_Vencimento { get; set; }
        public virtual Boolean Pago { get; set; }
    }
}
