/*
 * Exposes version strings: a fixed script version and the file version read from the application's
 * compiled DraraTro.dll.
 */
using System.Diagnostics;
using System.Web;

namespace DraraTro
{
    public static class Versoes
    {
        public static string VersaoScripts
        {
            // A fixed value, so it changes only when this string is edited.
            get { return "5.3"; }
        }

        public static string VersaoSistema
        {
            get
            {
                FileVersionInfo versao = FileVersionInfo.GetVersionInfo(HttpRuntime.BinDirectory + "DraraTro.dll");
                return string.Format("{0}.{1}.{2}.{3}", versao.FileMajorPart, versao.FileMinorPart, versao.FileBuildPart, versao.FilePrivatePart);
            }
        }
    }
}
