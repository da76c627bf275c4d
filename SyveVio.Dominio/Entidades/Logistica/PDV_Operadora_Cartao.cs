/*
 * Describes a card operator with name, network name and transaction type. It also has optional
 * days to first due date, admin fee and use type, an invoice code, and active and default flags.
 */
using System.Transactions;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidades.Logistica
{
    public class PDV_Operadora_Cartao :IEntidade 
    {
        #region Propriedades
        public virtual short Id_Operadora_Cartao { get; set; }
        public virtual string Nome { get; set; }
        public virtual string Nome_Rede { get; set; }
        public virtual short Tipo_Transacao { get; set; }
        /// <summary>
        /// These nullable fields let an operator be stored with no first-due delay, fee or use
        /// type.
        /// </summary>
        public virtual int? Quantidade_Dias_Primeiro_Venc { get; set; }
        public virtual decimal? Taxa_Adm_Operadora { get; set; }
        public virtual Enumerados.TipoUtilizacaoOperadoraCartao? Tipo_Utilizacao { get; set; }
        public virtual string Codigo_Nota_Fiscal { get; set; }
        public virtual bool Ativa { get; set; }
        public virtual bool Padrao { get; set; }
        #endregion

        #region Construtor

        public PDV_Operadora_Cartao()
        {

        }
        #endregion
    }
}
