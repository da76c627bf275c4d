using SyveVio.Dominio.Entidade.Comercial;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Collections.Generic;
using SyveVio.Dominio.Entidades.Pessoas;

namespace SyveVio.Dominio.Entidades.Comercial
{
    /// <summary>
    /// Table [Comercial_Pre_Venda]
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class COM_Pre_Venda : IEntidade
    {
        /// <summary>
        /// The list is created here so AdicionarItemPreVenda and callers can add items to a new
        /// pre-sale without a null check; NHibernate may replace it with its own collection on
        /// load.
        /// </summary>
        public COM_Pre_Venda()
        {
            // Must run before any item is added, because AdicionarItemPreVenda reads ItensPreVenda
            // directly.
            ItensPreVenda = new List<COM_Item_Pre_Venda>();
        }

        /// <summary>
        /// Id_Pre_Venda
        /// </summary>
        public virtual Int32 Id_Pre_Venda { get; set; }

        /// <summary>
        /// Itens
        /// </summary>
        public virtual IList<COM_Item_Pre_Venda> ItensPreVenda { get; set; }

        /// <summary>
        /// Filial
        /// </summary>
        public virtual PES_Filial Filial { get; set; }

        /// <summary>
        /// Usuario_Cadastro
        /// </summary>
        public virtual Sistema.SIS_Usuario Usuario_Cadastro { get; set; }
        /// <summary>
        /// Data_Hora_Cadastro
        /// </summary>
        public virtual DateTime Data_Hora_Cadastro { get; set; }
        /// <summary>
        /// Usuario_Alteracao
        /// </summary>
        public virtual Sistema.SIS_Usuario Usuario_Alteracao { get; set; }
        /// <summary>
        /// Data_Hora_Alteracao
        /// </summary>
        public virtual Nullable<DateTime> Data_Hora_Alteracao { get; set; }
        /// <summary>
        /// Situacao
        /// </summary>
        public virtual Int16 Situacao { get; set; }
        /// <summary>
        /// Nsu
        /// </summary>
        public virtual Nullable<Int32> Nsu { get; set; }
        /// <summary>
        /// Codigo_Localizador
        /// </summary>
        public virtual String Codigo_Localizador { get; set; }
        /// <summary>
        /// Entidade
        /// </summary>
        public virtual PES_Entidade Entidade_Cliente { get; set; }
        /// <summary>
        /// Usuario_Cancelamento
        /// </summary>
        public virtual Sistema.SIS_Usuario Usuario_Cancelamento { get; set; }
        /// <summary>
        /// Data_Hora_Cancelamento
        /// </summary>
        public virtual Nullable<DateTime> Data_Hora_Cancelamento { get; set; }
        /// <summary>
        /// Data_Hora_Conclusao
        /// </summary>
        public virtual Nullable<DateTime> Data_Hora_Conclusao { get; set; }
        /// <summary>
        /// Cpf_Cnpj_Entidade_Cliente
        /// </summary>
        public virtual String Cpf_Cnpj_Entidade_Cliente { get; set; }
        /// <summary>
        /// Situacao_Replicacao_Multiloja
        /// </summary>
        public virtual Int16 Situacao_Replicacao_Multiloja { get; set; }
        /// <summary>
        /// Id_Tabela_Preco
        /// </summary>
        public virtual Nullable<Int16> Id_Tabela_Preco { get; set; }
        /// <summary>
        /// Data_Final_Entrega
        /// </summary>
        public virtual Nullable<DateTime> Data_Final_Entrega { get; set; }
        /// <summary>
        /// Nome_Lugar
        /// </summary>
        public virtual String Nome_Lugar { get; set; }
        /// <summary>
        /// Entregue
        /// </summary>
        public virtual Boolean Entregue { get; set; }
        /// <summary>
        /// Percentual_Taxa_Servico
        /// </summary>
        public virtual Nullable<decimal> Percentual_Taxa_Servico { get; set; }
        /// <summary>
        /// Valor_Taxa_Servico
        /// </summary>
        public virtual Nullable<decimal> Valor_Taxa_Servico { get; set; }
        /// <summary>
        /// Observacoes
        /// </summary>
        public virtual String Observacoes { get; set; }


        /// <summary>
        /// Mesa
        /// </summary>
        public virtual COM_Mesa Mesa { get; set; }

        /// <summary>
        /// Adiciona um item a lista de itens, caso a lista ainda não tenha
        /// esse item.
        /// </summary>
        /// <param name="item">Item da pré-venda</param>
        public virtual void AdicionarItemPreVenda(COM_Item_Pre_Venda item)
        {
            // Only the same item already in the list is left out; every other item is added.
            if (ItensPreVenda.Where(x => x == item).FirstOrDefault() != null)
            {
                return;
            }
            // The back reference is set before adding so the child row carries this pre-sale as
            // its owner when the collection is saved.
            item.Pre_Venda = this;
            ItensPreVenda.Add(item);
        }

    }
}
