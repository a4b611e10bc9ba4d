/*
 * Declares a view page whose Model is a Historia_Clinica. It adds only an empty constructor and a
 * typed accessor for the current application object, and warning 1591 (missing XML documentation
 * on public members) stays off until the closing restore.
 */
#pragma warning disable 1591

namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Views\Historia_Clinica\Edit.cshtml"
    using WebParaSelritro.Controllers;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Historia_Clinica\Edit.cshtml"
    using WebParaSelritro.Models;
    
    #line default
    #line hidden
    
    
    public 
    #line 4 "..\..\Views\Historia_Clinica\Edit.cshtml"
    partial 
    
    #line default
    #line hidden
    class _Page_Views_Historia_Clinica_Edit_cshtml : System.Web.Mvc.WebViewPage<Historia_Clinica>
    {
        #line hidden

        public _Page_Views_Historia_Clinica_Edit_cshtml()
        {
        }

        /// <summary>
        /// Recomputed on every read; the cast throws InvalidCastException when the application
        /// instance is not a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance => ((global_asax)(Context.ApplicationInstance));
    }
}
#pragma warning restore 1591
