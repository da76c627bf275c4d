/*
 * Models one line of a fiscal note: product and variation, barcode, primary and secondary
 * quantities with their units, unit and total values, and per-tax bases, rates and amounts for
 * ICMS, ICMS ST, IPI, PIS, COFINS, Simples Nacional, II, IOF and the Fundo_Pobreza groups. Two
 * read-only properties derive net figures from the stored values. Each line owns a list of
 * FIS_Item_Nota_Fiscal_Declar_Import records, filled through
 * AdicionarItemNotaFiscalDeclaracaoImportacao, which links each record back to this line.
 * FIS_Nota_Fiscal.AdicionarItemNotaFiscal sets the owning note.
 */
using System;
using System.Collections.Generic;
using static SyveVio.Dominio.Entidades.Enumerados;
using SyveVio.Dominio.Entidades.Logistica;

namespace SyveVio.Dominio.Entidade.Fiscal
{
    public class FIS_Item_Nota_Fiscal : IEntidade
    {
        /// <summary>
        /// Starting with an empty list lets AdicionarItemNotaFiscalDeclaracaoImportacao call
        /// Contains without a null check; assigning null through the public setter later would make
        /// that call throw.
        /// </summary>
        public FIS_Item_Nota_Fiscal()
        {
            ItensNotaFiscalDeclaracaoImportacao = new List<FIS_Item_Nota_Fiscal_Declar_Import>();
        }

        public virtual IList<FIS_Item_Nota_Fiscal_Declar_Import> ItensNotaFiscalDeclaracaoImportacao { get; set; }
        public virtual FIS_Nota_Fiscal Nota_Fiscal { get; set; }
        public virtual Int16 Sequencia_Item_Nota_Fiscal { get; set; }
        public virtual LGT_Produto Produto { get; set; }
        public virtual Int16 Id_Variacao { get; set; }
        /// <summary>
        /// Variacao has a protected setter, so ordinary callers choose the variation through
        /// Id_Variacao; nothing in this class keeps the two in step.
        /// </summary>
        public virtual LGT_Produto_Variacao Variacao { get; protected set; }
        public virtual String Codigo_Barras { get; set; }
        public virtual Decimal Quantidade_Secundaria { get; set; }
        public virtual String Sigla_Unidade_Logistica_Secundaria { get; set; }
        public virtual Decimal Quantidade_Primaria { get; set; }
        public virtual String Sigla_Unidade_Logistica_Primaria { get; set; }
        public virtual Decimal Valor_Unitario { get; set; }
        public virtual Decimal Valor_Unitario_Tributavel { get; set; }
        public virtual Decimal Valor_Total { get; set; }
        public virtual Decimal Valor_Total_Liquido { get; set; }
        public virtual Decimal Valor_Total_Desconto { get; set; }
        public virtual Boolean Indicador_Movimentacao { get; set; }
        public virtual FIS_Situacao_Tributaria_Icms Situacao_Tributaria_Icms { get; set; }
        public virtual FIS_Nop Nop { get; set; }
        public virtual Decimal Valor_Base_Calculo_Icms { get; set; }
        public virtual Decimal Aliquota_Icms { get; set; }
        public virtual Decimal Valor_Icms { get; set; }
        public virtual Decimal Valor_Base_Calculo_Icms_St { get; set; }
        public virtual Decimal Aliquota_Icms_St { get; set; }
        public virtual Decimal Valor_Icms_St { get; set; }
        public virtual Decimal Valor_Base_Calculo_Ipi { get; set; }
        public virtual Decimal Aliquota_Ipi { get; set; }
        public virtual Decimal Valor_Ipi { get; set; }
        public virtual Int32? Id_Endereco_Estoque { get; set; }
        public virtual FIS_Situacao_Tributaria_Ipi Situacao_Tributaria_Ipi { get; set; }
        public virtual String Codigo_Enquadramento_Ipi { get; set; }
        public virtual FIS_Situacao_Tributaria_Pis Situacao_Tributaria_Pis { get; set; }
        public virtual Decimal Valor_Base_Calculo_Pis { get; set; }
        public virtual Decimal Aliquota_Pis_Percentual { get; set; }
        public virtual Decimal Quantidade_Base_Calculo_Pis { get; set; }
        public virtual Decimal Aliquota_Pis_Valor { get; set; }
        public virtual Decimal Valor_Pis { get; set; }
        public virtual FIS_Situacao_Tributaria_Cofins Situacao_Tributaria_Cofins { get; set; }
        public virtual Decimal Valor_Base_Calculo_Cofins { get; set; }
        public virtual Decimal Aliquota_Cofins_Percentual { get; set; }
        public virtual Decimal Quantidade_Base_Calculo_Cofins { get; set; }
        public virtual Decimal Aliquota_Cofins_Valor { get; set; }
        public virtual Decimal Valor_Cofins { get; set; }
        public virtual Int16? Id_Situacao_Tributaria_Simples_Nacional { get; set; }
        public virtual Decimal Aliquota_Icms_Simples_Nacional { get; set; }
        public virtual Decimal Valor_Icms_Simples_Nacional { get; set; }
        public virtual Decimal Valor_Frete { get; set; }
        public virtual Decimal Valor_Seguro { get; set; }
        public virtual Decimal Valor_Outras_Despesas_Acessorias { get; set; }
        public virtual Decimal Mva { get; set; }
        public virtual String Numero_Serie { get; set; }
        public virtual String Informacoes_Adicionais { get; set; }
        public virtual Decimal Percentual_Red_BC_Icms { get; set; }
        public virtual String Hash_Md5 { get; set; }
        /// <summary>
        /// Computed on every read as Valor_Total minus Valor_Total_Desconto, for example 100.00 -
        /// 15.00 = 85.00. It is separate from the stored Valor_Total_Liquido, which this class
        /// never updates, so the two can disagree.
        /// </summary>
        public virtual Decimal ValorTotalLiquido { get { return Valor_Total - Valor_Total_Desconto; } }
        /// <summary>
        /// Spreads the line discount over Quantidade_Secundaria, rounds the per-unit share to three
        /// places (Math.Round on decimal rounds half to even) and subtracts it from Valor_Unitario.
        /// Example: unit 10.00, discount 1.00 and quantity 3 give 1/3 = 0.3333, rounded to 0.333,
        /// so 9.667. A zero or negative quantity returns 0 instead of dividing.
        /// </summary>
        public virtual Decimal ValorUnitarioLiquido
        {
            get { return Quantidade_Secundaria <= 0 ? 0 : Valor_Unitario - Math.Round(Valor_Total_Desconto / Quantidade_Secundaria, 3); }
        }
        public virtual String CEST { get; set; }

