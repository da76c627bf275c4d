/*
 * Holds one product variation, identified by the product and a short variation id. It stores a
 * name, status, optional items and names from variation tables A and B, critical and initial
 * stock, and virtual store data. Its barcode synonym list starts empty. Hashing uses the variation
 * id and product id, and ToString shows the name when present.
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidades.Logistica
{
    public class LGT_Produto_Variacao : IEntidade
    {
        /// <summary>
        /// Starts as an empty list in the constructor. LGT_Produto keeps its own ProdutoSinonimos
        /// list, and each LGT_Produto_Sinonimo points back to a variation through Produto_Variacao.
        /// </summary>
        public virtual IList<LGT_Produto_Sinonimo> ProdutoSinonimos { get; set; }
        
        #region Propriedades

        public virtual LGT_Produto Produto { get; set; }
        public virtual short Id_Variacao { get; set; }
        public virtual string Nome { get; set; }
        public virtual short Situacao { get; set; }
        public virtual Nullable<short> Id_Item_Tabela_Variacao_A { get; set; }
        public virtual Nullable<short> Id_Item_Tabela_Variacao_B { get; set; }
        public virtual string Referencia_Interna_Variacao { get; set; }
        public virtual string Nome_Variacao_A { get; set; }
        public virtual string Nome_Variacao_B { get; set; }
        /// <summary>
        /// Both stock values are nullable, so an unset value is kept apart from zero.
        /// </summary>
        public virtual Nullable<decimal> Estoque_Critico { get; set; }
        public virtual Nullable<decimal> Estoque_Inicial { get; set; }
        public virtual string Cod_Importacao { get; set; }

        public virtual bool Integracao_Loja_Virtual { get; set; }
        public virtual Enumerados.SituacaoLojaVirtual Situacao_Loja_Virtual { get; set; }
        public virtual Int32 Id_Loja_Virtual { get; set; }

        #endregion

        #region Construtor

        public LGT_Produto_Variacao()
        {
            this.ProdutoSinonimos = new List<LGT_Produto_Sinonimo>();
        }
        #endregion

        #region Sobreposição de Métodos

        public override bool Equals(object obj)
        {

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Produto must be set before hashing, since its Id_Produto is read. Equality stays
            // with the base Equals.
            return Id_Variacao.GetHashCode() ^ Produto.Id_Produto.GetHashCode();
        }

        public override string ToString()
        {
            if (!String.IsNullOrEmpty(Nome))
            {
                return Nome;
            }
            else
                return base.ToString();
        }
        #endregion
    }
}
