/*
 * Holds a barcode synonym of a product variation: product, variation id, barcode, logistic unit
 * sigla, audit fields and a label count. It can be cloned shallowly and is hashed on barcode and
 * product id.
 */
using System;
using System.Transactions;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidades.Logistica
{
    public class LGT_Produto_Sinonimo : IEntidade, ICloneable
    {
        #region Propriedades

        public virtual LGT_Produto Produto { get; set; }
        public virtual short Id_Variacao { get; set; }
        public virtual string Codigo_Barras { get; set; }
        public virtual string Sigla_Unidade_Logistica { get; set; }
        public virtual short Id_Usuario_Cadastro { get; set; }
        public virtual DateTime Data_Hora_Cadastro { get; set; }
        public virtual short? Id_Usuario_Alteracao { get; set; }
        public virtual DateTime? Data_Hora_Alteracao { get; set; }
        public virtual int QuantidadeEtiquetas { get; set; }

        #endregion

        #region  Referências
        public virtual LGT_Produto_Variacao Produto_Variacao { get; set; }

        #endregion

        #region Construtor

        public LGT_Produto_Sinonimo()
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
            // Codigo_Barras and Produto must both be set before hashing. Equality stays with the
            // base Equals.
            return Codigo_Barras.GetHashCode() ^ Produto.Id_Produto.GetHashCode();
        }

        #endregion

        #region Clonar

        public virtual object Clone()
        {
            // MemberwiseClone copies fields shallowly, so the clone shares the same Produto and
            // Produto_Variacao instances as the original.
            return MemberwiseClone();
        }


        #endregion
    }
}
