/*
 * Serves the api/pedidos endpoints that record order items, dispatch photos and deliveries, update
 * order headers and lines, track packing sessions, and list order details and pending orders in
 * MySQL through Dapper. Each controller instance builds one connection from Clase_Conexion, and
 * every action on that instance uses it; Dapper opens and closes it around each call when it is
 * closed. Every action binds values through DynamicParameters, runs its SQL and turns any
 * exception into a message string: the first five actions return it with Ok, the rest with
 * BadRequest.
 */
using Dapper;
using MySql.Data.MySqlClient;
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using webbox_api.Models;

namespace webbox_api.Controllers
{
    [RoutePrefix("api/pedidos")]
    public class PedidosController : ApiController
    {
        /// <summary>
        /// Created in the constructor and not opened there; each Dapper call below runs on this one
        /// connection.
        /// </summary>
        private readonly MySqlConnection _conn;
        private Conexion.Clase_Conexion conexion = new Conexion.Clase_Conexion();

        public PedidosController()
        {
            // Must precede the next line: conexion.con stays null until conectar fills it.
            conexion.conectar();
            _conn = new MySqlConnection(conexion.con);
        }

        /* POST: api/pedidos/itemspedido */

        [Route("itemspedido")]
        [HttpPost]
        public async Task<IHttpActionResult> PostItemsPedidos([FromBody] Itemsid itemsid)
        {
            try
            {
                // Inserts one itemsid row linking an item type and code to an order's registro.
                string query = "INSERT INTO itemsid SET pedidosregistro =@registro, tipoitem =@tipoitem, codigo =@codigo ";

                var obj = new DynamicParameters();
                obj.Add("@registro", itemsid.Pedidosregistro);
                obj.Add("@tipoitem", itemsid.Tipoitem);
                obj.Add("@codigo", itemsid.Codigo);

                await _conn.ExecuteAsync(query, obj);

                // The body is a fixed marker with Pedidosregistro 1, not data from the inserted
                // row.
                return Ok(new Itemsid { Pedidosregistro = 1 });
            }
            catch (Exception err)
            {
                return Ok("Error: " + err.Message);
            }
        }

        /* PUT: api/pedidos/pedidoentregado */

        [Route("pedidoentregado")]
        [HttpPut]
        public async Task<IHttpActionResult> PostPedidoEntregado([FromBody] Pedidos pedidos)
        {
            try
            {
                // Two clock readings: day in 24-hour date-and-time form, later reduced to a date,
                // and time as a 24-hour "HH:mm" string, e.g. "14:05".
                var day = DateTime.Now.ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture);
                var time = DateTime.Now.ToString("HH:mm", CultureInfo.InvariantCulture);

                // Flags every viajesd row for this pedido as delivered, with the dispatch note
                // from the body.
                string query = "UPDATE viajesd SET entrega=1, fechaentrega =@fechaentr, horaentrega =@horaentr, obsdespacho =@obs WHERE pedido =@registro";

                var obj = new DynamicParameters();
                obj.Add("@registro", pedidos.Registro);
                // Parsing the formatted text back and taking Date stores the delivery date with a
                // midnight time part.
                obj.Add("@fechaentr", DateTime.ParseExact(day, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture).Date);
                obj.Add("@horaentr", time);
                obj.Add("@obs", pedidos.Obsdespacho);

                await _conn.ExecuteAsync(query, obj);

                return Ok(new Pedidos { Registro = 1 });
            }
            catch (Exception err)
            {
                return Ok("Error: " + err.Message);
            }
        }


        /* POST: api/pedidos/fotosdespacho */

        [Route("fotosdespacho")]
        [HttpPost]
        public async Task<IHttpActionResult> PostFotosDespacho([FromBody] Fotosdespacho fd)
        {
            try
            {
                // Stores the photo value from the body as given, together with who received the
                // order.
                string query = "INSERT INTO fotosdespacho SET pedidosregistro =@registro, fotos =@fotoarch, recibidopor =@recibidopor ";

                var obj = new DynamicParameters();
                obj.Add("@registro", fd.Pedidosregistro);
                obj.Add("@fotoarch", fd.Foto);
                obj.Add("@recibidopor", fd.Recibidopor);

                await _conn.ExecuteAsync(query, obj);

                // Replies with a Pedidos marker of Registro 1, as the delivery endpoint does.
                return Ok(new Pedidos { Registro = 1 });
            }
            catch (Exception err)
            {
                return Ok("Error: " + err.Message);
            }
        }


