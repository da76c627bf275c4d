/*
 * Holds a federal unit with its name, IBGE code, country and a FundoPobreza decimal.
 */
using System.Transactions;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidades.Pessoas
{
    public class PES_Uf :IEntidade 
    {
        #region Propriedades
        /// <summary>
        /// The key is the Uf string itself rather than a numeric id.
        /// </summary>
        public virtual string Uf { get; set; }
        public virtual string Nome { get; set; }
        public virtual string Id_Ibge { get; set; }

        public virtual PES_Pais Pais { get; set; }
        public virtual decimal FundoPobreza { get; set; }

        #endregion

        #region Construtor
        public PES_Uf()
        {

        }
        #endregion
    }
}
