/*
 * Holds an activation record, made of an integer id and its activation code as a string, with no
 * behavior of its own.
 */
using System.Transactions;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidades.Sistema
{
    public class SIS_Ativacao :IEntidade
    {
        #region Propriedades

        public virtual int Id_Ativacao { get; set; }
        public virtual string Codigo_Ativacao { get; set; }


        #endregion

        #region Construtor

        public SIS_Ativacao()
        {

        }
        #endregion
    }
}
