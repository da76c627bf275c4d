/*
 * Grants a permission to a user profile, optionally with a value id. Equality is defined by the
 * pair of profile id and permission id.
 */
using System;
using System.Transactions;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidades.Sistema
{
    public class SIS_Permissao_Acesso_Perfil_Usuario : IEntidade
    {
        #region Propriedades

        public virtual short Id_Perfil_Usuario { get; set; }
        public virtual string Id_Permissao_Acesso { get; set; }
        public virtual Nullable<Int16> Id_Valor_Permissao_Acesso { get; set; }

        #endregion


        #region Construtor

        public SIS_Permissao_Acesso_Perfil_Usuario()
        {

        }

        #endregion

        #region Sobreposição de Métodos

        public override bool Equals(object obj)
        {
            var outro = obj as SIS_Permissao_Acesso_Perfil_Usuario;
            // Compares key values, not references. Two instances with the same profile and
            // permission are equal whatever their value id, and two null permission ids also
            // match.
            return outro != null && outro.Id_Perfil_Usuario == Id_Perfil_Usuario && outro.Id_Permissao_Acesso == Id_Permissao_Acesso;
        }

        public override int GetHashCode()
        {
            // Id_Permissao_Acesso must be non-null to hash. Equal instances share both keys, so
            // their hashes match.
            return Id_Perfil_Usuario.GetHashCode() ^ Id_Permissao_Acesso.GetHashCode();
        }

        #endregion
    }
}
