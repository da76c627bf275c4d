/*
 * Plain data pairing a comanda item's id, name and description with the observation text entered
 * for it.
 */
using System.Web;

namespace DraraTro.Models
{
    public class ItemObservacao
    {

        public int IdItemComanda { get; set; }
        public string NomeItem { get; set; }
        public string DescricaoItem { get; set; }
        public string ObservacaoItem { get; set; }
    }
}
