/*
 * Shows the home page to authenticated users and puts the file version of DraraTro.dll from the
 * bin folder into ViewBag.Versao.
 */
using System.Web;
using System.Web.Mvc;
using System.Diagnostics;

namespace DraraTro.Controllers
{
    public class HomeController : Controller
    {

        [AuthorizeAttribute]
        public ActionResult Home()
        {
            FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(System.Web.HttpRuntime.BinDirectory + "DraraTro.dll");
            string versao = myFileVersionInfo.FileMajorPart.ToString() + "."
                            + myFileVersionInfo.FileMinorPart.ToString() + "."
                            + myFileVersionInfo.FileBuildPart.ToString() + "."
                            + myFileVersionInfo.FilePrivatePart.ToString();

            ViewBag.Versao = versao;

            return View();
        }
    }
}
