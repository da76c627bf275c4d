/*
 * Holds one Fatura entry of a fiscal note: due date, amount, optional document ids, a nullable
 * paid flag, and links to an account plan entry and a payment record.
 * FIS_Nota_Fiscal.AdicionarFatura uses Sequencia_Fatura_Nota_Fiscal as its per-note duplicate key.
 */
using System;

namespace SyveVio.Dominio.Entidade.Fiscal
{
    public class FIS_Fatura_Nota_Fiscal : IEntidade
    {
        public virtual FIS_Nota_Fiscal Nota_Fiscal { get; set; }
        public virtual Int16 Sequencia_Fatura_Nota_Fiscal { get; set; }
        public virtual DateTime Data_Vencimento { get; set; }
        public virtual Decimal Valor { get; set; }
        public virtual Int32? Id_Documento_Receber { get; set; }
        public virtual Int32? Id_Documento_Pagar { get; set; }
        public virtual Int16? Id_Tipo_Documento_Financeiro { get; set; }
        public virtual String Id_Centro_Custo { get; set; }
        public virtual Int32 Id_Fatura { get; set; }
        public virtual Boolean? Pago { get; set; }
        public virtual string Numero_Fatura { get; set; }

        public virtual FIN_Plano_De_Contas Conta_Contabil { get; set; }

        public virtual FIS_Pagamento_Nota_Fiscal Pagamento_Nota_Fiscal { get; set; }
    }
}
