/*
 * Shared helpers for the integration tests: one HttpClient aimed at the running program, and
 * Dapper queries on its MySQL database. Test parallelization is turned off for the assembly,
 * because the test classes read and change rows in that one database.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Dapper;
using MySql.Data.MySqlClient;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace webbox_api.Tests
{
    /// <summary>
    /// Calls the started program on 127.0.0.1:8080 and reads its database, seeded once per run.
    /// </summary>
    public static class Api
    {
        // The database that src/Web.config points the program at.
        private const string ConnectionString = "server=127.0.0.1;port=3306;database=webbox;user id=webbox;password=webbox;SslMode=Required";

        private static readonly HttpClient Client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/") };

        /// <summary>
        /// This runs once, before the first use of any member; if the seed fails, the type
        /// initializer throws and every later call fails too.
        /// </summary>
        static Api()
        {
            using var conn = new MySqlConnection(ConnectionString);
            conn.Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.sql")));
        }

        public static Task<HttpResponseMessage> Get(string path) => Client.GetAsync(path);

        /// <summary>
        /// A request without a body still gets an empty content, so it is sent with Content-Length
        /// 0.
        /// </summary>
        public static Task<HttpResponseMessage> Send(HttpMethod method, string path, object body = null) =>
            Client.SendAsync(new HttpRequestMessage(method, path) { Content = body == null ? new StringContent("") : JsonContent.Create(body) });

        /// <summary>
        /// The status is asserted before parsing, so a wrong status fails the test on the status
        /// and not on the JSON; the default is 200.
        /// </summary>
        public static async Task<JsonNode> Json(HttpResponseMessage response, HttpStatusCode status = HttpStatusCode.OK)
        {
            Assert.Equal(status, response.StatusCode);
            return JsonNode.Parse(await response.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// QuerySingleOrDefault gives default(T) when no row matches and throws when several do.
        /// For example, Db&lt;DateTime&gt; on a missing row gives DateTime.MinValue, which fails
        /// the comparison with DateTime.Today.
        /// </summary>
        public static T Db<T>(string sql, object param = null)
        {
            using var conn = new MySqlConnection(ConnectionString);
            return conn.QuerySingleOrDefault<T>(sql, param);
        }
    }
}
