/*
 * View model for moving items between comandas identified by localizador codes, holding the source
 * comanda, its loaded items and the user making the move.
 */
using System.Collections.Generic;
using System.Web;

namespace DraraTro.Models
{
    public class ComandaTransferenciaItensModel : ModelBase
    {
        /// <summary>
        /// The item list and the user start non-null, so a new model can be read before anything is
        /// loaded.
        /// </summary>
        public ComandaTransferenciaItensModel()
        {
            ListaItensComanda = new List<ItemComanda>();
            UsuarioTransferencia = new UsuarioVendedor();
        }

        public int ComandaOriginalId { get; set; }
        public string CodigoLocalizadorOriginal { get; set; }
        public bool ComandaOriginalCarregada { get; set; }
        public string CodigoLocalizadorNovo { get; set; }
        public List<ItemComanda> ListaItensComanda { get; set; }
        public UsuarioVendedor UsuarioTransferencia { get; set; }
    }
}
