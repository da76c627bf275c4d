/*
 * Holds the settings of one online store: the branch and price table it sells with, its address,
 * and the login and consumer key and secret used to reach it.
 */
using SyveVio.Dominio.Entidades.Pessoas;

namespace SyveVio.Dominio.Entidade.Comercial
{
    public class COM_Loja_Virtual : IEntidade
    {
        public virtual int Id_Loja_Virtual { get; set; }
        public virtual PES_Filial Filial { get; set; }
        public virtual string Descricao { get; set; }
        public virtual COM_Tabela_Preco Tabela_Preco { get; set; }
        public virtual string Url_Loja_Virtual { get; set; }
        public virtual string Usuario_Loja_Virtual { get; set; }
        public virtual string Senha_Loja_Virtual { get; set; }
        public virtual string Consumer_Key { get; set; }
        public virtual string Consumer_Secret { get; set; }
    }

}
