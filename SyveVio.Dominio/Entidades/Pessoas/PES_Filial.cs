/*
 * Holds a company branch. It stores code, legal and trade names, tax registrations, address and
 * city, phones, site and mail, SPED profile and activity type, CSC id and value, a logo image,
 * certificate name and service hours. ToString prefers the trade name. Stock locations and
 * addresses refer to a branch by Id_Filial.
 */
using System;
using System.Transactions;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidades.Pessoas
{
    public class PES_Filial : IEntidade
    {
        #region Propriedades

        public virtual short Id_Filial { get; set; }
        public virtual PES_Empresa Empresa { get; set; }
        public virtual short Codigo_Filial { get; set; }
        public virtual string Razao_Social { get; set; }
        public virtual string Nome_Fantasia { get; set; }
        public virtual string Apelido { get; set; }
        /// <summary>
        /// Cnpj and Ie are strings, so leading zeros and formatting stay as given.
        /// </summary>
        public virtual string Cnpj { get; set; }
        public virtual string Ie { get; set; }
        public virtual string Logradouro { get; set; }
        public virtual string Endereco_Numero { get; set; }
        public virtual string Complemento { get; set; }
        public virtual string Bairro { get; set; }
        public virtual string Cep { get; set; }
        public virtual PES_Cidade Cidade { get; set; }
        public virtual string Fone1_Ddd { get; set; }
        public virtual string Fone1_Numero { get; set; }
        public virtual string Fone2_Ddd { get; set; }
        public virtual string Fone2_Numero { get; set; }
        public virtual string Site { get; set; }
        public virtual string Email { get; set; }
        public virtual string Im { get; set; }
        public virtual string Suframa { get; set; }
        public virtual short Id_Perfil_Sped { get; set; }
        public virtual short Tipo_Atividade { get; set; }
        public virtual bool Cnpj_Portal { get; set; }
        public virtual String Id_CSC { get; set; }
        public virtual String CSC { get; set; }
        public virtual Byte[] Imagem_Logo { get; set; }
        public virtual String Nome_Certificado { get; set; }
        /// <summary>
        /// The service window is two time-of-day values, the same shape used in PES_Entidade.
        /// </summary>
        public virtual TimeSpan Hora_Atendimento_Inicio { get; set; }
        public virtual TimeSpan Hora_Atendimento_Fim { get; set; }


        #endregion

        #region Construtor

        public PES_Filial()
        {

        }
        #endregion

        #region Sobreposição de Métodos

        /// <summary>
        /// Uses Nome_Fantasia rather than Razao_Social, and falls back to the base ToString when
        /// the trade name is null or empty.
        /// </summary>
        public override String ToString()
        {
            if (!String.IsNullOrEmpty(this.Nome_Fantasia))
            {
                return this.Nome_Fantasia;
            }
            else
            {
                return base.ToString();
            }
        }

        #endregion

    }
}
