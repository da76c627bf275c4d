/*
 * Maps a customer to table cliente with a database-generated key, and id_empresa links it to its
 * company. EfetuarValidacoesNecessarias has no mapping here, so it is never written to the table.
 */
using FluentNHibernate.Mapping;
using SyveVio.Dominio.Entidades.Cadastros;

namespace SyveVio.Dominio.Mapeamento.Cadastros
{
    public class ClienteMap : ClassMap<Cliente>
    {
        public ClienteMap()
        {
            Table("cliente");
            Id(x => x.Id, "id_cliente").GeneratedBy.Native();
            Map(x => x.Nome, "nome").Length(80);
            Map(x => x.Bairro, "bairro").Length(80);
            References(x => x.Empresa, "id_empresa");
        }
    }
}
