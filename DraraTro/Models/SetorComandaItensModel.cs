/*
 * View model for listing comanda items by sector between two text dates. It holds the sector
 * options and the item list, plus a single item's id and a situation value.
 */
using SyveVio.Dominio;
using System.Collections.Generic;
using System.Web;

namespace DraraTro.Models
{
    public class SetorComandaItensModel : ModelBase
    {
        public SetorComandaItensModel()
        {
            ListaItensComandas = new List<ItemComanda>();
            ListaSetores = new List<SetorConsultaModel>();
        }

        public string DataConsultaIni { get; set; }
        public string DataConsultaFim { get; set; }
        public string Setor { get; set; }
        public int Id_ComandaItem { get; set; }
        public short Situacao { get; set; }
        public IList<SetorConsultaModel> ListaSetores { get; set; }
        public List<ItemComanda> ListaItensComandas { get; set; }
    }
}
