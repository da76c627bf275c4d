/*
 * Defines the two kinds of information a scale label can carry, weight or total price, stored as
 * short values.
 */
using System.Web.Mvc;
using System.ComponentModel;
using DraraTro.Helpers;
using DraraTro.Models;
using SyveVio.Dominio;
using SyveVio.Framework.Repositorio;

namespace DraraTro.Controllers
{
    public enum TipoInformacaoEtiquetaBalanca : short
    {
        [Description("Peso")]
        Peso = 1,
        [Description("Preço total")]
        PrecoTotal = 2
    }
}
