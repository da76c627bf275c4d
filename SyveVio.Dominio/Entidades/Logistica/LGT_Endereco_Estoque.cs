/*
 * Describes a storage address inside a branch's stock location, with a composite code and five
 * numeric levels. The Filial and LocalEstoque references can be set only from this class or a
 * subclass, while the plain ids Id_Filial and Id_Local_Estoque are public.
 */
using System;
using System.Transactions;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidades.Logistica
{
    public class LGT_Endereco_Estoque : IEntidade 
    {
        #region Propriedades

        public virtual Int32 Id_Endereco_Estoque { get; set; }
        public virtual short Id_Filial { get; set; }
        public virtual string Descricao { get; set; }
        public virtual short Id_Local_Estoque { get; set; }
        public virtual string Codigo_Composto { get; set; }
        /// <summary>
        /// LGT_Local_Estoque has a Cfg_Niveis_Endereco setting for a number of address levels; all
        /// five level fields here are non-nullable shorts.
        /// </summary>
        public virtual short Nivel1 { get; set; }
        public virtual short Nivel2 { get; set; }
        public virtual short Nivel3 { get; set; }
        public virtual short Nivel4 { get; set; }
        public virtual short Nivel5 { get; set; }
        public virtual bool Inativo { get; set; }

        #endregion

        #region Referências

        public virtual PES_Filial Filial { get; protected set; }
        public virtual LGT_Local_Estoque LocalEstoque { get; protected set; }

        #endregion

        #region Construtor

        public LGT_Endereco_Estoque()
        {

        }
        #endregion
    }
}
