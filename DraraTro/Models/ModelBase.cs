/*
 * Base for the screen models, holding a shared error list, a success message, a value field and
 * the on-screen keypad state.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace DraraTro.Models
{
    public class ModelBase
    {
        /// <summary>
        /// Starts with an empty error list and value, the keypad hidden and its mode set to "1";
        /// MensagemSucesso stays null.
        /// </summary>
        public ModelBase()
        {
            ListaErros = new List<string>();
            Valor = String.Empty;
            ExibirTecladoNumerico = false;
            ModoOperacaoTecladoNumerico = "1";
        }

        public IList<string> ListaErros { get; set; }


        public string MensagemSucesso { get; set; }
        public bool ExibirTecladoNumerico { get; set; }

        public string ModoOperacaoTecladoNumerico { get; set; }

        public string Valor { get; set; }
    }
}
