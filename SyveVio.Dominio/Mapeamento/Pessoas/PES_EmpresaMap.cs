/*
 * Maps the PES_Empresa entity to the empresa table. The key is set by the application, and the
 * name is required, at most 80 characters.
 */
using System;
using FluentNHibernate.Mapping;
using SyveVio.Dominio.Entidades.Pessoas;

namespace SyveVio.Dominio.Mapeamento.Pessoas
{
    public class PES_EmpresaMap : ClassMap<PES_Empresa>
    {
        public PES_EmpresaMap()
        {
            Table("empresa");
            Id(x => x.Id_Empresa, "id_empresa").GeneratedBy.Assigned();
            Map(x => x.Nome, "nome").Length(80).Not.Nullable();
        }
    }
}
