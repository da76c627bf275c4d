using System;
using System.Diagnostics.CodeAnalysis;

namespace SyveVio.Dominio.Entidade.Sistema
{
    /// <summary>
    /// Table [Sis_Parametros_Gerais_Sistema]
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class SIS_Parametros_Gerais_Sistema
    {
        /// <summary>
        /// CHAVE
        /// </summary>
        public virtual short Chave { get; set; }
        /// <summary>
        /// Host_Servidor_Email
        /// </summary>
        public virtual string Host_Servidor_Email { get; set; }
        /// <summary>
        /// Porta_Servidor_Email
        /// </summary>
        public virtual Int32? Porta_Servidor_Email { get; set; }
        /// <summary>
        /// Conta_Autenticacao_Servidor_Email
        /// </summary>
        public virtual string Conta_Autenticacao_Servidor_Email { get; set; }
        /// <summary>
        /// Senha_Autenticacao_Servidor_Email
        /// </summary>
        public virtual String Senha_Autenticacao_Servidor_Email { get; set; }
        /// <summary>
        /// Modo_Operacao_Pdv
        /// </summary>
        public virtual Int16? Modo_Operacao_Pdv { get; set; }
        /// <summary>
        /// Host_Servidor_Central
        /// </summary>
        public virtual string Host_Servidor_Central { get; set; }
        /// <summary>
        /// Database_Servidor_Central
        /// </summary>
        public virtual string Database_Servidor_Central { get; set; }
        /// <summary>
        /// Usuario_Servidor_Central
        /// </summary>
        public virtual string Usuario_Servidor_Central { get; set; }
        /// <summary>
        /// Senha_Servidor_Central
        /// </summary>
        public virtual string Senha_Servidor_Central { get; set; }
        /// <summary>
        /// Data_Ultima_Sincronizacao
        /// </summary>
        public virtual DateTime? Data_Ultima_Sincronizacao { get; set; }
        /// <summary>
        /// Situacao_Sincronizacao
        /// </summary>
        public virtual Int16? Situacao_Sincronizacao { get; set; }
        /// <summary>
        /// Situacao_Link_Remoto
        /// </summary>
        public virtual Int16? Situacao_Link_Remoto { get; set; }
        /// <summary>
        /// Porta_Servidor_Central
        /// </summary>
        public virtual Int32? Porta_Servidor_Central { get; set; }
        /// <summary>
        /// Caminho_Ixledor_Remoting
        /// </summary>
        public virtual string Caminho_Ixledor_Remoting { get; set; }
        /// <summary>
        /// Host_Servidor_Tef
        /// </summary>
        public virtual string Host_Servidor_Tef { get; set; }
        /// <summary>
        /// Porta_Servidor_Tef
        /// </summary>
        public virtual Int32? Porta_Servidor_Tef { get; set; }
        /// <summary>
        /// Database_Labeltec
        /// </summary>
        public virtual string Database_Labeltec { get; set; }
        /// <summary>
        /// Usuario_Labeltec
        /// </summary>
        public virtual string Usuario_Labeltec { get; set; }
        /// <summary>
        /// Senha_Labeltec
        /// </summary>
        public virtual string Senha_Labeltec { get; set; }
        /// <summary>
        /// Database_Reportec
        /// </summary>
        public virtual string Database_Reportec { get; set; }
        /// <summary>
        /// Usuario_Reportec
        /// </summary>
        public virtual string Usuario_Reportec { get; set; }
        /// <summary>
        /// Senha_Reportec
        /// </summary>
        public virtual string Senha_Reportec { get; set; }
        /// <summary>
        /// Range_Produtos_Reduzidos_Inicial
        /// </summary>
        public virtual Int32? Range_Produtos_Reduzidos_Inicial { get; set; }
        /// <summary>
        /// Range_Produtos_Reduzidos_Final
        /// </summary>
        public virtual Int32? Range_Produtos_Reduzidos_Final { get; set; }
        /// <summary>
        /// Data_Ultima_Sincronizacao_Multiloja
        /// </summary>
        public virtual DateTime? Data_Ultima_Sincronizacao_Multiloja { get; set; }
        /// <summary>
        /// Situacao_Sincronizacao_Multiloja
        /// </summary>
        public virtual Int16? Situacao_Sincronizacao_Multiloja { get; set; }
        /// <summary>
        /// Operacao_Multiloja
        /// </summary>
        public virtual Boolean? Operacao_Multiloja { get; set; }
        /// <summary>
        /// Autenticacao_Segura_Email
        /// </summary>
        public virtual Boolean? Autenticacao_Segura_Email { get; set; }

        /// <summary>
        /// Identificador na primeira posição
        /// </summary>
        public virtual Int16? Identificador_Produto_Pesavel { get; set; }
        /// <summary>
        /// Together with Identificador_Produto_Pesavel, these describe how a scale label barcode is
        /// read; all are nullable, so readers must handle an unset value.
        /// </summary>
        public virtual Int16? Caracteres_Codigo_Produto_Balanca { get; set; }
        /// <summary>
        /// Nullable like the other scale settings; an unset value means no label information type
        /// has been configured.
        /// </summary>
        public virtual Int16? Tipo_Informacao_Etiqueta_Balanca { get; set; }
        /// <summary>
        /// Hash_Md5_Paf_Ecf
        /// </summary>
        public virtual string Hash_Md5_Paf_Ecf { get; set; }

        /// <summary>
        /// Pre_Venda_Ativo
        /// </summary>
        public virtual Boolean? Pre_Venda_Ativo { get; set; }

        /// <summary>
        /// Pedido_Venda_Ativo
        /// </summary>
        public virtual Boolean? Pedido_Venda_Ativo { get; set; }

        public virtual string Porta_Impressora_Etiqueta { get; set; }
        public virtual string Layout_Etiqueta_Padrao { get; set; }
        /// <summary>
        /// Nullable; no value means no validity date has been recorded.
        /// </summary>
        public virtual DateTime? Data_Validade_Sistema { get; set; }

        /// <summary>
        /// Senha para desbloquear o sysdroid
        /// </summary>
        public virtual string Contrasenha_Portal { get; set; }

        /// <summary>
        /// Ativar integração para o Modamix
        /// </summary>
        public virtual Boolean? Integra_Modamix { get; set; }

        /// <summary>
        /// Solicitar Backup ao Fechar o Sistema
        /// </summary>
        public virtual Boolean Solicitar_Backup_Ao_Fechar { get; set; }

        /// <summary>
        /// Caminho padrão para backup
        /// </summary>
        public virtual string Caminho_Padrao_Backup { get; set; }

        /// <summary>
        /// Unlike most flags in this class this one is not nullable, so a missing value reads as
        /// false rather than unset.
        /// </summary>
        public virtual bool IntegracaoLojaVirtualMacro { get; set; }

        /// <summary>
        /// Holds a credential in plain text on the entity; whatever loads this row gets the key
        /// with it.
        /// </summary>
        public virtual string ApiKey { get; set; }

        /// <summary>
        /// Base address used alongside ApiKey when IntegracaoLojaVirtualMacro is true.
        /// </summary>
        public virtual string URL_Macro { get; set; }

    }
}
