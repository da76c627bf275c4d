/*
 * Holds one item of a product classification: a short id, the owning classification, a description
 * and a nullable inactive flag. LGT_Produto_Classificacao pairs such an item with a product.
 */
using System;
using System.Transactions;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidades.Logistica
{
    public class LGT_Item_Classificacao_Produto : IEntidade
    {
        #region Propriedades

        public virtual short Id_Item { get; set; }
        public virtual LGT_Classificacao_Produto Classificacao { get; set; }
        public virtual string Descricao { get; set; }
        public virtual Nullable<bool> Inativo { get; set; }


        #endregion

        #region Construtor

        public LGT_Item_Classificacao_Produto()
        {

        }
        #endregion
    }
}
