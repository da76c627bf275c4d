/*
 * Keeps the list of database connections in an XML file beside the application, encrypting each
 * password on save and decrypting it on load. Public operations start from CarregarConexoes and,
 * when they change anything, end with SalvarConexoes. As a result, objects in memory carry plain
 * passwords while the file holds encrypted ones. Nothing is cached between calls: each operation
 * reloads the whole file and rewrites the full list when saving.
 */
using SyveVio.Framework.Conexao;
using SyveVio.Framework.Criptografia;
using SyveVio.Framework.Util;
using SyveVio.Framework.XmlParse;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DraraTro.Helpers
{
    public class ConexaoHelper
    {
        /// <summary>
        /// Built by plain concatenation with a backslash, so the file sits directly in the
        /// application's base directory.
        /// </summary>
        public static string ArquivoConexoes
        {
            get { return AppDomain.CurrentDomain.BaseDirectory + "\\conexoes.xml"; }
        }

        /// <summary>
        /// Encrypts each password in place on the given objects, so after the call the caller's
        /// instances hold the encrypted text. A null argument skips encryption and is passed
        /// straight to SaveData.
        /// </summary>
        public static void SalvarConexoes(XML_Conexoes xmlConexoes)
        {
            XmlParseHelper<XML_Conexoes> parse = new XmlParseHelper<XML_Conexoes>();
            if (xmlConexoes != null)
            {
                foreach (Xml_Conexao conexao in xmlConexoes.conexao)
                {
                    conexao.SenhaBancoDados = CriptografiaHelper.CryptoV(conexao.SenhaBancoDados);
                }
            }
            parse.SaveData(ArquivoConexoes, xmlConexoes);
        }

        /// <summary>
        /// Returns null when LoadData returns null; otherwise each password is decrypted in place
        /// before the list is handed back.
        /// </summary>
        public static XML_Conexoes CarregarConexoes()
        {
            XmlParseHelper<XML_Conexoes> parse = new XmlParseHelper<XML_Conexoes>();
            var conexoes = parse.LoadData(ArquivoConexoes);
            if (conexoes != null)
            {
                foreach (Xml_Conexao conexao in conexoes.conexao)
                {
                    conexao.SenhaBancoDados = CriptografiaHelper.DecryptoV(conexao.SenhaBancoDados);
                }
            }
            return conexoes;
        }

        /// <summary>
        /// Returns null when no entry has this id; if ids repeat, the first match wins.
        /// </summary>
        public static Xml_Conexao CarregarConexao(int idConexao)
        {
            return CarregarConexoes().conexao.Where(x => x.IdConexao == idConexao).FirstOrDefault();
        }

        public static Xml_Conexao CarregarConexao(string nomeConexao)
        {
            return CarregarConexoes().conexao.Where(x => x.NomeConexao == nomeConexao).FirstOrDefault();
        }

        public static Xml_Conexao RetornaConexaoAtiva()
        {
            XML_Conexoes conexoes = CarregarConexoes();
            // A failed load is logged and reported as null instead of throwing; if no entry is
            // flagged 1, the result is also null.
            if (conexoes == null)
            {
                FileLog.GravarLog("Não foi localizado o arquivo de conexões");
                return null;
            }
            return conexoes.conexao.Where(x => x.ConexaoAtiva == 1).FirstOrDefault();
        }

        public static void GravarDefinicaoConexaoUsuario(int idConexao)
        {
            var conexoes = CarregarConexoes();
            if (conexoes == null)
                throw new ConexaoHelperException("Não foi localizada o arquivo de conexões");
            
            // The section may be absent from the loaded data, so it is created before the
            // last-used id is stored.
            if (conexoes.DefinicoesUsuario == null)
                conexoes.DefinicoesUsuario = new XML_DefinicoesUsuario();

            conexoes.DefinicoesUsuario.IdUltimaConexao = idConexao;

            SalvarConexoes(conexoes);
        }

        public static void SalvarConexaoAtiva(int idConexao)
        {
            var conexoes = CarregarConexoes();
            if (conexoes == null)
                throw new ConexaoHelperException("Não foi localizada o arquivo de conexões");

            // Every entry is reset to 0 and only entries whose id matches get 1, so an unknown id
            // leaves no connection active.
            foreach (var con in conexoes.conexao)
            {
                con.ConexaoAtiva = 0;
                if (con.IdConexao == idConexao)
                {
                    con.ConexaoAtiva = 1;
                    con.TipoDeBanco = 1;
                }
            }
            SalvarConexoes(conexoes);
        }
        public static IList<string> AdicionarConexao(Xml_Conexao conexao)
        {
            IList<string> erros = new List<string>();
            XML_Conexoes conexoes = CarregarConexoes();

            if (conexoes == null)
                conexoes = new XML_Conexoes();

            if (conexoes.conexao != null && conexoes.conexao.Where(x => x.NomeConexao.Equals(conexao.NomeConexao)).Count() > 0)
                erros.Add("Nome de conexão já existente");

            if (erros.Count == 0)
            {
                // A new active connection clears the flag on all existing ones, so the new entry
                // is the only one flagged.
                if (conexao.ConexaoAtiva == 1)
                {
                    foreach (var con in conexoes.conexao)
                        con.ConexaoAtiva = 0;
                }

                // New ids are the current maximum plus one: with ids 2 and 5 the new id is 6, and
                // with an empty list lastId stays 0 so the new id is 1. Any id already set on the
                // argument is overwritten.
                int? lastId = 0;
                if(conexoes.conexao.Count > 0)
                    lastId = conexoes.conexao.DefaultIfEmpty().Max(x => x.IdConexao);

                conexao.IdConexao = lastId.HasValue ? lastId.Value + 1 : 1;

                conexoes.conexao.Add(conexao);
                SalvarConexoes(conexoes);
            }
            return erros;
        }

        public static IList<string> SalvarConexao(Xml_Conexao conexao)
        {
            IList<string> erros = new List<string>();

            var conexoes = CarregarConexoes();

            if (conexoes == null)
                conexoes = new XML_Conexoes();

            // Matching is by IdConexao only; an unknown id falls through to AdicionarConexao,
            // which runs the duplicate-name check and assigns a fresh id.
            var conAtual = conexoes.conexao.Where(x => x.IdConexao == conexao.IdConexao).FirstOrDefault();

            if (conAtual == null)
                return AdicionarConexao(conexao);

            // The edited entry replaces the old one by removal and append, so it moves to the end
            // of the list; this path does not check for duplicate names.
            conexoes.conexao.Remove(conAtual);
            conexoes.conexao.Add(conexao);

            SalvarConexoes(conexoes);

            return erros;
        }
    }
}
