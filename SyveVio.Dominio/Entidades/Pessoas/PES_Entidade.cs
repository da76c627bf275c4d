/*
 * Models a party record shared across roles. It holds a type, optional natural or legal person
 * details, names, address, contacts and audit data. It also has role flags, credit and purchase
 * limits, loyalty values and service hours. ToString prefers Nome. LGT_Produto uses it for its
 * supplier and SIS_Usuario for its linked entity.
 */
using System;
using System.Transactions;
using SyveVio.Dominio.Entidades;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidades.Pessoas
{
    public class PES_Entidade : IEntidade
    {
        #region Propriedades

        public virtual Int32 Id_Entidade { get; set; }
        /// <summary>
        /// Both detail references are plain properties that can be set apart from Tipo_Entidade.
        /// </summary>
        public virtual Enumerados.TipoEntidade Tipo_Entidade { get; set; }        
        public virtual PES_Pessoa_Fisica PessoaFisica { get; set; }
        public virtual PES_Pessoa_Juridica PessoaJuridica { get; set; }
        public virtual String Nome { get; set; }
        public virtual String Apelido { get; set; }
        /// <summary>
        /// Creation stores a user reference, while change stores only a nullable user id and time.
        /// </summary>
        public virtual SIS_Usuario Usuario_Cadastro { get; set; }
        public virtual DateTime Data_Hora_Cadastro { get; set; }
        public virtual Nullable<Int16> Id_Usuario_Alteracao { get; set; }
        public virtual Nullable<DateTime> Data_Hora_Alteracao { get; set; }
        public virtual String Logradouro { get; set; }
        public virtual String Numero_Endereco { get; set; }
        public virtual String Bairro { get; set; }
        public virtual String Complemento { get; set; }
        public virtual String Cep { get; set; }
        public virtual PES_Cidade Cidade { get; set; }
        public virtual String Site { get; set; }
        public virtual String Observacao { get; set; }
        public virtual Int16 Id_Potencial { get; set; }
        /// <summary>
        /// Each role is its own boolean, so one record can be supplier and customer at once. Of the
        /// role flags, only Flag_Contador is nullable.
        /// </summary>
        public virtual Boolean Flag_Fornecedor { get; set; }
        public virtual Boolean Flag_Guia { get; set; }
        public virtual Boolean Flag_Transportadora { get; set; }
        public virtual Boolean Flag_Funcionario { get; set; }
        public virtual Boolean Flag_Profissional { get; set; }
        public virtual Boolean Flag_Cliente { get; set; }
        public virtual Boolean Exibir_Agenda { get; set; }
        public virtual Int16 Situacao_Replicacao_Multiloja { get; set; }
        /// <summary>
        /// Limite_Credito is a plain decimal, while the purchase limit further down is a nullable
        /// period and value pair.
        /// </summary>
        public virtual Decimal Limite_Credito { get; set; }
        public virtual Nullable<Boolean> Flag_Contador { get; set; }
        public virtual String Num_Insc_Crc { get; set; }
        public virtual String Fone1_Ddd { get; set; }
        public virtual String Fone1_Numero { get; set; }
        public virtual String Fone_Comercial_Ddd { get; set; }
        public virtual String Fone_Comercial_Numero { get; set; }
        public virtual String Email_Principal { get; set; }
        public virtual String Codigo_Importacao { get; set; }
        public virtual Boolean Ativo { get; set; }
        public virtual Boolean Receber_Email_Promocao { get; set; }
        public virtual String Celular_Ddd { get; set; }
        public virtual String Celular_Numero { get; set; }
        public virtual Boolean Celular_WhatsApp { get; set; }
        /// <summary>
        /// The four loyalty values are stored separately, and this class does no arithmetic among
        /// them.
        /// </summary>
        public virtual Decimal Valor_Pontuacao { get; set; }
        public virtual Decimal Quantidade_Pontos { get; set; }
        public virtual Decimal Valor_Faixa_Pontuacao { get; set; }
        public virtual Decimal Valor_Sobra_Acumulado { get; set; }
        /// <summary>
        /// The service window is two time-of-day values, and Tempo_Atendimento_Profissional is
        /// stored as an integer.
        /// </summary>
        public virtual TimeSpan Horario_Atendimento_Inicio { get; set; }
        public virtual TimeSpan Horario_Atendimento_Fim { get; set; }
        public virtual Int32 Tempo_Atendimento_Profissional { get; set; }
        /// <summary>
        /// The auto-property stores the array reference as given.
        /// </summary>
        public virtual Byte[] Imagem { get; set; }
        public virtual Boolean Cadastro_Incompleto { get; set; }
        public virtual String FuncaoFuncionario { get; set; }
        public virtual Int32 Id_Loja_Virtual { get; set; }
        public virtual Int32 Id_Forca_Vendas { get; set; }
        public virtual SIS_Usuario Usuario_Vendedor_Padrao { get; set; }
        /// <summary>
        /// Self reference: the default carrier is another PES_Entidade.
        /// </summary>
        public virtual PES_Entidade Transportadora_Padrao { get; set; }
        public virtual Nullable<Int16> Periodo_Limite_Compra { get; set; }
        public virtual Nullable<Decimal> Valor_Limite_Compra { get; set; }
        public virtual Boolean Cobrar_Juros_Recebimento { get; set; }
        public virtual Boolean Cobrar_Multa_Recebimento { get; set; }
        #endregion

        #region Construtor

        public PES_Entidade()
        {

        }
        #endregion

        #region Sobreposição de Métodos

        /// <summary>
        /// Falls back to the base ToString when Nome is null or empty.
        /// </summary>
        public override String ToString()
        {
            if (!String.IsNullOrEmpty(this.Nome))
            {
                return this.Nome;
            }
            else
            {
                return base.ToString();
            }
        }

        #endregion
    }
}