        /// <summary>
        /// Equals keeps the base behaviour; unlike the hash below, it does not compare sequence or
        /// invoice id.
        /// </summary>
        public override bool Equals(Object obj)
        {
            return base.Equals(obj);
        }

        /// <summary>
        /// The hash combines the line sequence with the owning invoice id, 0 while no invoice is
        /// set. Changing either value after the line is placed in a hashed set moves it to a
        /// different bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return Sequencia_Item_Nota_Fiscal.GetHashCode() ^ (Nota_Fiscal != null ? Nota_Fiscal.Id_Nota_Fiscal.GetHashCode() : 0);
        }

        public virtual String Pedido_Codigo { get; set; }

        public virtual String Pedido_Sequencia_Item { get; set; }

        public virtual Decimal Aliquota_Interestadual_Icms_St { get; set; }

        public virtual Decimal Valor_Base_Calculo_Ii { get; set; }

        public virtual Decimal Valor_Despesas_Aduaneiras_Ii { get; set; }

        public virtual Decimal Valor_Ii { get; set; }

        public virtual Decimal Valor_Iof { get; set; }

        public virtual IndicadorEscala? Indicador_Escala { get; set; }

        public virtual String Cnpj_Fabricante { get; set; }

        public virtual String Codigo_Beneficio_Fiscal { get; set; }

        public virtual Decimal Percentual_Fundo_Pobreza { get; set; }

        public virtual Decimal Valor_Fundo_Pobreza { get; set; }

        public virtual Decimal Valor_Bc_Fundo_Pobreza { get; set; }

        public virtual Decimal Percentual_Fundo_Pobreza_St { get; set; }

        public virtual Decimal Valor_Fundo_Pobreza_St { get; set; }

        public virtual Decimal Valor_Bc_Fundo_Pobreza_St { get; set; }

        public virtual Decimal Percentual_Fundo_Pobreza_Ret { get; set; }

        public virtual Decimal Valor_Fundo_Pobreza_Ret { get; set; }

        public virtual Decimal Valor_Bc_Fundo_Pobreza_Ret { get; set; }

        #region Métodos

        /// <summary>
        /// Skips an item the list already Contains, judged by that item type's Equals, and
        /// otherwise sets its Item_Nota_Fiscal back to this line before adding it. A null item
        /// passes the Contains check on a List and then throws when its back-reference is assigned.
        /// </summary>
        public virtual void AdicionarItemNotaFiscalDeclaracaoImportacao(FIS_Item_Nota_Fiscal_Declar_Import item)
        {
            if (ItensNotaFiscalDeclaracaoImportacao.Contains(item))
                return;

            item.Item_Nota_Fiscal = this;
            ItensNotaFiscalDeclaracaoImportacao.Add(item);
        }

        #endregion
    }
}
