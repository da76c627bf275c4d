using System.IO;
using System.Xml.Serialization;

namespace SyveVio.Framework.XmlParse
{
    /// <summary>
    /// Reads and writes an object as an XML file.
    /// </summary>
    public class XmlParseHelper<T> where T : class
    {
        private readonly XmlSerializer serializador = new XmlSerializer(typeof(T));

        /// <summary>
        /// Null when the file does not exist.
        /// </summary>
        public T LoadData(string caminho)
        {
            if (!File.Exists(caminho))
                return null;
            using (var leitor = File.OpenRead(caminho))
                return (T)serializador.Deserialize(leitor);
        }

        /// <summary>
        /// Null data removes the file, so that LoadData finds nothing again.
        /// </summary>
        public void SaveData(string caminho, T dados)
        {
            if (dados == null)
            {
                File.Delete(caminho);
                return;
            }
            using (var escritor = File.Create(caminho))
                serializador.Serialize(escritor, dados);
        }
    }
}
