/*
 * Serves trip endpoints under api/viajes. They update a trip's estado, load a driver's or
 * vehicle's listed trips as a nested tree of details, orders and item lines, and track which
 * orders were handed to the driver. Only trips with prioridad 1 are listed, and setting estado 9
 * resets prioridad to 0, which removes the trip from those listings. UpdateCargaItem sets
 * traspasochofer on an order's detail rows, and PedidosCargados passes only when every detail row
 * of a trip has that flag. Every action uses the controller's one MySqlConnection through Dapper
 * and reports failures as a 400 with the exception message.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using System.Web.Http;
using MySql.Data.MySqlClient;
using webbox_api.Conexion;
using webbox_api.Models;
using Dapper;

namespace webbox_api.Controllers
{
    [RoutePrefix("api/viajes")]
    public class ViajesController : ApiController
    {
        private readonly MySqlConnection _conn;
        Clase_Conexion conexion = new Clase_Conexion();

        public ViajesController()
        {
            // conectar runs first because con is then used as the connection string.
            conexion.conectar();
            _conn = new MySqlConnection(conexion.con);
        }

        [Route("estadoviaje")]
        [HttpPut]
        public async Task<IHttpActionResult> UpdateEstadoViaje(int numviaje, int estado, int rutchofer)
        {
            try
            {
                DynamicParameters parameters = new DynamicParameters();
                
                // The time is rounded to the minute by formatting and parsing it back: 09:05:41
                // becomes a date at midnight plus a time of 09:05:00.
                var fechaactual = DateTime.Now.ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture);
                string sql_update = "UPDATE viajes SET estado =@estado";

                // With estado 5 the trip also gets start fields. The two start parameters below
                // are added for every estado, but the SQL names them only in this case.
                if (estado == 5)
                {
                    sql_update = sql_update + ", fechainicio =@fechainicio, horainicio =@horainicio";
                }

                parameters.Add("@fechainicio", DateTime.ParseExact(fechaactual, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture).Date);
                parameters.Add("@horainicio", DateTime.ParseExact(fechaactual, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture).TimeOfDay);

                // Estado 9 stamps the end date and time, and a separate statement run first sets
                // prioridad to 0. For estado 9 and numviaje 42 the main statement becomes UPDATE
                // viajes SET estado =@estado, fechafin =@fechafin, horafin =@horafin WHERE
                // nroviaje =@numviaje.
                if (estado == 9)
                {
                    sql_update = sql_update + ", fechafin =@fechafin, horafin =@horafin";

                    parameters.Add("@fechafin", DateTime.ParseExact(fechaactual, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture).Date);
                    parameters.Add("@horafin", DateTime.ParseExact(fechaactual, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture).TimeOfDay);

                    string sql_update_viaje = "UPDATE viajes SET prioridad =@prioridad WHERE nroviaje =@nroviaje";

                    var parametros_viaje = new
                    {
                        nroviaje = numviaje,
                        prioridad = 0
                    };

                    await _conn.ExecuteAsync(sql_update_viaje, parametros_viaje);
                }

                // The WHERE clause is appended last so that the optional SET parts stay before it.
                sql_update = sql_update + " WHERE nroviaje =@numviaje";
                parameters.Add("@estado", estado);
                parameters.Add("@numviaje", numviaje);

                await _conn.ExecuteAsync(sql_update, parameters);

                // Nroviaje 1 is a fixed success marker, not the number of the updated trip.
                return Ok(new Viajes { Nroviaje = 1 });
            }
            catch (Exception ex)
            {
                return BadRequest("Error: " + ex.Message);
            }
        }

        [Route("pedidosviaje")]
        [HttpGet]
        public async Task<IHttpActionResult> GetPedidosViaje(int rutchofer)
        {
            var parameters = new DynamicParameters();
            parameters.Add("@rutchofer", rutchofer);

            // Each row pairs a trip with one detail, its order and one item line, so trips and
            // orders repeat across rows. The LEFT JOINs keep trips that have no details.
            string sql = "SELECT v.*, d.*, p.*, i.* FROM viajes v ";
            sql = sql + "LEFT JOIN viajesd d ON v.nroviaje = d.nroviaje ";
            sql = sql + "LEFT JOIN pedidos p ON p.registro = d.pedido ";
            sql = sql + "LEFT JOIN itemsid i ON i.pedidosregistro = p.registro ";
            sql = sql + "WHERE v.rutchofer =@rutchofer AND v.prioridad =1 ORDER BY pedido DESC ";

            try
            {
                // These lookups live only for this request. They fold the repeated rows into one
                // object per trip number, per detail order number and per order registro.
                var lookupViajes = new Dictionary<int, Viajes>();
                var lookupViajesd = new Dictionary<int, Viajesd>();
                var lookupPedidos = new Dictionary<int, Pedidos>();

                // Dapper calls the lambda once per row, passing the four objects split out of that
                // row.
                IEnumerable<Viajes> consulta = await _conn.QueryAsync<Viajes, Viajesd, Pedidos, Itemsid, Viajes>(sql, (viajes, viajesd, pedidos, itemsid) =>
               {
                   // Trace for trip 7 with order 100 holding two items, which gives two rows. Row
                   // one creates the trip, its detail and the order with Itemsids [item1]. Row two
                   // finds all three in the lookups and only appends item2.
                   if (!lookupViajes.TryGetValue(viajes.Nroviaje, out var viaje))
                   {
                       viaje = viajes;
                       lookupViajes.Add(viaje.Nroviaje, viaje);
                   }

                   if (viajesd != null)
                   {
                       if (!lookupViajesd.TryGetValue(viajesd.Pedido, out var detalle))
                       {
                           detalle = viajesd;
                           if (viaje.Viajesd == null) viaje.Viajesd = new List<Viajesd>();
                           lookupViajesd.Add(detalle.Pedido, detalle);
                       }

                       // A detail is added to the trip only when its order is first seen, so
                       // further item rows for the same order do not duplicate the detail.
                       if (!lookupPedidos.TryGetValue(pedidos.Registro, out var pedido))
                       {
                           pedido = pedidos;

                           // The item list is created only when the order's first row carries an
                           // item; an order without items keeps Itemsids unset.
                           if(itemsid != null) pedido.Itemsids = new List<Itemsid>();

                           viaje.Viajesd.Add(viajesd);
                           lookupPedidos.Add(pedido.Registro, pedido);
                       }

                       if (itemsid != null) pedido.Itemsids.Add(itemsid);

                       detalle.Pedidos = pedido;
                   }

                   return viaje;
               }, parameters, splitOn: "nroviaje, registro, codigo");

                // Zero rows gives 400 LISTA VACIA. Otherwise the deduplicated trips are returned
                // instead of consulta, which holds one entry per row.
                if (consulta.ToList().Count == 0)
                {
                    return BadRequest("LISTA VACIA");
                }

                return Ok(lookupViajes.Values.ToList());
            }
            catch (Exception ex)
            {
                return BadRequest("ERROR: " + ex.Message);
            }
        }

        [Route("pedidositems")]
        [HttpGet]
        public async Task<IHttpActionResult> GetPedidosItems(string patente)
        {
            var parameters = new DynamicParameters();
            parameters.Add("@patente", patente);

            var lookupViajes = new Dictionary<int, Viajes>();
            var lookupViajesd = new Dictionary<int, Viajesd>();
            var lookupPedidos = new Dictionary<int, Pedidos>();

            string sql = "SELECT v.*, d.*, p.*, i.* FROM viajes v ";
            sql = sql + "LEFT JOIN viajesd d ON v.nroviaje = d.nroviaje ";
            sql = sql + "LEFT JOIN pedidos p ON p.registro = d.pedido ";
            sql = sql + "LEFT JOIN itemsid i ON i.pedidosregistro = p.registro ";
            sql = sql + "WHERE v.patente =@patente AND v.prioridad =1 ORDER BY pedido DESC ";

            try
            {
                IEnumerable<Viajes> consulta = await _conn.QueryAsync<Viajes, Viajesd, Pedidos, Itemsid, Viajes>(sql, (viajes, viajesd, pedidos, itemsid) =>
                {
                    if (!lookupViajes.TryGetValue(viajes.Nroviaje, out var viaje))
                    {
                        viaje = viajes;
                        lookupViajes.Add(viaje.Nroviaje, viaje);
                    }

                    // Unlike GetPedidosViaje, this skips rows without an item line. Orders that
                    // have no items are left out, but their trip is still listed.
                    if (itemsid != null && viajesd != null)
                    {
                        if (!lookupViajesd.TryGetValue(viajesd.Pedido, out var detalle))
                        {
                            detalle = viajesd;
                            if (viaje.Viajesd == null) viaje.Viajesd = new List<Viajesd>();
                            lookupViajesd.Add(detalle.Pedido, detalle);
                        }

                        if (!lookupPedidos.TryGetValue(pedidos.Registro, out var pedido))
                        {
                            pedido = pedidos;

                            if (itemsid != null) pedido.Itemsids = new List<Itemsid>();

                            viaje.Viajesd.Add(viajesd);
                            lookupPedidos.Add(pedido.Registro, pedido);
                        }

                        if (itemsid != null) pedido.Itemsids.Add(itemsid);
                        detalle.Pedidos = pedido;
                    }
                    return viaje;
                }, parameters, splitOn: "nroviaje, registro, codigo");

                if (consulta.ToList().Count == 0)
                {
                    return BadRequest("LISTA VACIA");
                }

                return Ok(lookupViajes.Values.ToList());
            }
            catch (Exception ex)
            {
                return BadRequest("ERROR: " + ex.Message);
            }
        }

        [Route("pedidoscargados")]
        [HttpGet]
        public async Task<IHttpActionResult> PedidosCargados(int numviaje)
        {
            try
            {
                DynamicParameters parameters = new DynamicParameters();
                parameters.Add("@numviaje", numviaje);

                string sql = "SELECT * FROM viajesd WHERE nroviaje =@numviaje ";

                var consulta = await _conn.QueryAsync<Viajesd>(sql, parameters);
                // Every detail row of the trip is counted, and the loop counts those with
                // traspasochofer equal to 1.
                var totalitems = consulta.Count();
                int totalitemscargados = 0;

                foreach (var item in consulta)
                {
                    if (item.Traspasochofer == 1)
                    {
                        totalitemscargados++;
                    }
                }

                // With 5 detail rows of which 4 are flagged, this returns 400. A trip with no
                // detail rows gives 0 against 0 and passes.
                if (totalitems != totalitemscargados)
                {
                    return BadRequest("Error: Faltan items por verificar");
                }

                // Nroviaje 1 is only a success marker.
                return Ok(new Viajesd { Nroviaje = 1 });
            }
            catch (Exception ex)
            {
                return BadRequest("Error: " + ex.Message);
            }
        }

        [Route("cargaitems")]
        [HttpPut]
        public async Task<IHttpActionResult> UpdateCargaItem(int numpedido)
        {
            try
            {
                DynamicParameters parameters = new DynamicParameters();
                parameters.Add("@numpedido", numpedido);

                // This flags every viajesd row for the order, in whichever trip it sits;
                // PedidosCargados counts these flags.
                string sql_update = "UPDATE viajesd SET traspasochofer =1 WHERE pedido =@numpedido";
                var filas_modificadas = await _conn.ExecuteAsync(sql_update, parameters);

                // If no row was updated, no detail row has that order number, and a 400 is
                // returned.
                if(filas_modificadas > 0)
                {
                    return Ok(new Viajesd { Nroviaje = 1 });
                }
                return BadRequest("Error: Pedido no existe");
            }
            catch (Exception ex)
            {
                return BadRequest("Error: " + ex.Message);
            }
        }
    }

}
