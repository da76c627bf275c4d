using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using static SyveVio.Dominio.Entidades.Enumerados;

namespace SyveVio.Dominio.Entidade.Fiscal
{
    /// <summary>
    /// Table [Fiscal_Item_Nota_Fiscal_Declar_Import]
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class FIS_Item_Nota_Fiscal_Declar_Import : IEntidade
    {
        /// <summary>
        /// The adição list is created up front so AdicionarItemNotaFiscalDeclaracaoImportacaoAdi
        /// works on a new declaration; NHibernate may swap in its own collection when loading.
        /// </summary>
        public FIS_Item_Nota_Fiscal_Declar_Import()
        {
            ItensNotaFiscalDeclaracaoImportacaoAdi = new List<FIS_Item_Nota_Fiscal_Declar_Import_Adi>();
        }

        /// <summary>
        /// Add entries through AdicionarItemNotaFiscalDeclaracaoImportacaoAdi so each one gets its
        /// back reference to this declaration.
        /// </summary>
        public virtual IList<FIS_Item_Nota_Fiscal_Declar_Import_Adi> ItensNotaFiscalDeclaracaoImportacaoAdi { get; set; }

        /// <summary>
        /// Id_Item_Nota_Fiscal_Declar_Import
        /// </summary>
        public virtual Int32 Id_Item_Nota_Fiscal_Declar_Import { get; set; }
        /// <summary>
        /// Item_Nota_Fiscal
        /// </summary>
        public virtual FIS_Item_Nota_Fiscal Item_Nota_Fiscal { get; set; }
        /// <summary>
        /// Numero_Doc_Importacao
        /// </summary>
        public virtual String Numero_Doc_Importacao { get; set; }
        /// <summary>
        /// Data_Registro_Doc
        /// </summary>
        public virtual DateTime Data_Registro_Doc { get; set; }
        /// <summary>
        /// Local_Desembaraco
        /// </summary>
        public virtual String Local_Desembaraco { get; set; }
        /// <summary>
        /// Uf_Desembaraco
        /// </summary>
        public virtual String Uf_Desembaraco { get; set; }
        /// <summary>
        /// Data_Desembaraco_Adu
        /// </summary>
        public virtual DateTime Data_Desembaraco_Adu { get; set; }
        /// <summary>
        /// Via_Transporte_Inter
        /// </summary>
        public virtual TipoViaTransporteDI Via_Transporte_Inter { get; set; }
        /// <summary>
        /// Valor_Afrmm
        /// </summary>
        public virtual Decimal Valor_Afrmm { get; set; }
        /// <summary>
        /// Tipo_Intermediario
        /// </summary>
        public virtual TipoIntermedioDI Tipo_Intermediario { get; set; }
        /// <summary>
        /// Cnpj_Adquirente
        /// </summary>
        public virtual String Cnpj_Adquirente { get; set; }
        /// <summary>
        /// Uf_Terceiro
        /// </summary>
        public virtual String Uf_Terceiro { get; set; }
        /// <summary>
        /// Codigo_Exportador
        /// </summary>
        public virtual String Codigo_Exportador { get; set; }

        /// <summary>
        /// Adiciona um item a lista de itens, caso ele ainda não esteja na lista.
        /// </summary>
        /// <param name="item">Adição da declaração de importação</param>
        public virtual void AdicionarItemNotaFiscalDeclaracaoImportacaoAdi(FIS_Item_Nota_Fiscal_Declar_Import_Adi item)
        {
            // Contains relies on the item's Equals; these entities do not override it here, so
            // only the same instance counts as a duplicate and a second object with the same data
            // is added again.
            if (ItensNotaFiscalDeclaracaoImportacaoAdi.Contains(item))
            {
                return;
            }
            // The back reference must point here before the item is saved, or the child row has no
            // owning declaration.
            item.Item_Nota_Fiscal_Declar_Import = this;
            // Null is not checked; a null item reaches the assignment above and throws before
            // being added.
            ItensNotaFiscalDeclaracaoImportacaoAdi.Add(item);
        }
    }
}
