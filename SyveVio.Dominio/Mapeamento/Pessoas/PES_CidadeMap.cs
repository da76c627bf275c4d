/*
 * Maps the city entity to the cidade table with a database-generated key, a required name and IBGE
 * code, and a required many-to-one link through the uf column.
 */
using SyveVio.Dominio.Entidades.Pessoas;
using FluentNHibernate.Mapping;
using System;

namespace SyveVio.Dominio.Mapeamento.Pessoas
{
    public class PES_CidadeMap : ClassMap<PES_Cidade>
    {
         public PES_CidadeMap()
        {
            this.Table("cidade");
            this.Id(x => x.Id_Cidade, "id_cidade").GeneratedBy.Native();
            this.Map(x => x.Nome, "nome").Length(80).Not.Nullable();
            this.Map(x => x.Id_Ibge, "id_ibge").Length(8).Not.Nullable();
            this.References(x => x.Uf, "uf").Not.Nullable(); 
        }
    }
}
