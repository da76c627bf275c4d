/*
 * Maps a price table to tabela_preco with a discount percentage, an active flag and audit columns.
 * The creation user and time are required, while the alteration pair may stay null.
 */
namespace SyveVio.Dominio.Mapeamento.Comercial
{
    using SyveVio.Dominio.Entidade.Comercial;
    using FluentNHibernate.Mapping;

    public class COM_Tabela_PrecoMap : ClassMap<COM_Tabela_Preco>
    {
        public COM_Tabela_PrecoMap()
        {
            this.Table("tabela_preco");
            this.Id(x => x.Id_Tabela_Preco).Column("id_tabela_preco").GeneratedBy.Native();

            this.Map(x => x.Nome).Not.Nullable().Length(40).Column("nome");
            // Precision 5 with scale 2 allows values up to 999.99, e.g. 12.50.
            this.Map(x => x.Percentual_Desconto).Precision(5).Scale(2).Not.Nullable().Column("percentual_desconto");
            this.Map(x => x.Ativo).Not.Nullable().Column("ativo");
            this.Map(x => x.Id_Usuario_Cadastro).Not.Nullable().Column("id_usuario_cadastro");
            this.Map(x => x.Data_Hora_Cadastro).Not.Nullable().Column("data_hora_cadastro");
            this.Map(x => x.Id_Usuario_Alteracao).Column("id_usuario_alteracao");
            this.Map(x => x.Data_Hora_Alteracao).Column("data_hora_alteracao");
            // Default("false") only sets the column default in the generated schema; an entity
            // saved through this mapping still writes its own value on insert.
            this.Map(x => x.Tipo_Acrescimo).Not.Nullable().Column("tipo_acrescimo").Default("false");

        }        
    }
}
