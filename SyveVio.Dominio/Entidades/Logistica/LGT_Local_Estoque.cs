/*
 * Holds a stock location of a branch, keyed by branch id and location id. Its settings cover
 * address control, the number of address levels and whether negative stock is accepted.
 */
using System;
using System.Transactions;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidades.Logistica
{
    public class LGT_Local_Estoque : IEntidade
    {
        #region Propriedades

        public virtual short Id_Filial { get; set; }
        public virtual short Id_Local_Estoque { get; set; }
        public virtual string Nome { get; set; }
        public virtual Boolean Cfg_Controlar_Enderecos { get; set; }
        public virtual Int16 Cfg_Niveis_Endereco { get; set; }
        public virtual Boolean Cfg_Aceita_Negativo { get; set; }
        #endregion

        #region Construtor

        public LGT_Local_Estoque()
        {

        }
        #endregion

        #region Sobreposição de Métodos

        public override bool Equals(object obj)
        {

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Both short ids are XORed into the hash; Equals defers to the base implementation,
            // which this class does not change.
            return Id_Filial.GetHashCode() ^ Id_Local_Estoque.GetHashCode();
        }

        #endregion

    }
}
