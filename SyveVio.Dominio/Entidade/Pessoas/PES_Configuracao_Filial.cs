using System;
using System.Diagnostics.CodeAnalysis;
using SyveVio.Dominio.Entidade.Fiscal;

namespace SyveVio.Dominio.Entidade.Pessoas
{
    /// <summary>
    /// Table [PES_Configuracao_Filial]
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class PES_Configuracao_Filial : IEntidade
    {
        /// <summary>
        /// Id_Filial
        /// </summary>
        public virtual Int16 Id_Filial { get; set; }
        /// <summary>
        /// Integrar_Forca_Vendas
        /// </summary>
        public virtual Boolean Integrar_Forca_Vendas { get; set; }
        /// <summary>
        /// Id_Endereco_Estoque_Vendas
        /// </summary>
        public virtual Int32? Id_Endereco_Estoque_Vendas { get; set; }
        /// <summary>
        /// Tipo_Preco_Venda
        /// </summary>
        public virtual Int16? Tipo_Preco_Venda { get; set; }
        /// <summary>
        /// Codigo_Regime_Tributario
        /// </summary>
        public virtual Int16? Codigo_Regime_Tributario { get; set; }
        /// <summary>
        /// Situacao_Tributaria_Pis
        /// </summary>
        public virtual Int16? Situacao_Tributaria_Pis { get; set; }
        /// <summary>
        /// Aliquota_Pis
        /// </summary>
        public virtual Decimal? Aliquota_Pis { get; set; }
        /// <summary>
        /// Situacao_Tributaria_Cofins
        /// </summary>
        public virtual Int16? Situacao_Tributaria_Cofins { get; set; }
        /// <summary>
        /// Aliquota_Cofins
        /// </summary>
        public virtual Decimal? Aliquota_Cofins { get; set; }
        /// <summary>
        /// Alterna_Preco_Varejo_Atacado
        /// </summary>
        public virtual Boolean Alterna_Preco_Varejo_Atacado { get; set; }
        /// <summary>
        /// Horario_Verao_Ativado
        /// </summary>
        public virtual Boolean? Horario_Verao_Ativado { get; set; }
        /// <summary>
        /// Mensagem_Cupom_Fiscal
        /// </summary>
        public virtual String Mensagem_Cupom_Fiscal { get; set; }
        /// <summary>
        /// Id_Regra_Tributacao
        /// </summary>
        public virtual Int16? Id_Regra_Tributacao { get; set; }
        /// <summary>
        /// Id_Situacao_Tributaria_Simples_Nacional
        /// </summary>
        public virtual Int16? Id_Situacao_Tributaria_Simples_Nacional { get; set; }
        /// <summary>
        /// Aliquota_Icms_Simples_Nacional
        /// </summary>
        public virtual Decimal? Aliquota_Icms_Simples_Nacional { get; set; }
        /// <summary>
        /// Tipo_Tef
        /// </summary>
        public virtual Int16? Tipo_Tef { get; set; }
        /// <summary>
        /// Cupom_Mania_Ativo
        /// </summary>
        public virtual Boolean? Cupom_Mania_Ativo { get; set; }
        /// <summary>
        /// Forcar_Identificacao_Cliente_Pdv
        /// </summary>
        public virtual Boolean? Forcar_Identificacao_Cliente_Pdv { get; set; }
        /// <summary>
        /// Minas_Legal_Ativo
        /// </summary>
        public virtual Boolean? Minas_Legal_Ativo { get; set; }
        /// <summary>
        /// Cod_Regra_Inc_Tributaria
        /// </summary>
        public virtual Int16? Cod_Regra_Inc_Tributaria { get; set; }
        /// <summary>
        /// Cod_Metodo_Apropr_Credito
        /// </summary>
        public virtual Int16? Cod_Metodo_Apropr_Credito { get; set; }
        /// <summary>
        /// Cod_Tipo_Contrib_Apurada
        /// </summary>
        public virtual Int16? Cod_Tipo_Contrib_Apurada { get; set; }
        /// <summary>
        /// Cod_Criterio_Escrituracao
        /// </summary>
        public virtual Int16? Cod_Criterio_Escrituracao { get; set; }
        /// <summary>
        /// Usar_Campo_Observacao
        /// </summary>
        public virtual Boolean? Usar_Campo_Observacao { get; set; }
        /// <summary>
        /// Texto_Campo_Observacao
        /// </summary>
        public virtual String Texto_Campo_Observacao { get; set; }
        /// <summary>
        /// Tipo_Mensagem_Promocional
        /// </summary>
        public virtual Int16? Tipo_Mensagem_Promocional { get; set; }
        /// <summary>
        /// Campos para NFe 2.0
        /// ConcessaoCreditoDF
        /// </summary>
        public virtual Boolean? ConcessaoCreditoDF { get; set; }
        /// <summary>
        /// Formato_Impressao
        /// </summary>
        public virtual Int16? Formato_Impressao { get; set; }
        /// <summary>
        /// Ambiente
        /// </summary>
        public virtual Int16? Ambiente { get; set; }
        /// <summary>
        /// Imagem_Logo
        /// </summary>
        public virtual Byte[] Imagem_Logo { get; set; }
        /// <summary>
        /// Arquivo_Certificado_Digital
        /// </summary>
        public virtual String Arquivo_Certificado_Digital { get; set; }
        /// <summary>
        /// Senha_Certificado_Digital
        /// </summary>
        public virtual String Senha_Certificado_Digital { get; set; }
        /// <summary>
        /// Versao_Layout_NFe
        /// </summary>
        public virtual Int16? Versao_Layout_NFe { get; set; }
        /// <summary>
        /// Email_Automatico_NFe
        /// </summary>
        public virtual Boolean Email_Automatico_NFe { get; set; }
        /// <summary>
        /// Mensagem_Padrao_Email_NFe
        /// </summary>
        public virtual String Mensagem_Padrao_Email_NFe { get; set; }
        /// <summary>
        /// Texto_Observacao_Item_Icms_St
        /// </summary>
        public virtual String Texto_Observacao_Item_Icms_St { get; set; }
        /// <summary>
        /// Ambiente_Servico
        /// </summary>
        public virtual Int16? Ambiente_Servico { get; set; }
        /// <summary>
        /// ModeloDocumentoServico
        /// </summary>
        public virtual FIS_Modelo_Documento_Fiscal ModeloDocumentoServico { get; set; }
        /// <summary>
        /// ConsultarNumeroSeriePdv
        /// </summary>
        public virtual Boolean Consultar_Num_Serie_PDV { get; set; }
        /// <summary>
        /// Enquadramento_Simples_Nacional
        /// </summary>
        public virtual Int16? Enquadramento_Simples_Nacional { get; set; }
        /// <summary>
        /// Id_Local_Estoque_Consignacao
        /// </summary>
        public virtual Int16? Id_Local_Estoque_Consignacao { get; set; }
        /// <summary>
        /// Id_Local_Estoque_Loja_Virtual
        /// </summary>
        public virtual Int16? Id_Local_Estoque_Loja_Virtual { get; set; }
        /// <summary>
        /// Id_Local_Estoque_Pedido_Venda
        /// </summary>
        public virtual Int16? Id_Local_Estoque_Pedido_Venda { get; set; }
        /// <summary>
        /// Id_Local_Estoque_Ordem_Servico
        /// </summary>
        public virtual Int16? Id_Local_Estoque_Ordem_Servico { get; set; }

        /// <summary>
        /// Aliquota_Servico
        /// </summary>
        public virtual Decimal Aliquota_Servico { get; set; }

        /// <summary>
        /// URL_N49
        /// </summary>
        public virtual String URL_N49 { get; set; }

        /// <summary>
        /// Merchant_ID 
        /// </summary>
        public virtual String Merchant_ID { get; set; }

        /// <summary>
        /// Token_Api_IBPT_Integrator
        /// </summary>
        public virtual String Token_Api_Ibpt { get; set; }

        /// <summary>
        /// Ultimo_NSU_NFe_Destinada
        /// </summary>
        public virtual Int64 Ultimo_NSU_NFe_Destinada { get; set; }

        /// <summary>
        /// Token_Api_Umovme
        /// </summary>
        public virtual string Token_Api_Umovme { get; set; }

        /// <summary>
        /// Url_Api_Umovme
        /// </summary>
        public virtual string Url_Api_Umovme { get; set; }

        /// <summary>
        /// Controlar Estoque no PDV
        /// </summary>
        public virtual Boolean Controlar_Estoque_PDV{ get; set; }

        /// <summary>
        /// Login_Inicial
        /// </summary>
        public virtual Boolean Login_Inicial { get; set; }

        /// <summary>
        /// Habilitar_Controle_Mesas
        /// </summary>
        public virtual Boolean Habilitar_Controle_Mesas { get; set; }

        /// <summary>
        /// Percentual_Taxa_Servico
        /// </summary>
        public virtual decimal Percentual_Taxa_Servico { get; set; }

        /// <summary>
        /// Gerar_Numero_Comandas
        /// </summary>
        public virtual Boolean Gerar_Numero_Comandas { get; set; }

        /// <summary>
        /// Imprimir_Fechamento_Concluir
        /// </summary>
        public virtual bool Imprimir_Fechamento_Concluir { get; set; }

        /// <summary>
        /// Numero_Maximo_Comanda 
        /// </summary>
        public virtual Int16 Numero_Maximo_Comanda { get; set; }

        /// <summary>
        /// Local_Entrega_Automatico_Delivery
        /// </summary>
        public virtual Int16 Local_Entrega_Automatico_Delivery { get; set; }

        /// <summary>
        /// Imprimir_Delivery_Fechamento
        /// </summary>
        public virtual bool Imprimir_Delivery_Fechamento { get; set; }
    }
}
