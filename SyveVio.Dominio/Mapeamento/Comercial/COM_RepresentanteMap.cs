/*
 * Maps a sales representative to the representante table, with address, phone, e-mail and note
 * columns.
 */
namespace SyveVio.Dominio.Mapeamento.Comercial
{
    using SyveVio.Dominio.Entidade.Comercial;
    using FluentNHibernate.Mapping;

    public class COM_RepresentanteMap : ClassMap<COM_Representante>
    {
        public COM_RepresentanteMap()
        {
            this.Table("representante");
            this.Id(x => x.Id_Representante).Column("id_representante").GeneratedBy.Native();

            this.Map(x => x.Nome).Not.Nullable().Length(80).Column("nome");
            this.Map(x => x.Logradouro).Not.Nullable().Length(80).Column("logradouro");
            this.Map(x => x.Endereco_Numero).Not.Nullable().Length(7).Column("endereco_numero");
            this.Map(x => x.Bairro).Not.Nullable().Length(80).Column("bairro");
            this.Map(x => x.Complemento).Not.Nullable().Length(80).Column("complemento");            
            // Length 8 holds a CEP as bare digits, e.g. 01234567; with the hyphen it would need 9.
            this.Map(x => x.Cep).Not.Nullable().Length(8).Column("cep");
            // Id_Cidade and Id_Entidade are plain numbers, not references, so no city or entity
            // object is loaded. The city is required, while the entity link may be null.
            this.Map(x => x.Id_Cidade).Column("id_cidade").Not.Nullable();
            this.Map(x => x.Fone1_Ddd).Not.Nullable().Length(2).Column("fone1_ddd");
            this.Map(x => x.Fone1_Numero).Not.Nullable().Length(8).Column("fone1_numero");
            this.Map(x => x.Celular_Ddd).Not.Nullable().Length(2).Column("celular_ddd");
            // Unlike the 8-character landline, the mobile number allows 18 characters and is the
            // only optional contact field.
            this.Map(x => x.Celular_Numero).Length(18).Column("celular_numero");
            this.Map(x => x.Email).Not.Nullable().Length(80).Column("email");            
            this.Map(x => x.Observacao).Not.Nullable().Length(512).Column("observacao");
            this.Map(x => x.Id_Entidade).Column("id_entidade");
        }
    }
}
