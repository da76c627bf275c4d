// Stand-in for Microsoft.AspNet.Web.Optimization (not served here): only the registration that
// BundleConfig does. Bundles are recorded by virtual path; nothing is combined, minified or served.
using System.Collections.Generic;

namespace System.Web.Optimization
{
    public class Bundle
    {
        public Bundle(string virtualPath)
        {
            Path = virtualPath;
            Arquivos = new List<string>();
        }

        public string Path { get; private set; }

        public IList<string> Arquivos { get; private set; }

        public Bundle Include(params string[] virtualPaths)
        {
            // Paths are stored as given, unchecked; the library's Include rejects paths that are
            // not application-relative ("~/..."), which this stub never does.
            foreach (var caminho in virtualPaths)
                Arquivos.Add(caminho);
            return this;
        }
    }

    public class ScriptBundle : Bundle
    {
        public ScriptBundle(string virtualPath) : base(virtualPath) { }
    }

    public class StyleBundle : Bundle
    {
        public StyleBundle(string virtualPath) : base(virtualPath) { }
    }

    public class BundleCollection : List<Bundle>
    {
    }

    public static class BundleTable
    {
        private static readonly BundleCollection bundles = new BundleCollection();

        public static bool EnableOptimizations { get; set; }

        public static BundleCollection Bundles
        {
            get { return bundles; }
        }
    }
}
