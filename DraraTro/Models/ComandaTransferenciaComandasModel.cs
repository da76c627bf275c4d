/*
 * View model for moving comandas from one mesa to another, carrying the source comanda and mesa
 * codes, the loaded comandas and the user doing the transfer.
 */
using System.Collections.Generic;
using System.Web;

namespace DraraTro.Models
{
    public class ComandaTransferenciaComandasModel : ModelBase
    {
        /// <summary>
        /// The list and the user are created here, so a new model never exposes them as null.
        /// </summary>
        public ComandaTransferenciaComandasModel()
        {
            ListaComandas = new List<Comanda>();
            UsuarioTransferencia = new UsuarioVendedor();
        }

        public int ComandaOriginalId { get; set; }
        public string CodigoMesaOriginal { get; set; }
        public bool MesaOriginalCarregada { get; set; }
        public string CodigoMesaNova { get; set; }

        public List<Comanda> ListaComandas { get; set; }

        public UsuarioVendedor UsuarioTransferencia { get; set; }
        public string FilialUsuario { get; set; }
    }
}