        /* GET: api/pedidos/cuentacomanda?registro=1&cantcomanda=1 */

        [Route("cuentacomanda")]
        [HttpGet]
        public async Task<IHttpActionResult> UpdateCuentaComanda(int registro, short cantcomanda)
        {
            try
            {
                // Sets the comanda count for the order with this registro.
                string query =  "UPDATE pedidos SET cantcomanda =@cantcomanda WHERE registro =@registro";

                var obj = new DynamicParameters();
                obj.Add("@registro", registro);
                obj.Add("@cantcomanda", cantcomanda);

                await _conn.ExecuteAsync(query, obj);

                // Echoes the requested count back in a Pedidos object.
                return Ok(new Pedidos { Cantcomanda = cantcomanda});
            }
            catch (Exception err)
            {
                return Ok("Error: " + err.Message);
            }
        }

        /* GET: api/pedidos/parametros */

        [Route("parametros")]
        [HttpGet]
        public async Task<IHttpActionResult> GetBandaInfo()
        {
            try
            {
                string query = "SELECT * FROM parametros";

                // QuerySingleOrDefault yields null when parametros is empty, so Ok receives null;
                // more than one row throws and comes back as the error string.
                var banda = await _conn.QuerySingleOrDefaultAsync<Parametros>(query);

                return Ok(banda);
            }
            catch (Exception err)
            {
                return Ok("Error: " + err.Message);
            }
        }

        /* GET: api/pedidos/sesionempaque?idoperario=1&idpedido=1&status=1&idsesionoperario=1&idsesionempaque=1&tiempoempaque=00:10 */

