/*
 * Maps the general system settings entity to the parametros_gerais_sistema table: email server,
 * central server, TEF server, Labeltec and Reportec databases, synchronization state, multi-store,
 * scale, label, backup and integration options. Every member here is a plain column with no
 * References, and only the MD5 hash column is declared not-null.
 */
using SyveVio.Dominio.Entidade.Sistema;
using FluentNHibernate.Mapping;
using System;

namespace SyveVio.Dominio.Mapeamento.Sistema
{
    public class SIS_Parametros_Gerais_SistemaMap: ClassMap<SIS_Parametros_Gerais_Sistema>
    {
        public SIS_Parametros_Gerais_SistemaMap()
        {
            this.Table("parametros_gerais_sistema");
            // Increment makes NHibernate take the current maximum of chave and add one itself,
            // rather than using a database identity or sequence.
            this.Id(x => x.Chave, "chave").GeneratedBy.Increment();
            this.Map(x => x.Host_Servidor_Email, "host_servidor_email").Length(60);
            this.Map(x => x.Porta_Servidor_Email, "porta_servidor_email");
            this.Map(x => x.Conta_Autenticacao_Servidor_Email, "conta_autenticacao_servidor_email").Length(80);
            this.Map(x => x.Senha_Autenticacao_Servidor_Email, "senha_autenticacao_servidor_email").Length(64);
            this.Map(x => x.Modo_Operacao_Pdv, "modo_operacao_pdv");
            this.Map(x => x.Host_Servidor_Central, "host_servidor_central").Length(60);
            this.Map(x => x.Database_Servidor_Central, "database_servidor_central").Length(60);
            this.Map(x => x.Usuario_Servidor_Central, "usuario_servidor_central").Length(60);
            this.Map(x => x.Senha_Servidor_Central, "senha_servidor_central").Length(64);
            this.Map(x => x.Data_Ultima_Sincronizacao, "data_ultima_sincronizacao");
            this.Map(x => x.Situacao_Sincronizacao, "situacao_sincronizacao");
            this.Map(x => x.Situacao_Link_Remoto, "situacao_link_remoto");
            this.Map(x => x.Porta_Servidor_Central, "porta_servidor_central");            
            this.Map(x => x.Caminho_Ixledor_Remoting, "caminho_ixledor_remoting").Length(60);
            this.Map(x => x.Host_Servidor_Tef, "host_servidor_tef").Length(60);
            this.Map(x => x.Porta_Servidor_Tef, "porta_servidor_tef");
            this.Map(x => x.Database_Labeltec, "database_labeltec").Length(60);
            this.Map(x => x.Usuario_Labeltec, "usuario_labeltec").Length(60);
            this.Map(x => x.Senha_Labeltec, "senha_labeltec").Length(60);
            this.Map(x => x.Database_Reportec, "database_reportec").Length(60);
            this.Map(x => x.Usuario_Reportec, "usuario_reportec").Length(60);
            this.Map(x => x.Senha_Reportec, "senha_reportec").Length(60);
            // The start and end of the reduced product code range are two separate columns, and
            // this mapping places no rule tying one to the other.
            this.Map(x => x.Range_Produtos_Reduzidos_Inicial, "range_produtos_reduzidos_inicial");
            this.Map(x => x.Range_Produtos_Reduzidos_Final, "range_produtos_reduzidos_final");
            // Multi-store synchronization keeps its own last-run date and state, separate from the
            // central-server pair above.
            this.Map(x => x.Data_Ultima_Sincronizacao_Multiloja, "data_ultima_sincronizacao_multiloja");
            this.Map(x => x.Situacao_Sincronizacao_Multiloja, "situacao_sincronizacao_multiloja");
            this.Map(x => x.Operacao_Multiloja, "operacao_multiloja");
            this.Map(x => x.Autenticacao_Segura_Email, "autenticacao_segura_email");
            this.Map(x => x.Identificador_Produto_Pesavel, "identificador_produto_pesavel");
            this.Map(x => x.Caracteres_Codigo_Produto_Balanca, "caracteres_codigo_produto_balanca");
            this.Map(x => x.Tipo_Informacao_Etiqueta_Balanca, "tipo_informacao_etiqueta_balanca");
            // Length 32 fits an MD5 digest in hex (16 bytes, two characters each); being not-null,
            // every settings row must carry it.
            this.Map(x => x.Hash_Md5_Paf_Ecf, "hash_md5_paf_ecf").Length(32).Not.Nullable();
            this.Map(x => x.Pre_Venda_Ativo, "pre_venda_ativo");
            this.Map(x => x.Pedido_Venda_Ativo, "pedido_venda_ativo");
            this.Map(x => x.Porta_Impressora_Etiqueta, "porta_imporessora_etiqueta").Length(20);
            // Int32.MaxValue as the length lets schema generation use the dialect's unbounded text
            // type instead of a sized varchar.
            this.Map(x => x.Layout_Etiqueta_Padrao, "lauoyt_etiqueta_padrao").Length(Int32.MaxValue);
            this.Map(x => x.Data_Validade_Sistema, "data_validade_sistema");
            this.Map(x => x.Contrasenha_Portal, "contrasenha_portal").Length(60);
            this.Map(x => x.Integra_Modamix, "integra_modamix");
            // Default only sets the column default in generated DDL; NHibernate still writes the
            // entity's own property value on insert.
            this.Map(x => x.Solicitar_Backup_Ao_Fechar, "solicitar_backup_ao_fechar").Default("True");
            this.Map(x => x.Caminho_Padrao_Backup, "caminho_padrao_backup").Length(500);
            this.Map(x => x.IntegracaoLojaVirtualMacro, "integracao_loja_virtual_macro");
            // No Length is given for api_key or url_macro, so NHibernate's default length applies
            // to them in generated schema.
            this.Map(x => x.ApiKey, "api_key");
            this.Map(x => x.URL_Macro, "url_macro");            
        }        
    }
}
