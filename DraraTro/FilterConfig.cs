/*
 * Adds HandleErrorAttribute globally, rendering the Error view when custom errors are enabled.
 */
using System.Web.Mvc;

namespace DraraTro
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
