// Stand-in for Swashbuckle and Swashbuckle.Core, which the NuGet registry here does not serve.
// Only what SwaggerConfig uses: EnableSwagger maps GET swagger/docs/{apiVersion}, a Swagger 2.0
// document built at request time from the ApiExplorer; EnableSwaggerUi maps GET swagger/ui/index,
// a plain HTML list of that document's operations, and GET swagger, which redirects there.
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;
using Newtonsoft.Json.Linq;

namespace Swashbuckle.Application
{
    public static class HttpConfigurationExtensions
    {
        public static SwaggerEnabledConfiguration EnableSwagger(this HttpConfiguration httpConfig, Action<SwaggerDocsConfig> configure)
        {
            var docsConfig = new SwaggerDocsConfig();
            configure(docsConfig);
            var docs = new SwaggerDocsHandler(httpConfig, docsConfig);
            httpConfig.Routes.MapHttpRoute("swagger_docs", "swagger/docs/{apiVersion}", null, null, docs);
            return new SwaggerEnabledConfiguration(httpConfig, docs);
        }
    }

    public class SwaggerDocsConfig
    {
        public string Version { get; private set; }
        public string Title { get; private set; }

        public void SingleApiVersion(string version, string title)
        {
            Version = version;
            Title = title;
        }
    }

    public class SwaggerUiConfig
    {
    }

    public class SwaggerEnabledConfiguration
    {
        private readonly HttpConfiguration _httpConfig;
        private readonly SwaggerDocsHandler _docs;

        public SwaggerEnabledConfiguration(HttpConfiguration httpConfig, SwaggerDocsHandler docs)
        {
            _httpConfig = httpConfig;
            _docs = docs;
        }

        /// <summary>
        /// SwaggerUiConfig has no members in this stub, so the configure callback can set nothing,
        /// unlike Swashbuckle's, which carries the UI options.
        /// </summary>
        public void EnableSwaggerUi(Action<SwaggerUiConfig> configure)
        {
            configure(new SwaggerUiConfig());
            _httpConfig.Routes.MapHttpRoute("swagger_ui", "swagger/ui/index", null, null, new SwaggerUiHandler(_docs));
            _httpConfig.Routes.MapHttpRoute("swagger_ui_shortcut", "swagger", null, null, new RedirectHandler("swagger/ui/index"));
        }
    }

    public class SwaggerDocsHandler : HttpMessageHandler
    {
        private readonly HttpConfiguration _httpConfig;
        private readonly SwaggerDocsConfig _docsConfig;

        public SwaggerDocsHandler(HttpConfiguration httpConfig, SwaggerDocsConfig docsConfig)
        {
            _httpConfig = httpConfig;
            _docsConfig = docsConfig;
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if ((string)request.GetRouteData().Values["apiVersion"] != _docsConfig.Version)
            {
                return Task.FromResult(request.CreateResponse(HttpStatusCode.NotFound));
            }
            var response = new HttpResponseMessage { Content = new StringContent(GetDocument().ToString(), Encoding.UTF8, "application/json") };
            return Task.FromResult(response);
        }

        /// <summary>
        /// The Swagger 2.0 document: one path per API route, one operation per HTTP method.
        /// </summary>
        public JObject GetDocument()
        {
            var paths = new JObject();
            foreach (var api in _httpConfig.Services.GetApiExplorer().ApiDescriptions)
            {
                string path = "/" + api.RelativePath.Split('?')[0];
                if (paths[path] == null) paths[path] = new JObject();
                // Each response is a fixed 200 "OK" here, unlike Swashbuckle, which describes the
                // action's return type.
                paths[path][api.HttpMethod.Method.ToLowerInvariant()] = new JObject
                {
                    ["operationId"] = api.ActionDescriptor.ControllerDescriptor.ControllerName + "_" + api.ActionDescriptor.ActionName,
                    ["parameters"] = new JArray(api.ParameterDescriptions.Select(p => GetParameter(p, path))),
                    ["responses"] = new JObject { ["200"] = new JObject { ["description"] = "OK" } }
                };
            }
            return new JObject
            {
                ["swagger"] = "2.0",
                ["info"] = new JObject { ["title"] = _docsConfig.Title, ["version"] = _docsConfig.Version },
                ["paths"] = paths
            };
        }

        private static JObject GetParameter(ApiParameterDescription parameter, string path)
        {
            var result = new JObject { ["name"] = parameter.Name };
            if (parameter.Source == ApiParameterSource.FromBody)
            {
                // The body is given only as a plain object, unlike Swashbuckle, which references a
                // definition built from the body parameter's type.
                result["in"] = "body";
                result["required"] = true;
                result["schema"] = new JObject { ["type"] = "object" };
                return result;
            }
            bool inPath = path.Contains("{" + parameter.Name + "}");
            result["in"] = inPath ? "path" : "query";
            result["required"] = inPath || !parameter.ParameterDescriptor.IsOptional;
            result["type"] = GetTypeName(parameter.ParameterDescriptor.ParameterType);
            return result;
        }

        /// <summary>
        /// Only a type name is given, with no format, unlike Swashbuckle, which adds formats such
        /// as int32 or date-time.
        /// </summary>
        private static string GetTypeName(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return "boolean";
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64: return "integer";
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal: return "number";
                default: return "string";
            }
        }
    }

    public class SwaggerUiHandler : HttpMessageHandler
    {
        private readonly SwaggerDocsHandler _docs;

        public SwaggerUiHandler(SwaggerDocsHandler docs)
        {
            _docs = docs;
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var document = _docs.GetDocument();
            var html = new StringBuilder();
            html.AppendFormat("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>{0}</title></head><body><h1>{0} {1}</h1>",
                HttpUtility.HtmlEncode(document["info"]["title"]), HttpUtility.HtmlEncode(document["info"]["version"]));
            foreach (var path in ((JObject)document["paths"]).Properties())
            {
                foreach (var operation in ((JObject)path.Value).Properties())
                {
                    var parameters = operation.Value["parameters"].Select(p => p["name"] + " (" + p["in"] + ")");
                    html.AppendFormat("<p><b>{0}</b> {1} {2}</p>", operation.Name.ToUpperInvariant(),
                        HttpUtility.HtmlEncode(path.Name), HttpUtility.HtmlEncode(string.Join(", ", parameters)));
                }
            }
            html.Append("</body></html>");
            var response = new HttpResponseMessage { Content = new StringContent(html.ToString(), Encoding.UTF8, "text/html") };
            return Task.FromResult(response);
        }
    }

    public class RedirectHandler : HttpMessageHandler
    {
        private readonly string _target;

        public RedirectHandler(string target)
        {
            _target = target;
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var response = request.CreateResponse(HttpStatusCode.MovedPermanently);
            response.Headers.Location = new Uri(request.RequestUri, request.GetRequestContext().VirtualPathRoot.TrimEnd('/') + "/" + _target);
            return Task.FromResult(response);
        }
    }
}
