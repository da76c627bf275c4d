/*
 * Groups nested classes that hold an autocomplete selection as plain data: three carry an Id, a
 * Nome and a Telefone, and the transportadora one carries only Id and Nome. PedidoCadastroModel
 * imports them with using static and keeps one per field.
 */
using System.Web;

namespace DraraTro.Helpers
{
    public class AutoCompleteHelper
    {
        public class ClienteAutoCompleteItem
        {
            public int Id { get; set; }

            public string Nome { get; set; }

            public string Telefone { get; set; }
        }

        public class CidadeAutoCompleteItem
        {
            public int Id { get; set; }

            public string Nome { get; set; }

            public string Telefone { get; set; }
        }

        public class OperadoraCartaoAutoCompleteItem
        {
            public int Id { get; set; }

            public string Nome { get; set; }

            public string Telefone { get; set; }
        }

        public class TransportadoraAutoCompleteItem
        {
            public int Id { get; set; }

            public string Nome { get; set; }
        }
    }
    
}
