/*
 * Maps a point-of-sale group to table ponto_venda_grupo, with a database-generated id and a
 * description of at most 80 characters.
 */
using FluentNHibernate.Mapping;
using SyveVio.Dominio.Entidades.Acessos;

namespace SyveVio.Dominio.Mapeamento.Acessos
{
    public class PontoVendaGrupoMap : ClassMap<PontoVendaGrupo>
    {
        public PontoVendaGrupoMap()
        {
            Table("ponto_venda_grupo");
            Id(x => x.Id, "id_ponto_venda_grupo").GeneratedBy.Native();
            Map(x => x.Descricao, "descricao").Length(80);
        }
    }
}
