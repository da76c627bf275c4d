/*
 * Flat text models for printing an order: a header with branch data, table, attendant and totals,
 * one row per item, and the customer's address block. Every value is a string, so numbers and
 * amounts must be formatted before the model is filled.
 */
using System.Collections.Generic;
using System.Web;

namespace DraraTro.Models
{
    public class PedidoImpressaoModel : ModelBase
    {
        public PedidoImpressaoModel()
        {
            // Only the item list is created; the header strings start null.
            list = new List<PedidoItemImpressaoModel>();
        }
        public string nomefilial { get; set; }
        public string cnpj { get; set; }
        public string fone { get; set; }
        public string endereco { get; set; }
        public string codigo { get; set; }
        public string mesa { get; set; }
        public string atendente { get; set; }
        public string valorsubtotal { get; set; }
        public string valortaxaservico { get; set; }
        public string valortotal { get; set; }
        public IList<PedidoItemImpressaoModel> list { get; set; }
    }

    /// <summary>
    /// Item and customer rows inherit ModelBase, so each row also gets its own error list, value
    /// and keypad fields.
    /// </summary>
    public class PedidoItemImpressaoModel : ModelBase
    {
        public string descricao { get; set; }
        public string qtde { get; set; }
        public string desconto { get; set; }
        public string valor { get; set; }
    }

    public class ClienteImpressaoModel : ModelBase
    {
        public string nome { get; set; }
        public string telefone { get; set; }
        public string logradouro { get; set; }
        public string numero { get; set; }
        public string bairro { get; set; }
        public string cep { get; set; }
        public string cidade { get; set; }
    }
}
