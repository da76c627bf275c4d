using SyveVio.Dominio.Entidade.Comercial;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidades.Sistema;
using FluentNHibernate.Mapping;
using System;

namespace SyveVio.Dominio.Mapeamento.Comercial
{
    /// <summary>
    /// Classe de mapeamento da tabela de Setor (separação de produto para impressão)
    /// </summary>
    public class COM_SetorMap : ClassMap<COM_Setor>
    {
        /// <summary>
        /// Construtor da classe de mapeamento
        /// </summary>
        public COM_SetorMap()
        {
            // A printing sector groups products for printing. Each sector must have one printer
            // and one branch.
            Table("setor");
            Id(x => x.Id_Setor, "id_setor").GeneratedBy.Native();
            Map(x => x.Nome, "nome").Length(100);
            // The default "1" applies only to generated schemas. Mapped inserts write the Ativo
            // value directly.
            Map(x => x.Ativo, "ativo").Default("1").Not.Nullable();

            References(x => x.Impressora, "id_impressora").Not.Nullable();
            References(x => x.Filial, "id_filial").Not.Nullable();
        }
    }
}
