/*
 * Links one product to one item of a classification, under its own short id. The classification is
 * kept as well, beside Item_Classificacao, which carries its own Classificacao.
 */
using System.Transactions;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidades.Logistica
{
    public class LGT_Produto_Classificacao : IEntidade
    {
        #region Propriedades
        public virtual short Id_Produto_Classificacao { get; set; }
        public virtual LGT_Classificacao_Produto Classificacao { get; set; }
        
        public virtual LGT_Item_Classificacao_Produto Item_Classificacao { get; set; }
        public virtual LGT_Produto Produto { get; set; }


        #endregion

        #region Construtor

        public LGT_Produto_Classificacao()
        {

        }
        #endregion
    }
}
