/*
 * Holds a comanda item's gross and net unit prices, quantity, discount and total while a discount
 * is edited on it.
 */
using System.Web;

namespace DraraTro.Models
{
    public class ItemDesconto
    {
        /// <summary>
        /// Starts in percentage mode; the two flags are set as opposites here, but nothing in this
        /// class keeps them that way.
        /// </summary>
        public ItemDesconto() {
            DescontoPercentual = true;
            DescontoValor = false;
        }

        public int IdItemComanda { get; set; }
        public string NomeItem { get; set; }
        public string DescricaoItem { get; set; }
        public decimal ValorUnitarioBruto { get; set; }
        public decimal ValorUnitarioLiquido { get; set; }
        public decimal Quantidade { get; set; }
        public decimal Desconto { get; set; }
        public decimal Total { get; set; }
        public bool DescontoPercentual { get; set; }
        public bool DescontoValor { get; set; }

    }
}
