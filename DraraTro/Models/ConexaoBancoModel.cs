/*
 * Form model for database connection settings, with every property marked [Required] for model
 * validation.
 */
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace DraraTro.Models
{
    public class ConexaoBancoModel : ModelBase
    {
        [Required]
        public string IpServidor { get; set; }

        /// <summary>
        /// Porta is a non-nullable int, so [Required] always sees a value, and an unset port reads
        /// as 0.
        /// </summary>
        [Required]
        public int Porta { get; set; }

        [Required]
        public string NomeBanco { get; set; }

        [Required]
        public string UsuarioBanco { get; set; }

        [Required]
        public string SenhaBanco { get; set; }
    }
}
