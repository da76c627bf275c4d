/*
 * Holds a product classification with a short id, a description and an inactive flag. The flag is
 * nullable, so it can be unset as well as true or false. LGT_Item_Classificacao_Produto entries
 * point to it through Classificacao.
 */
using System;
using System.Transactions;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidades.Logistica
{
    public class LGT_Classificacao_Produto :IEntidade 
    {
        #region Propriedades

        public virtual short Id_Classificacao { get; set; }
        public virtual string Descricao { get; set; }
        public virtual Nullable<bool> Inativo { get; set; }


        #endregion

        #region Construtor

        public LGT_Classificacao_Produto()
        {

        }
        #endregion
    }
}
