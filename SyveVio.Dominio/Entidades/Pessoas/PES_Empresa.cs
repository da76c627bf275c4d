/*
 * Holds a company with a short id and a name; PES_Filial refers to it through Empresa.
 */
using System.Transactions;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidades.Pessoas
{
    public class PES_Empresa : IEntidade
    {
        #region Propriedades

        public virtual short Id_Empresa { get; set; }
        public virtual string Nome { get; set; }

        #endregion

        #region Construtor

        public PES_Empresa()
        {

        }
        #endregion
    }
}
