/*
 * Adds MVC's HandleErrorAttribute to the given global filter collection, so its exception handling
 * applies to every controller action.
 */
using System.Web;
using System.Web.Mvc;

namespace webbox_api
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
