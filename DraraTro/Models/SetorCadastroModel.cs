/*
 * Form model for creating or editing a sector and choosing its printer from ListaImpressoras,
 * whose rows are id/description string pairs.
 */
using System.Collections.Generic;
using System.Web;

namespace DraraTro.Models
{
    public class SetorCadastroModel : ModelBase
    {
        /// <summary>
        /// Only the printer list is created; Nome and Impressora start null.
        /// </summary>
        public SetorCadastroModel()
        {
            ListaImpressoras = new List<SetorImpressorasModel>();
        }

        public int IdSetor { get; set; }
        public string Nome { get; set; }
        public string Impressora { get; set; }
        public bool Ativo { get; set; }

        public IList<SetorImpressorasModel> ListaImpressoras { get; set; }
    }

    public class SetorImpressorasModel
    {
        public string Id { get; set; }
        public string Descricao { get; set; }
    }
}
