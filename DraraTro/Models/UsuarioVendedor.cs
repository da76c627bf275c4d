/*
 * Describes a seller user and the actions that user may take. PermissoesAcesso holds one flag per
 * action, and every flag is false unless set.
 */
using System.Web;

namespace DraraTro.Models
{
    public class UsuarioVendedor
    {
        /// <summary>
        /// Permissao is created so its flags can be read at once; Id is set to 0, which is already
        /// a short's default.
        /// </summary>
        public UsuarioVendedor()
        {
            Permissao = new PermissoesAcesso();
            Id = 0;
        }

        public short Id { get; set; }
        public short IdPerfilUsuario { get; set; }
        public short IdFilial { get; set; }
        public string Login { get; set; }
        public string Senha { get; set; }
        public string Nome { get; set; }
        public PermissoesAcesso Permissao { get; set; }
    }

    public class PermissoesAcesso
    {
        public bool PodeConcluir { get; set; }
        public bool PodeCancelar { get; set; }
        public bool PodeImprimir { get; set; }
        public bool PodeDescontarItem { get; set; }
        public bool PodeExcluirItem { get; set; }
        public bool PodeTransferirItens { get; set; }
        public bool PodeConsultar { get; set; }
    }

}
