/*
 * Maps the user entity to the usuario table: login, name, flags, password, email and profile id as
 * columns, plus many-to-one links to a required working branch and an optional linked entity.
 */
using SyveVio.Dominio.Entidades.Sistema;
using FluentNHibernate.Mapping;
using System;

namespace SyveVio.Dominio.Mapeamento.Sistema
{
    public class SIS_UsuarioMap : ClassMap<SIS_Usuario>
    {
        public SIS_UsuarioMap()
        {
            this.Table("usuario");
            // Assigned means NHibernate generates no key: the caller must set Id_Usuario before
            // saving.
            this.Id(x => x.Id_Usuario, "id_usuario").GeneratedBy.Assigned();
            this.Map(x => x.Login, "login").Length(10).Not.Nullable();
            this.Map(x => x.Nome, "nome").Length(40).Not.Nullable();
            this.Map(x => x.Ativo, "ativo").Not.Nullable();
            this.Map(x => x.Senha, "senha").Length(32);
            this.Map(x => x.Id_Ultimo_Correio_Eletronico_Lido, "id_ultimo_correio_eletronico_lido");
            // The profile is held as a raw id column, not as a reference like the branch and
            // entity below.
            this.Map(x => x.Id_Perfil_Usuario, "id_perfil_usuario").Not.Nullable();
            this.Map(x => x.Vendedor, "vendedor").Not.Nullable();
            this.Map(x => x.Email, "email").Length(80).Not.Nullable();
            this.Map(x => x.Tecnico, "tecnico").Not.Nullable();
            this.References(x => x.Filial_Trabalho, "id_filial_trabalho").Not.Nullable();
            this.References(x => x.Entidade, "id_entidade");
             
        }
    }
}
