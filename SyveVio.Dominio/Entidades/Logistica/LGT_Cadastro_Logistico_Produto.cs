/*
 * Holds a product's logistic registration under one logistic unit sigla. It stores the unit of
 * measure, a decimal multiplier and an inactive flag. For hashing, the identity is the pair of
 * product id and unit sigla.
 */
using System;
using System.Transactions;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidades.Logistica
{
    public class LGT_Cadastro_Logistico_Produto : IEntidade
    {
        #region Propriedades

        public virtual string Sigla_Unidade_Logistica { get; set; }
        public virtual int Id_Produto { get; set; }
        public virtual LGT_Unidade_Medida UnidadeMedida { get; set; }
        public virtual decimal Multiplicador { get; set; }
        public virtual bool Inativo { get; set; }
        #endregion

        #region Construtor

        public LGT_Cadastro_Logistico_Produto()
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
            // The hash XORs both key parts, so Sigla_Unidade_Logistica must be set before hashing.
            // Equality is left to the base Equals.
            return Id_Produto.GetHashCode() ^ Sigla_Unidade_Logistica.GetHashCode();
        }

        #endregion
    }
}
