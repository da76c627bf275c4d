/*
 * Holds natural-person details keyed by Id_Entidade, the same name as PES_Entidade's key.
 * PES_Entidade reaches it through PessoaFisica.
 */
using System;

namespace SyveVio.Dominio.Entidades.Pessoas
{
    public class PES_Pessoa_Fisica:IEntidade
    {
        #region Propriedades
        public virtual Int32 Id_Entidade { get; set; }
        public virtual String Cpf { get; set; }
        public virtual String Rg { get; set; }
        /// <summary>
        /// Birth date and the state registration indicator are nullable and may be left unset,
        /// while Sexo is a required short.
        /// </summary>
        public virtual Nullable<DateTime> Data_Nascimento { get; set; }
        public virtual Int16 Sexo { get; set; }
        public virtual String Ie { get; set; }
        public virtual Nullable<Int32> IndicadorIE { get; set; }
        public virtual String NomeMae { get; set; }
        public virtual String NomePai { get; set; }
        #endregion

        #region Construtor
        public PES_Pessoa_Fisica()
        {

        }
        #endregion
    }
}
