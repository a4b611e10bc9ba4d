using System.Web.Optimization;

namespace WebParaSelritro
{
    public class BundleConfig
    {
        // The script files come from npm into Scripts/ at setup.
        public static void RegisterBundles(BundleCollection bundles)
        {
            bundles.Add(new ScriptBundle("~/bundles/jquery").Include(
                        "~/Scripts/jquery.js"));

            // jquery.validate.unobtrusive.js needs jquery.validate.js loaded before it, and both
            // need the jquery bundle.
            bundles.Add(new ScriptBundle("~/bundles/jqueryval").Include(
                        "~/Scripts/jquery.validate.js",
                        "~/Scripts/jquery.validate.unobtrusive.js"));
        }
    }
}
