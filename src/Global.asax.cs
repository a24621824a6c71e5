using System.Web;
using System.Web.Http;
using System.Web.Mvc;

namespace webbox_api
{
    /// <summary>
    /// Starts the application: the Help page area, the Web API routes and the MVC filters.
    /// SwaggerConfig starts on its own, through its start attribute.
    /// </summary>
    public class WebApiApplication : HttpApplication
    {
        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();
            GlobalConfiguration.Configure(WebApiConfig.Register);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
        }
    }
}
