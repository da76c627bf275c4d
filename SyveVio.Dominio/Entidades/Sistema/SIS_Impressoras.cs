/*
 * Describes a printer: description, printer name, port, network address, communication type, model
 * and a main-printer flag. LGT_Hierarquia_Produto refers to one through LocalImpressao.
 */
using System.Transactions;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidades.Sistema
{
    public class SIS_Impressoras : IEntidade 
    {
        #region Propriedades
        public virtual int Id_Impressora { get; set; }
        public virtual string Descricao { get; set; }
        public virtual string Nome_Impressora { get; set; }
        public virtual string Porta { get; set; }
        public virtual string Endereco_Rede { get; set; }
        public virtual Enumerados.TipoComunicacaoImpressora Tipo_Comunicacao { get; set; }
        public virtual Enumerados.ModeloImpressora Modelo_Impressora { get; set; }
        public virtual bool Principal { get; set; }
        #endregion

        #region Construtor

        public SIS_Impressoras()
        {
            
        }
        #endregion
    }
}
