/*
 * Serializes any object to compact JSON with camel-cased property names, so NomeConexao becomes
 * nomeConexao.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace DraraTro.Helpers
{
    public class JsonHelper
    {
        public static string ConverterParaJson(object obj)
        {
            var settings = new JsonSerializerSettings();
            settings.ContractResolver = new CamelCasePropertyNamesContractResolver();
            return JsonConvert.SerializeObject(obj, Formatting.None, settings);
        }
    }
}
