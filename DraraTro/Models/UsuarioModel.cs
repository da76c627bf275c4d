/*
 * Login form data; both fields are [Required], and Senha is marked with the password data type for
 * rendering.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace DraraTro.Models
{
    public class UsuarioModel
    {
        [Required]
        [Display(Name = "Usuário")]
        public string Usuario { get; set; }

        [DataType(DataType.Password)]
        [Required]
        public string Senha { get; set; }
    }
}
