/*
 * Links a user to a branch by two short ids, with no references held. Hashing uses both ids, and
 * equality is left to the base Equals.
 */
using System;
using System.Transactions;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidades.Sistema
{
    public class SIS_Usuario_Filial : IEntidade
    {
        #region Propriedades

        public virtual short Id_Usuario { get; set; }
        public virtual short Id_Filial { get; set; }

        #endregion

        #region Construtor

        public SIS_Usuario_Filial()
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
            // Both ids are shorts hashed the same way and XORed, so swapping the user id and
            // branch id gives the same hash.
            return Id_Usuario.GetHashCode() ^ Id_Filial.GetHashCode();
        }

        #endregion
    }
}
