/*
 * Links a product to one of its inputs by plain ids and adds a quantity, an input type and a
 * multiple flag. Equality is left as inherited, while the hash code mixes the two product ids.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace SyveVio.Dominio.Entidade.Logistica
{
    /// <summary>
    /// Table [LGT_Produto_Insumo]
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class LGT_Produto_Insumo : IEntidade
    {
        /// <summary>
        /// Id_Produto
        /// </summary>
        public virtual Int32 Id_Produto { get; set; }
        /// <summary>
        /// Id_Produto_Insumo
        /// </summary>
        public virtual Int32 Id_Produto_Insumo { get; set; }
        /// <summary>
        /// Id_Variacao_Insumo
        /// </summary>
        public virtual Int16 Id_Variacao_Insumo { get; set; }
        /// <summary>
        /// Quantidade
        /// </summary>
        public virtual Decimal Quantidade { get; set; }
        public virtual Int16 TipoInsumo { get; set; }
        public virtual Boolean PermiteMultiplo { get; set; }

        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // An Int32 hash code is the value itself, so ids 5 and 3 give 5 ^ 3 = 6. Swapping the
            // ids gives the same 6, and two equal ids give 0.
            return (Id_Produto.GetHashCode()) ^ (Id_Produto_Insumo.GetHashCode());
        }
    }
}
