/*
 * View model for the mesa map, carrying the mesa rows, the comandas of the chosen mesa, filter
 * values and the user's allowed branches.
 */
using System.Collections.Generic;
using System.Web;

namespace DraraTro.Models
{
    public class MesaMapaModel : ModelBase
    {
        /// <summary>
        /// All three lists start empty, so the map can render before any query fills them.
        /// </summary>
        public MesaMapaModel()
        {
            ListaComandas = new List<Comanda>();
            ListaMesas = new List<MesaConsultaModel>();
            ListaFiliaisUsuarioAutorizado = new List<ColletionItem>();
        }

        public string Situacao { get; set; }
        public string Codigo { get; set; }
        public string MesaSelecionada { get; set; }
        public List<Comanda> ListaComandas { get; set; }
        public IList<MesaConsultaModel> ListaMesas { get; set; }
        public string FilialUsuario { get; set; }
        public IList<ColletionItem> ListaFiliaisUsuarioAutorizado { get; set; }

    }
}
