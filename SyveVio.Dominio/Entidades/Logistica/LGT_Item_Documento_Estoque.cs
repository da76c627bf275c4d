/*
 * Describes one line of a stock document. It holds the product and variation, quantities in a
 * primary and a secondary logistic unit, unit and total values, an optional storage address and
 * counterpart address, and a serial number. For hashing, its identity is the owning document id
 * together with the item sequence.
 */
using System;
using System.Transactions;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidades.Logistica
{
    public class LGT_Item_Documento_Estoque :IEntidade 
    {
        #region Propriedades

        public virtual LGT_Documento_Estoque Documento_Estoque { get; set; }
        public virtual int Sequencia_Item { get; set; }
        public virtual LGT_Produto Produto { get; set; }
        public virtual int Id_Variacao { get; set; }
        public virtual string Codigo_Sinonimo { get; set; }
        public virtual decimal Quantidade_Secundaria { get; set; }
        public virtual string Sigla_Unidade_Logistica_Secundaria { get; set; }
        public virtual decimal Quantidade_Primaria { get; set; }
        public virtual string Sigla_Unidade_Logistica { get; set; }
        public virtual Int32? Id_Endereco_Estoque { get; set; }
        public virtual decimal Valor_Unitario { get; set; }
        public virtual decimal Valor_Total { get; set; }
        public virtual string Numero_Serie { get; set; }
        public virtual Int32? Id_Endereco_Estoque_Contrapartida { get; set; }
        #endregion

        #region Construtor

        public LGT_Item_Documento_Estoque()
        {

        }
        #endregion

        #region Sobreposição de Métodos

        public override bool Equals(object obj)
        {

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Documento_Estoque must be set before hashing. XOR is symmetric, so document 12 item
            // 3 and document 3 item 12 both hash to 12 ^ 3 = 15. Equality stays with the base
            // Equals.
            return Documento_Estoque.Id_Documento_Estoque.GetHashCode() ^ Sequencia_Item.GetHashCode();
        }

        #endregion
    }
}
