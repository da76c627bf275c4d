/*
 * Models a sales order or quotation with its lines, grade rows, payment dates, payments, and the
 * invoices and till operations linked to it. Status and operation are stored as short codes. The
 * description properties turn those codes into display text through the enums, and
 * SituacaoLojaVirtual turns the same status into the text status an online store uses. The order
 * totals add up per-line values from COM_Item_Pedido_Venda over lines that are not cancelled. For
 * that reason, balances depend on the linked invoice and till lists being loaded. The
 * *_Cliente_Orcamento fields hold customer data kept as plain fields on the order itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static SyveVio.Dominio.Entidades.Enumerados;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidade.Comercial
{
    public class COM_Pedido_Venda : IEntidade
    {
        public COM_Pedido_Venda()
        {
            // All six lists start empty, so the totals and the balance loops in each line can run
            // on a new order without null checks.
            ItensPedidoVenda = new List<COM_Item_Pedido_Venda>();
            GradePedidoVenda = new List<COM_Grade_Pedido_Venda>();
            DatasPagamentoPedidoVenda = new List<COM_Data_Pagamento_Pedido_Venda>();
            // Each line's SaldoItem walks this list and the till list below to work out what is
            // still to deliver.
            NotasFiscaisPedidoVenda = new List<COM_Pedido_Venda_Nota_Fiscal>();
            OperacoesPdvPedidoVenda = new List<COM_Pedido_Venda_Operacao_Pdv>();
            PagamentosPedidoVenda = new List<COM_Pagamento_Pedido_Venda>();
        }

        public virtual IList<COM_Item_Pedido_Venda> ItensPedidoVenda { get; set; }
        public virtual IList<COM_Grade_Pedido_Venda> GradePedidoVenda { get; set; }
        public virtual IList<COM_Data_Pagamento_Pedido_Venda> DatasPagamentoPedidoVenda { get; set; }
        public virtual IList<COM_Pedido_Venda_Nota_Fiscal> NotasFiscaisPedidoVenda { get; set; }
        public virtual IList<COM_Pedido_Venda_Operacao_Pdv> OperacoesPdvPedidoVenda { get; set; }
        public virtual IList<COM_Pagamento_Pedido_Venda> PagamentosPedidoVenda { get; set; } 
        public virtual Int32 Id_Pedido_Venda { get; set; }
        public virtual PES_Entidade Entidade_Cliente { get; set; }
        public virtual Int16 Tipo_Frete { get; set; }
        public virtual Decimal Valor_Frete { get; set; }
        public virtual PES_Entidade Entidade_Transportadora { get; set; }
        public virtual String Codigo_Pedido_Cliente { get; set; }
        public virtual COM_Representante Representante { get; set; }
        public virtual DateTime Data_Previsao_Entrega_Inicial { get; set; }
        public virtual DateTime Data_Previsao_Entrega_Final { get; set; }
        public virtual DateTime Data_Previsao_Faturamento { get; set; }
        public virtual String Observacao { get; set; }
        public virtual Int16 Situacao { get; set; }
        public virtual string SituacaoDescricao
        {
            get
            {
                // Each of the six listed codes returns its enum's description; any other code
                // gives the fixed "Sem situação" text.
                switch (this.Situacao)
                {
                    case (short)SituacaoPedidoVenda.EmCadastramento: return EnumHelper.RetornaDescricaoEnum(SituacaoPedidoVenda.EmCadastramento);
                    case (short)SituacaoPedidoVenda.Liberado: return EnumHelper.RetornaDescricaoEnum(SituacaoPedidoVenda.Liberado);
                    case (short)SituacaoPedidoVenda.Bloqueado: return EnumHelper.RetornaDescricaoEnum(SituacaoPedidoVenda.Bloqueado);
                    case (short)SituacaoPedidoVenda.Finalizado: return EnumHelper.RetornaDescricaoEnum(SituacaoPedidoVenda.Finalizado);
                    case (short)SituacaoPedidoVenda.Cancelado: return EnumHelper.RetornaDescricaoEnum(SituacaoPedidoVenda.Cancelado);
                    case (short)SituacaoPedidoVenda.Faturado: return EnumHelper.RetornaDescricaoEnum(SituacaoPedidoVenda.Faturado);
                    default: return "Sem situação";
                }
            }
        }
        public virtual SIS_Usuario Usuario_Geracao { get; set; }
        public virtual DateTime Data_Hora_Geracao { get; set; }
        public virtual SIS_Usuario Usuario_Englobamento { get; set; }
        public virtual DateTime? Data_Hora_Englobamento { get; set; }
        public virtual Int32? Id_Englobamento { get; set; }

        public virtual Int16 Operacao { get; set; }
        public virtual string OperacaoDescricao
        {
            get
            {
                // Only the two operation codes have descriptions; any other code gives a fixed
                // text.
                switch (this.Operacao)
                {
                    case (short)OperacaoPedidoVenda.Orcamento: return EnumHelper.RetornaDescricaoEnum(OperacaoPedidoVenda.Orcamento);
                    case (short)OperacaoPedidoVenda.PedidoVenda: return EnumHelper.RetornaDescricaoEnum(OperacaoPedidoVenda.PedidoVenda);
                    default: return "Sem operação";
                }
            }
        }
        public virtual String Nome_Cliente_Orcamento { get; set; }
        public virtual String Nome_Contato_Cliente_Orcamento { get; set; }
        public virtual String Cpf_Cliente_Orcamento { get; set; }
        public virtual String Cnpj_Cliente_Orcamento { get; set; }
        public virtual String Ie_Cliente_Orcamento { get; set; }
        public virtual String Logradouro_Cliente_Orcamento { get; set; }
        public virtual String Numero_Endereco_Cliente_Orcamento { get; set; }
        public virtual String Bairro_Cliente_Orcamento { get; set; }
        public virtual String Complemento_Cliente_Orcamento { get; set; }
        public virtual String Cep_Cliente_Orcamento { get; set; }
        public virtual Int32? Id_Cidade_Cliente_Orcamento { get; set; }
        public virtual String Fone_Ddd_Cliente_Orcamento { get; set; }
        public virtual String Fone_Numero_Cliente_Orcamento { get; set; }
        public virtual String Celular_Ddd_Cliente_Orcamento { get; set; }
        public virtual String Celular_Numero_Cliente_Orcamento { get; set; }
        public virtual String Email_Cliente_Orcamento { get; set; }
        public virtual SIS_Usuario Usuario_Vendedor { get; set; }
        public virtual DateTime? Data_Validade_Orcamento { get; set; }
        public virtual PES_Filial Filial_Venda { get; set; }
        public virtual int Nsu { get; set; }
        public virtual short? Id_Tabela_Preco { get; set; }
        public virtual String Hash_Md5 { get; set; }
        public virtual Boolean Situacao_Impressao { get; set; }
        public virtual Int16 Situacao_Cancelamento { get; set; }
        public virtual String Motivo_Cancelamento { get; set; }
        public virtual Boolean? Exportado_Modamix { get; set; }
        public virtual LGT_Documento_Estoque Documento_Estoque_Reserva { get; set; }
        public virtual COM_Loja_Virtual Loja_Virtual { get; set; }
        public virtual int Codigo_Loja_Virtual { get; set; }
        public virtual OrigemPedidoVenda Origem_Pedido_Venda { get; set; }
        public virtual string Codigo_Integracao_uMovme { get; set; }
        public virtual SituacaoEntregaPedido Situacao_Entrega { get; set; }
        public virtual string SituacaoLojaVirtual
        {
            get
            {
                // Several statuses share one store status: EmCadastramento and Bloqueado both
                // become on-hold, Finalizado and Faturado both become completed, and an unknown
                // code gives an empty string.
                switch (this.Situacao)
                {
                    case (short)SituacaoPedidoVenda.EmCadastramento: case (short)SituacaoPedidoVenda.Bloqueado: return "on-hold";
                    case (short)SituacaoPedidoVenda.Liberado: return "processing";
                    case (short)SituacaoPedidoVenda.Finalizado: case (short)SituacaoPedidoVenda.Faturado: return "completed";
                    case (short)SituacaoPedidoVenda.Cancelado: return "cancelled";
                    default: return String.Empty;
                }
            }
        }
        public virtual short? Id_Local_Estoque { get; set; }
        public virtual bool Cliente_Consumidor_Final { get; set; }

        public virtual Decimal ValorTotalPedido
        {
            get
            {
                // Sums the rounded discounted total of each non-cancelled line; rounding happens
                // per line before summing, so two lines of 10.005 give 20.00, not 20.01.
                return ItensPedidoVenda.Where(x => x.Cancelado == false).Sum(x => x.ValorTotalComDescontoItem);
            }
        }

        public virtual decimal ValorTotalBrutoPedido
        {
            get
            {
                // Undiscounted, unrounded counterpart, summing ValorTotalItem over non-cancelled
                // lines.
                return ItensPedidoVenda.Where(x => x.Cancelado == false).Sum(x => x.ValorTotalItem);
            }
        }

        public virtual decimal SaldoTotalPedido
        {
            get
            {
                // Sums the open balance value of non-cancelled lines. Each line walks every linked
                // invoice and till operation, so the work grows with the number of lines times the
                // number of linked documents.
                return ItensPedidoVenda.Where(x => x.Cancelado == false).Sum(x => x.ValorSaldoTotalItem);
            }
        }
    }
}
