/*
 * Holds a product brand: a short id, name, own-brand flag, optional brand code and virtual store
 * id. LGT_Produto refers to it through Marca_Produto.
 */
using System;
using System.Transactions;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidades.Logistica
{
    public class LGT_Marca_Produto : IEntidade
    {
        #region Propriedades

        public virtual Int16 Id_Marca_Produto { get; set; }
        public virtual String Nome { get; set; }
        public virtual Boolean Marca_Propria { get; set; }
        public virtual Nullable<Int16> Cod_Marca { get; set; }
        public virtual Int32 Id_Loja_Virtual { get; set; }


        #endregion

        #region Construtor

        public LGT_Marca_Produto()
        {

        }
        #endregion
    }
}
