/*
 * Represents a stock document: branch, stock location, who generated or reversed it and when, the
 * operation type, and optional links to a reversal or counterpart document and location. It also
 * carries its item list. The constructor creates an empty list, and AdicionarItemDocumentoEstoque
 * attaches an item and points it back at this document.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Transactions;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidades.Logistica
{
    public class LGT_Documento_Estoque :IEntidade 
    {
        #region Propriedades

        public virtual int Id_Documento_Estoque { get; set; }
        public virtual short Id_Cme { get; set; }
        public virtual short Id_Filial { get; set; }
        public virtual short Id_Local_Estoque { get; set; }
        public virtual SIS_Usuario Usuario_Geracao { get; set; }
        public virtual DateTime Data_Hora_Geracao { get; set; }
        public virtual bool Estornado { get; set; }
        public virtual SIS_Usuario Usuario_Estorno { get; set; }
        public virtual Nullable<DateTime> Data_Hora_Estorno { get; set; }
        public virtual string Historico { get; set; }
        public virtual string Observacao { get; set; }
        public virtual Enumerados.TipoDocumentoEstoque Operacao { get; set; }
        public virtual Int32? Id_Documento_Estoque_Estorno { get; set; }
        public virtual Int32? Id_Documento_Estoque_Contrapartida { get; set; }
        public virtual string Motivo_Estorno { get; set; }
        public virtual Int16 Situacao_Replicacao_Multiloja { get; set; }
        public virtual short? Id_Local_Estoque_Contrapartida { get; set; }
        public virtual IList<LGT_Item_Documento_Estoque> ItensDocumentoEstoque { get; set; }
        /// <summary>
        /// Adds the item only if no item of this document with the same Sequencia_Item is already in
        /// the list. A duplicate is ignored without any error.
        /// </summary>
        public virtual void AdicionarItemDocumentoEstoque(LGT_Item_Documento_Estoque item)
        {
            // The lookup reads Documento_Estoque of every item already in the list, so each of
            // them needs that reference set. Matching uses the document id and Sequencia_Item:
            // with sequences 1 and 2 present, adding another item with sequence 2 changes nothing.
            if (this.ItensDocumentoEstoque.Where(x => x.Documento_Estoque.Id_Documento_Estoque == this.Id_Documento_Estoque && x.Sequencia_Item == item.Sequencia_Item).FirstOrDefault() == null)
            {
                // The back reference is set before the add, so the item's GetHashCode, which reads
                // Documento_Estoque, works once it is in the list.
                item.Documento_Estoque = this;
                this.ItensDocumentoEstoque.Add(item);
            }
        }
        #endregion

        #region Construtor

        public LGT_Documento_Estoque()
        {
            // An empty list lets AdicionarItemDocumentoEstoque query and add without a null check.
            this.ItensDocumentoEstoque = new List<LGT_Item_Documento_Estoque>();
        }
        #endregion

    }
}
