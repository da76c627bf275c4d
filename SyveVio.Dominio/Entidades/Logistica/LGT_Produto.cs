/*
 * Central product record. It holds name and status, supplier, brand, unit, hierarchy node, audit
 * fields, variation settings, prices, PIS, COFINS, IPI and ICMS tax data, nutrition values and
 * flags. The constructor starts ProdutoSinonimos as an empty list. LGT_Produto_Variacao,
 * LGT_Produto_Sinonimo and LGT_Item_Documento_Estoque all point back to a product.
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidades.Logistica
{
    public class LGT_Produto :IEntidade
    {
        #region Propriedades

        /// <summary>
        /// Barcode synonyms of the product.
        /// </summary>
        public virtual IList<LGT_Produto_Sinonimo> ProdutoSinonimos { get; set; }
        public virtual int Id_Produto { get; set; }
        public virtual string Nome { get; set; }
        public virtual short Situacao { get; set; }
        /// <summary>
        /// The supplier is a PES_Entidade, the type that carries role flags such as
        /// Flag_Fornecedor.
        /// </summary>
        public virtual PES_Entidade Entidade_Fornecedor { get; set; }
        public virtual LGT_Marca_Produto Marca_Produto { get; set; }
        public virtual LGT_Unidade_Medida Unidade_Medida { get; set; }
        public virtual LGT_Hierarquia_Produto Hierarquia_Produto { get; set; }
        /// <summary>
        /// Creation user and time are required. The change user and time are nullable, so a product
        /// with no recorded change leaves them empty.
        /// </summary>
        public virtual short Id_Usuario_Cadastro { get; set; }
        public virtual DateTime Data_Hora_Cadastro { get; set; }
        public virtual Nullable<short> Id_Usuario_Alteracao { get; set; }
        public virtual Nullable<DateTime> Data_Hora_Alteracao { get; set; }
        /// <summary>
        /// Tipo_Variacao goes with two optional variation table ids, A and B. LGT_Produto_Variacao
        /// holds the matching item ids and names for each variation.
        /// </summary>
        public virtual short Tipo_Variacao { get; set; }
        public virtual Nullable<short> Id_Tabela_Variacao_A { get; set; }
        public virtual Nullable<short> Id_Tabela_Variacao_B { get; set; }
        public virtual string Referencia_Interna_Produto { get; set; }
        /// <summary>
        /// There are four separate prices, and nothing in this class derives one from another.
        /// </summary>
        public virtual decimal Preco_Custo { get; set; }
        public virtual decimal Preco_Aquisicao { get; set; }
        public virtual decimal Preco_Venda { get; set; }
        public virtual decimal Preco_Venda_Atacado { get; set; }
        public virtual Nullable<Int32> Cod_Mercadoria { get; set; }
        public virtual string Id_Ncm { get; set; }
        /// <summary>
        /// PIS and COFINS each have a differentiated-taxation flag, a nullable situation id and a
        /// rate. IPI has a required situation id and a rate.
        /// </summary>
        public virtual Boolean Tributacao_Pis_Diferenciada { get; set; }
        public virtual Nullable<Int16> Id_Situacao_Tributaria_Pis { get; set; }
        public virtual decimal Aliquota_Pis { get; set; }
        public virtual Boolean Tributacao_Cofins_Diferenciada { get; set; }
        public virtual Nullable<Int16> Id_Situacao_Tributaria_Cofins { get; set; }
        public virtual decimal Aliquota_Cofins { get; set; }
        public virtual short Id_Situacao_Tributaria_Ipi { get; set; }
        public virtual decimal Aliquota_Ipi { get; set; }
        public virtual short Origem_Produto { get; set; }
        public virtual short Tipo_Item { get; set; }
        /// <summary>
        /// Each nutrition quantity has a matching percentage field, and both are stored as given.
        /// Valor_Energetico is an integer; the rest are decimals.
        /// </summary>
        public virtual string Descricao_Porcao { get; set; }
        public virtual Int32 Valor_Energetico { get; set; }
        public virtual decimal Valor_Energetico_Percentual { get; set; }
        public virtual decimal Quantidade_Carboidratos { get; set; }
        public virtual decimal Quantidade_Carboidratos_Percentual { get; set; }
        public virtual decimal Quantidade_Proteinas { get; set; }
        public virtual decimal Quantidade_Proteinas_Percentual { get; set; }
        public virtual decimal Quantidade_Gorduras_Totais { get; set; }
        public virtual decimal Quantidade_Gorduras_Totais_Percentual { get; set; }
        public virtual decimal Quantidade_Gorduras_Saturadas { get; set; }
        public virtual decimal Quantidade_Gorduras_Saturadas_Percentual { get; set; }
        public virtual decimal Quantidade_Gorduras_Trans { get; set; }
        public virtual decimal Quantidade_Gorduras_Trans_Percentual { get; set; }
        public virtual decimal Quantidade_Fibra_Alimentar { get; set; }
        public virtual decimal Quantidade_Fibra_Alimentar_Percentual { get; set; }
        public virtual decimal Quantidade_Sodio { get; set; }
        public virtual decimal Quantidade_Sodio_Percentual { get; set; }
        public virtual short Dias_Validade { get; set; }
        public virtual string Receita { get; set; }
        public virtual string Informacao_Adicional { get; set; }
        public virtual string Codigo_Importacao { get; set; }
        /// <summary>
        /// These are the MVA margins for internal and external operations; the ICMS base reduction
        /// percentage follows further down.
        /// </summary>
        public virtual decimal Mva_Interno { get; set; }
        public virtual decimal Mva_Externo { get; set; }
        public virtual bool Integrar_Tablet { get; set; }
        public virtual Int32 Id_Loja_Virtual { get; set; }
        public virtual Decimal Percentual_Reducao_BC_Icms { get; set; }
        public virtual String CEST { get; set; }
        public virtual String Codigo_Anp { get; set; }
        public virtual Boolean Enviar_Balanca { get; set; }

        #endregion

        #region Construtor

        public LGT_Produto()
        {
            this.ProdutoSinonimos = new List<LGT_Produto_Sinonimo>();
        }

        #endregion

        #region Override

        /// <summary>
        /// Returns Nome when it is neither null nor empty; otherwise it uses the base ToString, so
        /// an unnamed product still prints something.
        /// </summary>
        public override string ToString()
        {
            if (!String.IsNullOrEmpty(Nome))
            {
                return Nome;
            }
            else
                return base.ToString();
        }
        #endregion
    }
}
