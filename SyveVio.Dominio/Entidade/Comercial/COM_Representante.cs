/*
 * Holds a sales representative's contact data: name, address, phones, e-mail and an optional
 * entity id. ToString shows the name when there is one, so a string conversion of this object
 * yields the representative's name.
 */
using System;
using SyveVio.Dominio.Entidades.Pessoas;

namespace SyveVio.Dominio.Entidade.Comercial
{
    public class COM_Representante : IEntidade
    {
        public virtual Int16 Id_Representante { get; set; }
        public virtual string Nome { get; set; }
        public virtual string Logradouro { get; set; }
        public virtual string Endereco_Numero { get; set; }
        public virtual string Bairro { get; set; }
        public virtual string Complemento { get; set; }
        public virtual string Cep { get; set; }
        public virtual int Id_Cidade { get; set; }
        public virtual string Fone1_Ddd { get; set; }
        public virtual string Fone1_Numero { get; set; }
        public virtual string Celular_Ddd { get; set; }
        public virtual string Celular_Numero { get; set; }
        public virtual string Email { get; set; }
        public virtual string Observacao { get; set; }
        public virtual int? Id_Entidade { get; set; }

        public override string ToString()
        {
            // A null or empty name falls back to the default object ToString, which returns the
            // type's full name.
            if (!String.IsNullOrEmpty(Nome))
            {
                return Nome;
            }
            return base.ToString();
        }
    }
}
