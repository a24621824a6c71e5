/*
 * Exercises the login endpoints against seeded rows: the operator list, the credential check with
 * a right and a wrong password, and a session opened and then closed.
 */
using System.Net;
using Xunit;
using static webbox_api.Tests.Api;

namespace webbox_api.Tests
{
    public class LoginTests
    {
        [Fact]
        public async Task ListaOperarios_ReturnsEveryOperator()
        {
            var operarios = (await Json(await Get("api/login/listaoperarios"))).AsArray();

            // The strings are sorted so that the test does not depend on row order; "1 Ana" sorts
            // before "2 Beto".
            Assert.Equal(new[] { "1 Ana", "2 Beto" }, operarios.Select(o => o["Codigo"] + " " + o["Nombre"]).OrderBy(s => s));
        }

        [Fact]
        public async Task LogUser_ReturnsTheUser_AndRefusesAWrongPassword()
        {
            var user = await Json(await Get("api/login/loguser?usr=u1&contrasena=pw"));
            Assert.Equal(12345678, (int)user["Rut"]);
            Assert.Equal("K", (string)user["Dv"]);
            Assert.Equal("Uno", (string)user["Nombre"]);
            Assert.Equal(3, (int)user["Vendedor"]);
            Assert.Equal(7, (int)user["UsuariosReferencia"]);
            Assert.Equal(9, (int)user["Chofer"]);

            // A wrong password gives 400, and the error body's Message begins with "ERROR: ".
            var refused = await Json(await Get("api/login/loguser?usr=u1&contrasena=wrong"), HttpStatusCode.BadRequest);
            Assert.StartsWith("ERROR: ", (string)refused["Message"]);
        }

        [Fact]
        public async Task LogSesion_OpensASession_ThenClosesIt()
        {
            // idsesion=0 opens a new session; the IdSesion in the answer is the code of the new
            // row, and the second call uses it to close that session.
            var opened = await Json(await Get("api/login/logsesion?idoperario=6&idsesion=0"));
            int id = (int)opened["IdSesion"];
            Assert.False(string.IsNullOrEmpty((string)opened["HoraInicio"]));
            // This compares with the test machine's DateTime.Today, so it needs the test and the
            // server to be on the same date.
            Assert.Equal(DateTime.Today, Db<DateTime>("SELECT fechainicio FROM sesiones WHERE codigo = @id AND operariocodigo = 6", new { id }));

            var closed = await Json(await Get($"api/login/logsesion?idoperario=6&idsesion={id}"));
            Assert.Equal(id, (int)closed["IdSesion"]);
            // A nonzero idsesion closes that session, which fills both its end date and its end
            // time.
            Assert.Equal(DateTime.Today, Db<DateTime>("SELECT fechatermino FROM sesiones WHERE codigo = @id AND horatermino IS NOT NULL", new { id }));
        }
    }
}
