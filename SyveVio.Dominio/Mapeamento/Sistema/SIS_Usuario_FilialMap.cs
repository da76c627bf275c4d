/*
 * Maps usuario_filial, a link table whose only columns are the user id and branch id, together
 * forming the key.
 */
using SyveVio.Dominio.Entidades.Sistema;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Sistema
{
    public class SIS_Usuario_FilialMap : ClassMap<SIS_Usuario_Filial>
    {
        public SIS_Usuario_FilialMap()
        {
            this.Table("usuario_filial");
            this.CompositeId()
                .KeyProperty(x => x.Id_Usuario, "id_usuario")
                .KeyProperty(x => x.Id_Filial, "id_filial");
        }
    }
}
