/*
 * Checks the generated Swagger document, its HTML listing and the MVC help pages against the
 * running program.
 */
using System.Net;
using System.Text.Json.Nodes;
using Xunit;
using static webbox_api.Tests.Api;

namespace webbox_api.Tests
{
    public class DocsTests
    {
        [Fact]
        public async Task SwaggerDocument_DescribesEveryRoute()
        {
            var doc = await Json(await Get("swagger/docs/v1"));
            Assert.Equal("webbox_api", (string)doc["info"]["title"]);
            Assert.Equal("v1", (string)doc["info"]["version"]);
            // This sums the methods under every path, so 18 counts operations, not routes.
            Assert.Equal(18, doc["paths"].AsObject().Sum(path => path.Value.AsObject().Count));

            var parameters = doc["paths"]["/api/login/loguser"]["get"]["parameters"].AsArray();
            // Both are query parameters because neither name appears in braces in the path; the
            // order follows the API description.
            Assert.Equal(new[] { "usr query", "contrasena query" }, parameters.Select(p => p["name"] + " " + p["in"]));
        }

        [Fact]
        public async Task SwaggerUi_ListsTheOperations()
        {
            // "swagger" answers with a redirect to swagger/ui/index, which HttpClient follows by
            // default, so this reads the listing page.
            var page = await (await Get("swagger")).Content.ReadAsStringAsync();

            // The listing writes each method in upper case inside <b>, followed by the path as it
            // appears in the document.
            Assert.Contains("<b>PUT</b> /api/viajes/cargaitems", page);
        }

        [Fact]
        public async Task HelpIndex_LinksEachApi()
        {
            var page = await (await Get("Help")).Content.ReadAsStringAsync();

            Assert.Contains("<a href=\"/Help/Api/GET-api-login-loguser_usr_contrasena\">GET api/login/loguser", page);
        }

        [Fact]
        public async Task HelpApi_ShowsParametersAndSamples_AndAnswers404ForAnUnknownId()
        {
            var page = await (await Get("Help/Api/GET-api-login-loguser_usr_contrasena")).Content.ReadAsStringAsync();
            // Both parameters are reported as coming from the URI, matching the query parameters
            // in the Swagger document.
            Assert.Contains("<td>usr</td><td>URI</td>", page);
            Assert.Contains("<td>contrasena</td><td>URI</td>", page);
            Assert.Contains("application/bson", page);
            Assert.Contains("Binary JSON content.", page);

            Assert.Equal(HttpStatusCode.NotFound, (await Get("Help/Api/none")).StatusCode);
        }
    }
}
