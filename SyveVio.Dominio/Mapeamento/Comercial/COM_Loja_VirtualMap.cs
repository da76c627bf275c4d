/*
 * Maps a virtual store to loja_virtual, linking it to a required branch and an optional price
 * table, and holding its URL, login and consumer key and secret as required text columns.
 */
using SyveVio.Dominio.Entidade.Comercial;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Comercial
{
    public class COM_Loja_VirtualMap : ClassMap<COM_Loja_Virtual>
    {
        public COM_Loja_VirtualMap()
        {
            Table("loja_virtual");
            // Native leaves id generation to the database dialect, so the value comes from the
            // database rather than from the code.
            Id(x => x.Id_Loja_Virtual, "id_loja_virtual").GeneratedBy.Native(); 
            References(x => x.Filial, "id_filial").Not.Nullable();
            References(x => x.Tabela_Preco, "id_tabela_preco_loja_virtual");
            Map(x => x.Descricao, "descricao").Not.Nullable().Length(200);
            Map(x => x.Url_Loja_Virtual, "url_loja_virtual").Not.Nullable().Length(200);
            Map(x => x.Usuario_Loja_Virtual, "usuario_loja_virtual").Not.Nullable().Length(100);
            Map(x => x.Senha_Loja_Virtual, "senha_loja_virtual").Not.Nullable().Length(200);
            Map(x => x.Consumer_Key, "consumer_key").Not.Nullable().Length(200);
            Map(x => x.Consumer_Secret, "consumer_secret").Not.Nullable().Length(200); 
        }
    }
}