        [Route("sesionempaque")]
        [HttpGet]
        public async Task<IHttpActionResult> GetSesionEmpaque(int idoperario, int idpedido, int status, int idsesionoperario, int idsesionempaque, string tiempoempaque)
        {
            try
            {
                // date is 24-hour text used for the stored date and time; time is 12-hour text,
                // e.g. 14:05 becomes "02:05 PM", used only in the reply.
                var date = DateTime.Now.ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture);
                var time = DateTime.Now.ToString("hh:mm tt", CultureInfo.InvariantCulture);

                // status 0 opens a session, 1 closes one, and any other value deletes one.
                if (status == 0)
                {
                    string query =  "INSERT INTO sesionempaque SET operariocodigo =@idoperario, pedidocodigo =@idpedido, fechainicio =@fechainicio, ";
                            query += " horainicio =@horainicio, sesionescodigo =@idsesion";

                    var obj = new DynamicParameters();
                    obj.Add("@idoperario", idoperario);
                    obj.Add("@idpedido", idpedido);
                    obj.Add("@fechainicio", DateTime.ParseExact(date, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture).Date);
                    // The format has no seconds, so at 14:05:37 the stored start time is 14:05:00.
                    obj.Add("@horainicio", DateTime.ParseExact(date, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture).TimeOfDay);
                    // sesionescodigo takes the operator session id; idsesionempaque and
                    // tiempoempaque are not used in this branch.
                    obj.Add("@idsesion", idsesionoperario);

                    await _conn.ExecuteAsync(query, obj);

                    // Reads the highest codigo for this operator, taken as the session just
                    // inserted; with no row the int default 0 is returned.
                    string sesionempaque = "SELECT codigo FROM sesionempaque WHERE operariocodigo =@ureferencia ORDER BY codigo DESC LIMIT 1";
                    var objcodigo = new DynamicParameters();
                    objcodigo.Add("@ureferencia", idoperario);
                    var codigosesionempaque = await _conn.QuerySingleOrDefaultAsync<int>(sesionempaque, objcodigo);

                    // FechaInicio is the date in the current culture's short-date pattern;
                    // HoraInicio is the 12-hour time string.
                    return Ok(new Sesiones { CodigoSesionEmpaque = codigosesionempaque, FechaInicio = DateTime.ParseExact(date, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture).Date.ToString("d"), HoraInicio = time});
                }
                else if (status == 1)
                {
                    string query =  "UPDATE sesionempaque SET fechatermino =@fechatermino, horatermino =@horatermino, ";
                            // Both operator and session code must match; tiempoempaque is stored
                            // as the caller's text, e.g. "00:10".
                            query += "tiempoempaque =@tiempoempaque WHERE operariocodigo =@idoperario AND codigo =@idsesionempaque";

                    var obj = new DynamicParameters();
                    obj.Add("@idoperario", idoperario);
                    obj.Add("@idsesionempaque", idsesionempaque);
                    obj.Add("@fechatermino", DateTime.ParseExact(date, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture).Date);
                    obj.Add("@horatermino", DateTime.ParseExact(date, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture).TimeOfDay);
                    obj.Add("@tiempoempaque", tiempoempaque);

                    await _conn.ExecuteAsync(query, obj);

                    return Ok(new Sesiones { CodigoSesionEmpaque = idsesionempaque });
                }
                else
                {
                    // Deletes by session code alone; idoperario is not part of the condition.
                    string query =  "DELETE FROM sesionempaque WHERE codigo =@idsesionempaque";

                    var obj = new DynamicParameters();
                    obj.Add("@idsesionempaque", idsesionempaque);

                    await _conn.ExecuteAsync(query, obj);

                    return Ok(new Sesiones { CodigoSesionEmpaque = idsesionempaque });
                }
            }
            catch (Exception err)
            {
                // Unlike the actions above, failures here reply with BadRequest.
                return BadRequest("Error: " + err.Message);
            }
        }

        /* PUT: api/pedidos/updtpedido?registro=2001&idoperario=1 +pedido */

        [Route("updtpedido")]
        [HttpPut]
        public async Task<IHttpActionResult> PutPedido(int registro, int idoperario, [FromBody] Pedidos value)
        {
            // Captured before the update and returned as Fechaelab text in the dd/MM/yyyy HH:mm
            // form.
            var date = DateTime.Now.ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture);

            var obj = new DynamicParameters();
            obj.Add("@registro", registro);
            obj.Add("@idoperario", idoperario);
            obj.Add("@cajas", value.Cajas);
            obj.Add("@bolsas", value.Bolsas);
            obj.Add("@pesototal", value.Pesototal);
            obj.Add("@montototal", value.Total);
            obj.Add("@estado", value.Estado);
            obj.Add("@pesototalneto", value.Pesototalneto);
            obj.Add("@pedidopausa", value.Pedidopausa);

            string query =  "UPDATE pedidos SET cajas =@cajas, bolsas =@bolsas, pesototal =@pesototal, ";
                    query += "pedidopausa =@pedidopausa, pesototalneto =@pesototalneto, ";
                    // The update touches a row only when both registro and operario match;
                    // ExecuteAsync's affected-row count is ignored, so zero matched rows still get
                    // the success reply.
                    query += "total =@montototal, estado =@estado WHERE registro =@registro AND operario =@idoperario";
            try
            {
                await _conn.ExecuteAsync(query, obj); 

                return Ok(new Pedidos { Registro = 1, Fechaelab = date});
            }
            catch (Exception err)
            {
                return BadRequest("ERROR: " + err.Message);
            }
        }

        /* PUT: api/pedidos/updtdetalle?registro=2001&codigo=1 */

        [Route("updtdetalle")]
        [HttpPut]
        public async Task<IHttpActionResult> PutDetallePedido(int registro,int codigo,[FromBody] Pedidosd value)
        {
            var obj = new DynamicParameters();
            // Each body property maps to its column: Descuento1 to descuento1, Anulado to anulado,
            // Autorizapeso to autorizapeso, Obs to obs.
            obj.Add("@descuento", value.Descuento1); 
            obj.Add("@cantidadreal", value.Cantidadreal);
            obj.Add("@cabeza", value.Cabeza);
            obj.Add("@esquelon", value.Esquelon);
            obj.Add("@anular", value.Anulado);
            obj.Add("@observacion", value.Obs);
            obj.Add("@tara", value.Tara);
            obj.Add("@registro", registro);
            obj.Add("@codigo", codigo);
            obj.Add("@autorizap", value.Autorizapeso);

            string query =  "UPDATE pedidosd SET descuento1 =@descuento, cantidadreal =@cantidadreal, obs =@observacion, ";
                    query += "tara =@tara, autorizapeso =@autorizap, ";
                    // Rows are matched on order registro and item codigo together.
                    query += "cabeza =@cabeza, esquelon =@esquelon, anulado =@anular WHERE registro =@registro AND codigo =@codigo";
            try
            {
                await _conn.ExecuteAsync(query, obj);
      
                // Success replies with the plain text "OK" rather than an object.
                return Ok("OK");
            }
            catch (Exception err)
            {
                return BadRequest("ERROR: " + err.Message);
            }
        }


        /* GET: api/pedidos/detalle?registro=2000 */

        [Route("detalle")]
        [HttpGet]
        public async Task<IHttpActionResult> GetDetallePedido(int registro)
        {
            // The select list order pd, pr, prod, prs must match the generic order Pedidosd,
            // Presentaciones, Productos, PresentacionesHasProductos, since Dapper cuts each row
            // into objects in that sequence at the splitOn columns.
            string query = "SELECT pd.*, pr.*, prod.*, prs.* FROM pedidosd pd ";
                    query += "LEFT JOIN presentaciones pr ON pd.presentacioncodigo = pr.codigo ";
                    // prs matches on both product code and presentation code, picking the row for
                    // this product in this presentation.
                    query += "LEFT JOIN presentacioneshasproductos prs ON pd.codigo = prs.productoscodigo AND prs.presentacionescodigo = pd.presentacioncodigo ";
                    query += "LEFT JOIN productos prod on pd.codigo = prod.codigo ";
                    query += "WHERE registro =@registro";

            var obj = new DynamicParameters();
            obj.Add("@registro", registro);

            try
            {
                var result = await _conn.QueryAsync<Pedidosd, Presentaciones, Productos, PresentacionesHasProductos, Pedidosd>(
                query, (pedidosd, presentaciones, productos, preshasprod) =>
                {
                    // Each result row becomes one Pedidosd carrying its joined presentation,
                    // product and product-presentation objects.
                    pedidosd.Presentaciones = presentaciones;
                    pedidosd.Productos = productos;
                    pedidosd.PresentacionesHasProductos = preshasprod;   

                    return pedidosd;
                }, obj, splitOn: "codigo, presentacionescodigo");

                return Ok(result.ToList());
            }
            catch (Exception err)
            {
                return BadRequest("ERROR: " + err.Message);
            }
        }

        /* GET: api/pedidos/pendientes?idoperario=1&empaqrestaurant=1 */

        [Route("pendientes")]
        [HttpGet]
        public async Task<IHttpActionResult> GetPedidosPendientes(int idoperario, int empaqrestaurant)
        {
            var obj = new DynamicParameters();
            obj.Add("@idoperario", idoperario);
            obj.Add("@empqrest", empaqrestaurant);

            // Pending means estado 0 and ok 1, restricted to this operator and packing-restaurant
            // flag, newest registro first.
            string query = "SELECT p.*, vend.*, cl.* FROM pedidos p ";
                    query += "LEFT JOIN vendedores vend ON p.vendedor = vend.referencia ";
                    // Clients join on telefono, so a phone shared by several clients repeats the
                    // order once per client.
                    query += "LEFT JOIN clientes cl ON p.telefono = cl.telefono ";
                    query += "WHERE estado = 0 AND ok = 1 AND empaqrestaurant =@empqrest  ";
                    query += "AND operario =@idoperario ORDER BY registro DESC";
            try
            {
                var result = await _conn.QueryAsync<Pedidos, Vendedores, Clientes, Pedidos>(
                query, (pedidos, vendedores, clientes) =>
                {
                    // splitOn names referencia and telefono, the join-key columns where the
                    // Vendedores and Clientes parts begin.
                    pedidos.Vendedores = vendedores;
                    pedidos.Clientes = clientes;

                    return pedidos;
                }, obj, splitOn: "referencia, telefono");

                return Ok(result.ToList());
            }
            catch(Exception err)
            {
                return BadRequest("ERROR: " + err.Message);
            }
        }


    }
}
