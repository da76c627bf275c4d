/*
 * Models one node of a product hierarchy. It holds a string id, a name and the parent's id, plus a
 * Sequencia value. Other fields cover virtual store id and status, two display colors, a part
 * count, a printer, an integration flag and a sector.
 */
using System;
using System.Transactions;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidades.Logistica
{
    public class LGT_Hierarquia_Produto : IEntidade
    {
        #region Propriedades

        public virtual string Id_Hierarquia_Produto { get; set; }
        public virtual string Nome { get; set; }
        /// <summary>
        /// The parent is kept as a string id rather than a reference, so moving up the tree needs a
        /// lookup by id.
        /// </summary>
        public virtual string Id_Hierarquia_Produto_Pai { get; set; }
        public virtual Int16 Sequencia { get; set; }
        public virtual int Id_Loja_Virtual { get; set; }
        public virtual Enumerados.SituacaoLojaVirtual Situacao_Loja_Virtual { get; set; }
        /// <summary>
        /// This property is read-only and recomputed on every read. It passes the current
        /// Situacao_Loja_Virtual and its enum type to EnumHelper.RetornaDescricaoDoEnumerado and
        /// returns that result.
        /// </summary>
        public virtual string Descricao_Situacao_Loja_Virtual
        {
            get
            {
                return EnumHelper.RetornaDescricaoDoEnumerado(
                    this.Situacao_Loja_Virtual,
                    typeof(Enumerados.SituacaoLojaVirtual));
            }
        }
        public virtual string Cor_Padrao_Hierarquia { get; set; }
        public virtual string Cor_Padrao_Texto_Hierarquia { get; set; }
        public virtual short Quantidade_Partes { get; set; }

        public virtual SIS_Impressoras LocalImpressao { get; set; }
        public virtual bool Integrar { get; set; }
        public virtual SyveVio.Dominio.Entidade.Comercial.COM_Setor Setor { get; set; }
        #endregion

        #region Construtor

        public LGT_Hierarquia_Produto()
        {

        }
        #endregion
    }
}
