/*
 * Plain data holder for a price table: short id, name, discount percentage, an active flag, the
 * registering user id and timestamp, a nullable pair for the last alteration, and a Tipo_Acrescimo
 * flag. It has no behaviour and keeps default equality.
 */
using System;

namespace SyveVio.Dominio.Entidade.Comercial
{
    /// <summary>
    /// Classe que representa a entidade COM_TABELA_PRECO. 
    /// </summary>
    public class COM_Tabela_Preco: IEntidade
    {
        #region Propriedades

        public virtual Int16 Id_Tabela_Preco { get; set; }
        public virtual String Nome { get; set; }
        public virtual Decimal Percentual_Desconto { get; set; }
        public virtual Boolean Ativo { get; set; }
        public virtual Int16 Id_Usuario_Cadastro { get; set; }
        public virtual DateTime Data_Hora_Cadastro { get; set; }
        public virtual Int16? Id_Usuario_Alteracao { get; set; }
        public virtual DateTime? Data_Hora_Alteracao { get; set; }
        public virtual Boolean Tipo_Acrescimo { get; set; }
        #endregion
    }
}
