/*
 * Maps the value granted to a user profile for one access permission, stored as a permission value
 * id.
 */
using SyveVio.Dominio.Entidades.Sistema;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Sistema
{
    public class SIS_Permissao_Acesso_Perfil_UsuarioMap : ClassMap<SIS_Permissao_Acesso_Perfil_Usuario>
    {
        public SIS_Permissao_Acesso_Perfil_UsuarioMap()
        {
            this.Table("permissao_acesso_perfil_usuario");
            // The pair of profile id and permission id is the whole key, so each profile holds at
            // most one value per permission.
            this.CompositeId()
                .KeyProperty(x => x.Id_Perfil_Usuario, "id_perfil_usuario")
                .KeyProperty(x => x.Id_Permissao_Acesso, "id_permissao_acesso");
                
            this.Map(x => x.Id_Valor_Permissao_Acesso, "id_valor_permissao_acesso");
        }
    }
}
