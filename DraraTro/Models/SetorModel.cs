/*
 * Holds a sector list screen plus one sector's id, name and active flag. Its SetorConsultaModel
 * rows are also used by ListaUsuarioModel and SetorComandaItensModel.
 */
using System.Collections.Generic;
using System.Web;

namespace DraraTro.Models
{
    public class SetorModel : ModelBase
    {
        public SetorModel()
        {
            ListaSetor = new List<SetorConsultaModel>();
        }
        public short Id_Setor { get; set; }
        public string Nome { get; set; }
        public bool Ativo { get; set; }
        public IList<SetorConsultaModel> ListaSetor { get; set; }
    }

    public class SetorConsultaModel
    {
        public string Id { get; set; }
        public string Nome { get; set; }
        public string Impressora { get; set; }
        public bool Ativo { get; set; }
    }
}
