/*
 * Holds a scale entry with an id, description, URL and integer code. LGT_Produto has an
 * Enviar_Balanca flag but no reference to this type.
 */
using System.Transactions;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidades.Sistema
{
    public class SIS_Balancas : IEntidade 
    {
        #region Propriedades

        public virtual int Id_Balanca { get; set; }
        public virtual string Descricao { get; set; }
        public virtual string Url { get; set; }
        public virtual int Codigo { get; set; }

        #endregion

        #region Construtor

        public SIS_Balancas()
        {

        }
        #endregion
    }
}
