/*
 * Sets up Web API routing: attribute routes are mapped first, then a conventional
 * api/{controller}/{id} route.
 */
using System.Web.Http;

namespace webbox_api
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Web API routes
            config.MapHttpAttributeRoutes();

            // Because id is optional, both api/{controller} and api/{controller}/5 match this
            // route.
            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );
        }
    }
}
