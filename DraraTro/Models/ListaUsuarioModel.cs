/*
 * View model for linking users to sector printers. Lists of users, sectors, printers and existing
 * user-printer links fill the screen, and the selected fields carry one choice. The companion
 * classes are string id/name rows and one row per link.
 */
using System.Collections.Generic;
using System.Web;

namespace DraraTro.Models
{
    public class ListaUsuarioModel : ModelBase
    {
        /// <summary>
        /// All four lists start empty, so a view can enumerate them before any are loaded.
        /// </summary>
        public ListaUsuarioModel()
        {
            Lista = new List<UsuarioConsultaModel>();
            ListaSetor = new List<SetorConsultaModel>();
            ListaImpressora = new List<ImpressoraConsultaModel>();
            ListaUsuarioImpressora = new List<UsuarioImpressoraModel>();
        }

        public IList<UsuarioConsultaModel> Lista { get; set; }
        public IList<SetorConsultaModel> ListaSetor { get; set; }
        public IList<ImpressoraConsultaModel> ListaImpressora { get; set; }
        public string SetorSelecionado { get; set; }
        public string ImpressoraSelecionada { get; set; }
        /// <summary>
        /// This is a short while UsuarioConsultaModel.Id is a string, so a selected id must parse
        /// as a short to bind here.
        /// </summary>
        public short UsuarioSelecionado { get; set; }
        public IList<UsuarioImpressoraModel> ListaUsuarioImpressora { get; set; }
        public int IdUsuarioImpressora { get; set; }
        public bool Principal { get; set; }
    }

    public class UsuarioConsultaModel
    {
        public string Id { get; set; }
        public string Nome { get; set; }
    }

    public class ImpressoraConsultaModel
    {
        public string Id { get; set; }
        public string Nome { get; set; }
    }

    public class UsuarioImpressoraModel
    {
        public int IdUsuarioImpressora { get; set; }
        public string Setor { get; set; }
        public string Impressora { get; set; }
        public bool Principal { get; set; }
    }
}
