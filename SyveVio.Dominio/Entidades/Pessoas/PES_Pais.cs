/*
 * Holds a country with a short id, a name and an IBGE code kept as a string; PES_Uf points to it
 * through Pais.
 */
using System.Transactions;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidades.Pessoas
{
    public class PES_Pais :IEntidade 
    {
        #region Propriedades
        public virtual short Id_Pais { get; set; }
        public virtual string Nome { get; set; }
        public virtual string Id_Ibge { get; set; }
        #endregion

        #region Construtor
        public PES_Pais()
        {

        }
        #endregion
    }
}
