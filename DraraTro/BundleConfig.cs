/*
 * Registers the script and style bundles that views reference by virtual path, such as
 * "~/bundles/jquery" or "~/Content/css". Each bundle lists its files in the order they are
 * emitted, so a library must come before the files that build on it. Optimization is switched off
 * here, so the bundles act as named groups of separate file tags and are not concatenated or
 * minified.
 */
using System.Web.Optimization;

namespace DraraTro
{
    public class BundleConfig
    {
        public static void RegisterBundles(BundleCollection bundles)
        {
            // Setting this overrides the debug flag in web.config, so files are served one by one
            // and unminified even in a release build.
            BundleTable.EnableOptimizations = false;

            // Despite its name, this bundle also carries Angular, UI Bootstrap, Bootstrap and the
            // app script; jQuery is listed first because Bootstrap's JavaScript needs it loaded.
            bundles.Add(new ScriptBundle("~/bundles/jquery").Include(
                "~/Scripts/plugins/jQuery/jquery-2.1.4.js",
                "~/Scripts/angular.js",
                "~/Scripts/angular-locale_pt-br.js",
                "~/Scripts/angular-animate.js",
                "~/Scripts/ui-bootstrap-tpls-1.2.4.js",
                "~/Content/bootstrap/js/bootstrap.js",
                "~/Scripts/plugins/fastclick/fastclick.js",
                "~/Content/dist/js/app.js"));

            bundles.Add(new ScriptBundle("~/bundles/jqueryui").Include(
                "~/Scripts/jquery-ui-{version}.js"));

            bundles.Add(new ScriptBundle("~/bundles/jqueryval").Include(
                "~/Scripts/jquery.unobtrusive*",
                "~/Scripts/jquery.validate*"));

            bundles.Add(new ScriptBundle("~/bundles/Forms").Include(
                "~/Scripts/plugins/input-mask/jquery.inputmask.js",
                "~/Scripts/plugins/input-mask/jquery.inputmask.date.extensions.js",
                "~/Scripts/plugins/input-mask/jquery.inputmask.extensions.js",
                "~/Scripts/plugins/daterangepicker/daterangepicker.js",
                "~/Scripts/plugins/iCheck/icheck.js",
                "~/Scripts/plugins/colorpicker/bootstrap-colorpicker.js",
                "~/Scripts/plugins/timepicker/bootstrap-timepicker.js"));

            // The locale files follow their libraries because they register into moment and the
            // datepicker, which must already be defined.
            bundles.Add(new ScriptBundle("~/bundles/plugins").Include(
                "~/Scripts/plugins/sparkline/jquery.sparkline.js",
                "~/Scripts/plugins/slimScroll/jquery.slimscroll.js",
                "~/Scripts/plugins/chartjs/Chart.js",
                "~/Scripts/plugins/momment/moment.js",
                "~/Scripts/plugins/momment/moment-with-locales.js",
                "~/Scripts/plugins/momment/br.js",
                "~/Scripts/plugins/lodash/lodash.min.js",
                "~/Scripts/plugins/datepicker/bootstrap-datepicker.js",
                "~/Scripts/plugins/datepicker/locales/bootstrap-datepicker.pt-BR.js"));

            // Stylesheets are emitted in this order, so for rules of equal specificity a later
            // file wins; DraraTro.css and the datepicker styles therefore come after AdminLTE and
            // Bootstrap.
            bundles.Add(new StyleBundle("~/Content/css").Include(
                "~/Content/bootstrap/css/bootstrap.css",
                "~/Scripts/plugins/datatables/dataTables.bootstrap.css",
                "~/Content/bootstrap/fonts/font-awesome.css",
                "~/Content/bootstrap/fonts/ionicons.css",
                "~/Content/dist/css/AdminLTE.css",
                "~/Content/dist/css/skins/skin-red-light.css",
                "~/Content/dist/css/skins/skin-black-light.css",
                "~/Content/dist/css/skins/skin-black.css",
                "~/Content/dist/css/skins/skin-blue.css",
                "~/Content/dist/css/skins/skin-green.css",
                "~/Content/dist/css/skins/skin-green-light.css",
                "~/Content/dist/css/skins/skin-yellow.css",
                "~/Content/dist/css/skins/skin-yellow-light.css",
                "~/Content/dist/css/skins/skin-lightgreen.css",
                "~/Content/dist/css/skins/skin-lightgreen-light.css",
                "~/Content/typehead.css",
                "~/Content/DraraTro.css",
                "~/Scripts/plugins/datepicker/css/bootstrap-datepicker.css",
                "~/Scripts/plugins/datepicker/css/bootstrap-datepicker3.css"));
        }
    }
}
