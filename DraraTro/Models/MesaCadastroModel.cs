/*
 * Form model for creating or editing one mesa, with its code, description, color, state and the
 * branches the user may pick from.
 */
using System.Collections.Generic;
using System.Web;

namespace DraraTro.Models
{
    public class MesaCadastroModel : ModelBase
    {
        public MesaCadastroModel()
        {
            // Only the branch list is created; the string fields start null.
            ListaFiliaisUsuarioAutorizado = new List<ColletionItem>();
        }

        public short IdMesa { get; set; }
        public short CodigoMesa { get; set; }
        public string Descricao { get; set; }
        public string Cor { get; set; }
        public string Situacao { get; set; }
        public string Observacao { get; set; }
        public bool Ativa { get; set; }
        public int IdFilialUsuario { get; set; }
        public string FilialUsuario { get; set; }
        public IList<ColletionItem> ListaFiliaisUsuarioAutorizado { get; set; }
    }
}
