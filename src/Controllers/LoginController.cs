/*
 * Serves the login endpoints under api/login: it lists operators, opens and closes operator
 * sessions in the sesiones table, and checks a user code and key against usuarios. Each controller
 * instance builds one MySqlConnection from Clase_Conexion, and every action runs its SQL through
 * Dapper on it. Each action catches its own failures and returns a 400 with the exception message.
 */
using System;
using System.Linq;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using MySql.Data.MySqlClient;
using webbox_api.Conexion;
using webbox_api.Models;
using Dapper;

namespace webbox_api.Controllers
{
    [RoutePrefix("api/login")]
    public class LoginController : ApiController
    {
        /// <summary>
        /// Left closed here; Dapper opens a closed connection for each call and closes it again
        /// afterwards.
        /// </summary>
        private readonly MySqlConnection _conn;
        Clase_Conexion conexion = new Clase_Conexion();

        public LoginController()
        {
            // conectar runs before con is read, because con is then passed to MySqlConnection as
            // its connection string.
            conexion.conectar();
            _conn = new MySqlConnection(conexion.con);
        }

        /// <summary>
        /// None of these actions has a verb attribute, so Web API's naming convention makes these
        /// Get-prefixed actions answer GET.
        /// </summary>
        [Route("listaoperarios")]
        public async Task<IHttpActionResult> GetOperariosList()
        {
            var sql = "SELECT * FROM operarios ";

            try
            {
                var rows = await _conn.QueryAsync<Operarios>(sql);
                return Ok(rows.ToList());
            }
            catch(Exception ex)
            {
                // On failure the message is written to wow_error.txt in the Upload folder,
                // replacing what the previous failure wrote, and then the 400 is returned.
                string path = HttpContext.Current.Server.MapPath("~/Upload/");
                string mensaje_error = ex.Message;
                File.WriteAllText(path + "wow_error.txt", ": " + mensaje_error);
                return BadRequest("ERROR: " + ex.Message);
            }
        }

        [Route("logsesion")]
        public async Task<IHttpActionResult> GetSesion(int idoperario, int idsesion)
        {
            // The time is formatted to the minute and parsed back below, which drops the seconds.
            // At 14:37:52 the stored date is that day at midnight and the end time is 14:37:00.
            var fecha = DateTime.Now.ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture);
            // This is returned to the client in 12-hour form, such as 02:37 PM. horainicio stores
            // the 24-hour 14:37 as text instead.
            string time = DateTime.Now.ToString("hh:mm tt", CultureInfo.InvariantCulture);
            var horainicio = DateTime.Now.ToString("HH:mm", CultureInfo.InvariantCulture);

            try
            {
                // An idsesion of 0 opens a new session for idoperario; any other value closes the
                // session with that codigo.
                if (idsesion == 0)
                {
                    var sql_insert = "INSERT INTO sesiones SET fechainicio =@finicio, horainicio =@hinicio, operariocodigo =@ureferencia";
                    var parametros = new DynamicParameters();
                    parametros.Add("@finicio", DateTime.ParseExact(fecha, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture).Date);
                    parametros.Add("@hinicio", horainicio);
                    parametros.Add("@ureferencia", idoperario);
                    await _conn.ExecuteAsync(sql_insert, parametros);

                    // The operator's session with the highest codigo is read back as the one just
                    // inserted. If no row is found, the int defaults to 0.
                    var sql_lastid = "SELECT codigo FROM sesiones WHERE operariocodigo =@ureferencia ORDER BY codigo DESC LIMIT 1";
                    var parametrosid = new DynamicParameters();
                    parametrosid.Add("@ureferencia", idoperario);

                    var idlogsesion = await _conn.QuerySingleOrDefaultAsync<int>(sql_lastid, parametrosid);

                    return Ok(new Login { IdSesion = idlogsesion, HoraInicio =time});
                }
                else
                {
                    var sql = "UPDATE sesiones SET fechatermino =@ftermino, horatermino =@htermino WHERE codigo =@idsesion";

                    var parametros = new DynamicParameters();
                    parametros.Add("@ftermino", DateTime.ParseExact(fecha, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture).Date);
                    parametros.Add("@htermino", DateTime.ParseExact(fecha, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture).TimeOfDay);
                    parametros.Add("@idsesion", idsesion);

                    await _conn.ExecuteAsync(sql, parametros);

                    // The number of rows updated is not read, so the response echoes the idsesion
                    // it was given.
                    return Ok(new Login { IdSesion = idsesion});
                }
            }
            catch (Exception ex)
            {
                return BadRequest("ERROR: " + ex.Message);
            }
            
        }

        [Route("loguser")]
        public async Task<IHttpActionResult> GetLogin(string usr, string contrasena)
        {
            var sql = "SELECT * FROM usuarios WHERE codigo =@user AND clave =@contrasena";

            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@user", usr);
            parameters.Add("@contrasena", contrasena);

            try
            {
                // QueryFirstAsync throws when no row matches both codigo and clave, so a failed
                // login reaches the catch and returns 400.
                var usuario = await _conn.QueryFirstAsync<Usuarios>(sql, parameters);

                return Ok(new Login
                {
                    Rut = usuario.Rut,
                    Dv = usuario.Dv,
                    Nombre = usuario.Nombre,
                    Vendedor = usuario.Vendedor,
                    UsuariosReferencia = usuario.Referencia,
                    Chofer = usuario.Chofer
                }); //RETORNA SI EL INICIO DE SESION FUE CORRECTO
            }
            catch (Exception ex)
            {
                return BadRequest("ERROR: " + ex.Message);
            }
        }
    }
}
