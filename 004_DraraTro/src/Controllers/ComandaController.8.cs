using SyveVio.Dominio.Entidade.Comercial;
using SyveVio.Dominio.Entidades.Comercial;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidades.Sistema;
using SyveVio.Framework.Repositorio;
using SyveVio.Relatorio;
using DraraTro.Helpers;
using DraraTro.Models;
using Microsoft.Reporting.WebForms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NHibernate.Linq;
using System.Web;
using System.Web.Mvc;

namespace DraraTro.Controllers
{
    public partial class ComandaController : Controller
    {
    }
}
