/*
 * Keeps one session factory for the process and rebuilds it whenever the write time of
 * conexoes.xml differs from the one it was built from. Every read of Fabrica checks the file under
 * a lock, so a connection switched in the file takes effect for sessions opened afterwards, and
 * the old factory is closed only once the new one is built. Only database type 1 is supported,
 * built as PostgreSQL through Npgsql with every Fluent map in the assembly that holds IEntidade.
 */
using System;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using NHibernate;
using SyveVio.Dominio;
using SyveVio.Framework.Conexao;

namespace SyveVio.Framework.Repositorio.Config
{
    /// <summary>
    /// Builds the session factory from the active connection of conexoes.xml with the maps of
    /// SyveVio.Dominio; it is built again only when that file changes.
    /// </summary>
    public static class ConfigNHibernateSettings
    {
        private static readonly object Trava = new object();
        private static ISessionFactory fabrica;
        private static DateTime versaoArquivo;

        public static ISessionFactory Fabrica
        {
            get
            {
                lock (Trava)
                {
                    var versao = ArquivoConexoes.UltimaAlteracao;
                    // Any difference counts, even an earlier time, so putting back an older copy
                    // of the file also rebuilds.
                    if (fabrica == null || versao != versaoArquivo)
                    {
                        var anterior = fabrica;
                        fabrica = CriarFabrica(ArquivoConexoes.RetornaConexaoAtiva());
                        versaoArquivo = versao;
                        // If building throws, fabrica and versaoArquivo stay as they were, so the
                        // next read tries again.
                        if (anterior != null)
                            anterior.Close();
                    }
                    return fabrica;
                }
            }
        }

        private static ISessionFactory CriarFabrica(Xml_Conexao conexao)
        {
            if (conexao.TipoDeBanco != 1)
                throw new ConfigNHibernateSettingsException("Tipo de banco de dados não suportado: " + conexao.TipoDeBanco);

            var textoConexao = string.Format("Host={0};Port={1};Database={2};Username={3};Password={4}",
                conexao.IpServidor, conexao.PortaBancoDados, conexao.NomeDatabase, conexao.UsuarioBancoDados, conexao.SenhaBancoDados);
            try
            {
                return Fluently.Configure()
                    .Database(PostgreSQLConfiguration.PostgreSQL82.ConnectionString(textoConexao).Driver<NHibernate.Driver.NpgsqlDriver>())
                    .Mappings(m => m.FluentMappings.AddFromAssembly(typeof(IEntidade).Assembly))
                    .BuildSessionFactory();
            }
            catch (Exception ex)
            {
                // Configuration and mapping errors are wrapped with the original kept as the inner
                // exception.
                throw new ConfigNHibernateSettingsException("Falha ao configurar o acesso ao banco de dados", ex);
            }
        }
    }
}
