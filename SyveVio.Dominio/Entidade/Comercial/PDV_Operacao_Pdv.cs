/*
 * Holds one till operation with its items and many other details: the branch and user, start and
 * end times, cancellation and posting data, customer identification and fiscal printer details.
 * ValorTotalLiquido is its only derived value, summing the net totals of items that are not
 * cancelled. Sales orders reach these operations through their OperacoesPdvPedidoVenda list, and
 * COM_Item_Pedido_Venda.SaldoItem reads the items straight from ItensOperacao.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidade.Comercial
{
    public class PDV_Operacao_Pdv : IEntidade
    {
        public PDV_Operacao_Pdv()
        {
            // The item list starts empty, so ValorTotalLiquido and the order balance loops give
            // zero on a new operation instead of failing.
            ItensOperacao = new List<PDV_Item_Operacao_Pdv>();
        }

        public virtual IList<PDV_Item_Operacao_Pdv> ItensOperacao { get; set; } 
        public virtual int Id_Operacao { get; set; }
        public virtual int Id_Operacao_Referenciada { get; set; }
        public virtual Int16 Id_Usuario { get; set; }
        public virtual PES_Filial Filial { get; set; }
        public virtual Int16? Id_Ecf { get; set; }
        public virtual Int32? Id_Nota_Fiscal { get; set; }
        public virtual DateTime Data_Movimento { get; set; }
        public virtual Int16 Sequencia { get; set; }
        public virtual DateTime Data_Hora_Inicio { get; set; }
        public virtual DateTime? Data_Hora_Termino { get; set; }
        public virtual Int32 Coo { get; set; }
        public virtual Decimal Valor_Ajuste { get; set; }
        public virtual Int16 Operacao { get; set; }
        /// <summary>
        /// Cancelled is a short code here, unlike the Boolean on items; order line balances check
        /// only the item flag, not this one.
        /// </summary>
        public virtual Int16 Cancelado { get; set; }
        public virtual Int16? Id_Usuario_Cancelamento { get; set; }
        public virtual DateTime? Data_Hora_Cancelamento { get; set; }
        public virtual String Motivo_Cancelamento { get; set; }
        public virtual Int16? Id_Usuario_Lancamento { get; set; }
        public virtual DateTime? Data_Hora_Lancamento { get; set; }
        public virtual String Motivo_Lancamento { get; set; }
        public virtual Boolean Efetivacao_Estoque { get; set; }
        public virtual Boolean Efetivacao_Financeiro { get; set; }
        public virtual Int16? Id_Usuario_Desconto { get; set; }
        public virtual Int16? Id_Motivo_Desconto { get; set; }
        public virtual Decimal Valor_Desconto_Subtotal { get; set; }
        public virtual Int16 Situacao_Replicacao { get; set; }
        public virtual Int16 Situacao_Processamento { get; set; }
        public virtual Int16 Tipo_Preco_Venda { get; set; }
        public virtual Int16? Id_Usuario_Alternacao_Preco_Venda { get; set; }
        public virtual String Cpf_Cliente { get; set; }
        public virtual String Cnpj_Cliente { get; set; }
        public virtual String Nome_Cliente { get; set; }
        public virtual String Endereco_Cliente { get; set; }
        public virtual Int32? Id_Entidade_Guia { get; set; }
        public virtual String Numero_Fabricacao_Ecf { get; set; }
        public virtual String Mf_Adicional { get; set; }
        public virtual String Tipo_Ecf { get; set; }
        public virtual String Marca_Ecf { get; set; }
        public virtual Int32? Ccf { get; set; }
        public virtual DateTime? Data_Hora_Inicio_Ecf { get; set; }
        public virtual Int16? Numero_Proprietario_Ecf { get; set; }
        public virtual String Modelo_Ecf { get; set; }
        public virtual Int16? Id_Tabela_Preco { get; set; }
        public virtual Int16 Situacao_Replicacao_Multiloja { get; set; }
        public virtual Int16 Numero_Sequencial_Ecf { get; set; }
        public virtual DateTime Data_Hora_Software_Ecf { get; set; }
        public virtual String Versao_Software_Ecf { get; set; }
        public virtual PES_Entidade Cliente { get; set; }
        public virtual String Chave_Nfce { get; set; }
        public virtual String Modelo_Nf { get; set; }
        public virtual SIS_Usuario Usuario_Vendedor { get; set; }
        public virtual Int16 TipoFidelidade { get; set; }

        public virtual Decimal ValorTotalLiquido
        {
            get
            {
                // Example: items of 30.00 and 20.00 plus a cancelled 15.00 give 50.00.
                // Valor_Desconto_Subtotal and Valor_Ajuste are not applied here, so the result is
                // the item sum alone.
                return ItensOperacao.Where(x => x.Cancelado == false).Sum(x => x.Valor_Total_Liquido);
            }
        }
        /// <summary>
        /// Stored as set, not derived from the items.
        /// </summary>
        public virtual Decimal ValorUsadoFidelidade { get; set; }
    }
}
