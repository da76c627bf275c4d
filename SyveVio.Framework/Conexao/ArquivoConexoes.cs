/*
 * Finds conexoes.xml in the application's base directory, reports its last write time, and returns
 * its active connection with a readable password. ConfigNHibernateSettings compares that write
 * time with the one it last built from to decide when to rebuild its session factory.
 */
using System;
using System.IO;
using System.Linq;
using SyveVio.Framework.Criptografia;
using SyveVio.Framework.XmlParse;

namespace SyveVio.Framework.Conexao
{
    /// <summary>
    /// The framework's own reader of conexoes.xml, the file the web application writes.
    /// </summary>
    public static class ArquivoConexoes
    {
        public static string Caminho
        {
            get { return AppDomain.CurrentDomain.BaseDirectory + "\\conexoes.xml"; }
        }

        public static DateTime UltimaAlteracao
        {
            get { return File.GetLastWriteTimeUtc(Caminho); }
        }

        /// <summary>
        /// The first active connection, with its password decrypted.
        /// </summary>
        public static Xml_Conexao RetornaConexaoAtiva()
        {
            var conexoes = new XmlParseHelper<XML_Conexoes>().LoadData(Caminho);
            if (conexoes == null)
                throw new ConexaoHelperException("Não foi localizado o arquivo de conexões");

            // When several entries have ConexaoAtiva 1, the first in file order wins; any other
            // value counts as inactive.
            var conexao = conexoes.conexao.FirstOrDefault(x => x.ConexaoAtiva == 1);
            if (conexao == null)
                throw new ConexaoHelperException("Nenhuma conexão ativa no arquivo de conexões");

            // Only the returned object holds the decrypted password; nothing is written back, so
            // the file keeps the encrypted text.
            conexao.SenhaBancoDados = CriptografiaHelper.DecryptoV(conexao.SenhaBancoDados);
            return conexao;
        }
    }
}
