/*
 * Plain data for one classification option of a product, with a flag for whether it is checked.
 */
using System.Web;

namespace DraraTro.Models
{
    public class ItemClassificacao
    {
        public int IdProduto { get; set; }
        public int IdItemClassificacao { get; set; }
        public string DescricaoItemClassificacao { get; set; }
        public bool Marcado { get; set; }
    }
}
