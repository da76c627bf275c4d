/*
 * Holds legal-person details: CNPJ, state registration, trade name, SUFRAMA code and a state
 * registration indicator.
 */
using System;

namespace SyveVio.Dominio.Entidades.Pessoas
{
    public class PES_Pessoa_Juridica:IEntidade
    {
        #region Propriedades
        public virtual Int32 Id_Entidade { get; set; }
        public virtual String Cnpj { get; set; }
        public virtual String Ie { get; set; }
        public virtual String Nome_Fantasia { get; set; }
        public virtual String Suframa { get; set; }
        /// <summary>
        /// Unlike in PES_Pessoa_Fisica, this indicator is a non-nullable int and defaults to zero.
        /// </summary>
        public virtual Int32 IndicadorIE { get; set; }
        #endregion

        #region Construtor
        public PES_Pessoa_Juridica()
        {

        }
        #endregion
    }
}
