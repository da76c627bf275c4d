using SyveVio.Dominio.Entidade.Comercial;
using SyveVio.Dominio.Entidades.Comercial;
using SyveVio.Dominio.Entidades.NFCe;
using SyveVio.Dominio.Entidades.Parametros;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidades.Produtos;
using SyveVio.Dominio.Entidades.Sistema;
using SyveVio.Dominio.Entidades.XMLAuxiliar;
using SyveVio.Dominio.Enum;
using SyveVio.Dominio.Info;
using SyveVio.Framework.Extencoes;
using SyveVio.Framework.Helper;
using SyveVio.Framework.Repositorio;
using SyveVio.Framework.Seguranca;
using SyveVio.Framework.WebSite;
using SyveVio.Relatorio;
using Dominio.Utilitarios;
using DraraTro.Helpers;
using DraraTro.Models;
using DraraTro.Models.Comanda;
using DraraTro.Models.Modelos.PedidoDelivery;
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
