/*
 * Maps a user's printer assignment: a generated key, a principal flag, and many-to-one links to a
 * required printer and user and an optional sector.
 */
using SyveVio.Dominio.Entidade.Sistema;
using FluentNHibernate.Mapping;
using System;

namespace SyveVio.Dominio.Mapeamento.Sistema
{
    public class SIS_Usuario_ImpressoraMap : ClassMap<SIS_Usuario_Impressora>
    {
        public SIS_Usuario_ImpressoraMap()
        {
            this.Table("usuario_impressora");
            this.Id(x => x.Id_Usuario_Impressora, "id_usuario_impressora").GeneratedBy.Native();
            this.Map(x => x.Principal, "principal");
            // Setor has no Not.Nullable, so an assignment may exist without a sector.
            this.References(x => x.Setor, "id_setor"); 
            this.References(x => x.Impressora, "id_impressora").Not.Nullable();
            this.References(x => x.Usuario, "id_usuario").Not.Nullable();             
        }
    }
}
