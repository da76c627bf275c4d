/*
 * Holds a system user: login, name, active flag, password, last read mail id, profile id, working
 * branch, seller and technician flags, email and linked PES_Entidade. Id_Perfil_Usuario has the
 * same name as the profile key in SIS_Permissao_Acesso_Perfil_Usuario.
 */
using System;
using System.Transactions;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidades.Sistema
{
    public class SIS_Usuario : IEntidade
    {
        #region Propriedades

        public virtual short Id_Usuario { get; set; }
        public virtual string Login { get; set; }
        public virtual string Nome { get; set; }
        public virtual bool Ativo { get; set; }
        public virtual string Senha { get; set; }
        public virtual Nullable<Int32> Id_Ultimo_Correio_Eletronico_Lido { get; set; }
        public virtual short Id_Perfil_Usuario { get; set; }
        public virtual PES_Filial Filial_Trabalho { get; set; }
        public virtual bool Vendedor { get; set; }
        public virtual string Email { get; set; }
        public virtual PES_Entidade Entidade { get; set; }
        public virtual bool Tecnico { get; set; }
        #endregion

        #region Construtor

        public SIS_Usuario()
        {

        }
        #endregion

        #region Sobreposição de Métodos

        public override string ToString()
        {
            // Shows Nome when present; a null or empty name falls back to the base ToString.
            if (!string.IsNullOrEmpty(this.Nome))
            {
                return this.Nome;
            }
            else
            {
                return base.ToString();
            }
        }

        #endregion

    }
}
