/*
 * XML-serializer classes for conexoes.xml: the root holds the connection entries, each written as
 * a repeated "conexao" element, and the user's settings with the id of the last connection used.
 */
using System.Collections.Generic;

namespace SyveVio.Framework.Conexao
{
    /// <summary>
    /// One database connection of conexoes.xml; SenhaBancoDados is stored encrypted.
    /// </summary>
    public class Xml_Conexao
    {
        public int IdConexao { get; set; }
        public string NomeConexao { get; set; }
        /// <summary>
        /// ArquivoConexoes treats only the value 1 as active.
        /// </summary>
        public int ConexaoAtiva { get; set; }
        /// <summary>
        /// ConfigNHibernateSettings accepts only 1, which it builds as a PostgreSQL connection.
        /// </summary>
        public int TipoDeBanco { get; set; }
        public string IpServidor { get; set; }
        public int PortaBancoDados { get; set; }
        public string NomeDatabase { get; set; }
        public string UsuarioBancoDados { get; set; }
        public string SenhaBancoDados { get; set; }
        public int SalvarScriptBanco { get; set; }
    }

    public class XML_DefinicoesUsuario
    {
        public int IdUltimaConexao { get; set; }
    }

    /// <summary>
    /// Root of conexoes.xml.
    /// </summary>
    public class XML_Conexoes
    {
        public XML_Conexoes()
        {
            // Starting empty means a file with no conexao elements still gives an empty list
            // rather than null.
            conexao = new List<Xml_Conexao>();
        }

        [System.Xml.Serialization.XmlElement("conexao")]
        public List<Xml_Conexao> conexao { get; set; }

        public XML_DefinicoesUsuario DefinicoesUsuario { get; set; }
    }
}
