/*
 * Carries one product match for autocomplete or item picking: ids, names, price and display
 * colors. The ids and price are kept as strings, and flags mark decimal quantities and insumo
 * products.
 */
using System.Web;

namespace DraraTro.Models
{
    public class ProdutoAutoCompleteItem
    {
        public int Id { get; set; }

        public string Nome { get; set; }

        public string Codigo { get; set; }

        public bool PossuiCasasDecimais { get; set; }

        public bool ProdutoInsumo { get; set; }

        public string NomeItem { get; set; }
        public string DescricaoItem { get; set; }
        public string IdHierarquiaPai { get; set; }
        public string IdHierarquia { get; set; }
        public string IdProduto { get; set; }
        public string IdVariacao { get; set; }
        public string Preco { get; set; }
        public string CorFundo { get; set; }
        public string CorFonte { get; set; }
    }
}
