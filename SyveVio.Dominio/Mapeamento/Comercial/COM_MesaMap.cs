/*
 * Maps a mesa record to the table mesa, with its code, situation, colour and active flag, each
 * record bound to one required branch.
 */
using System;
using FluentNHibernate.Mapping;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidade.Comercial;

namespace SyveVio.Dominio.Mapeamento.Comercial
{
    class COM_MesaMap : ClassMap<COM_Mesa>
    {
        public COM_MesaMap()
        {
            Table("mesa");
            Id(x => x.Id_Mesa, "id_mesa").GeneratedBy.Native();
            Map(x => x.Codigo_Mesa, "codigo_mesa").Not.Nullable();
            Map(x => x.Descricao, "descricao").Length(100);
            Map(x => x.Cor, "cor").Length(80);
            Map(x => x.Situacao, "situacao").Not.Nullable();
            Map(x => x.Observacao, "observacao");
            // The default of 1 goes into the generated schema and fills ativa when an insert
            // leaves that column out.
            Map(x => x.Ativa, "ativa").Default("1").Not.Nullable();

            References(x => x.Filial, "id_filial").Not.Nullable();
        }
    }
}
