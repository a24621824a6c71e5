/*
 * The assembly attribute makes WebActivatorEx call Register before application start. Register
 * enables Swashbuckle's Swagger document for a single version, "v1", titled webbox_api, and the
 * Swagger UI with default settings.
 */
using System.Web.Http;
using WebActivatorEx;
using webbox_api;
using Swashbuckle.Application;

[assembly: PreApplicationStartMethod(typeof(SwaggerConfig), "Register")]

namespace webbox_api
{
    public class SwaggerConfig
    {
        public static void Register()
        {
            GlobalConfiguration.Configuration
                .EnableSwagger(c =>
                {
                    c.SingleApiVersion("v1", "webbox_api");
                })
                .EnableSwaggerUi(c =>
                {
                });
        }
    }
}
