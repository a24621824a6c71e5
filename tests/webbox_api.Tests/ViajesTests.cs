/*
 * Exercises the trip endpoints: the state changes of one trip, the nested trip, order and item
 * lists, and the checks that a trip is loaded.
 */
using System.Net;
using Xunit;
using static webbox_api.Tests.Api;

namespace webbox_api.Tests
{
    public class ViajesTests
    {
        [Fact]
        public async Task EstadoViaje_StartsThenEndsTheTrip()
        {
            // These PUTs carry only query values; Send gives them an empty body.
            await Json(await Send(HttpMethod.Put, "api/viajes/estadoviaje?numviaje=302&estado=2&rutchofer=78"));
            Assert.Equal(2, Db<int>("SELECT estado FROM viajes WHERE nroviaje = 302"));

            // A state of 70000 is refused with 400 and a Message that begins with "Error: ".
            var fuera = await Json(await Send(HttpMethod.Put, "api/viajes/estadoviaje?numviaje=302&estado=70000&rutchofer=78"), HttpStatusCode.BadRequest);
            Assert.StartsWith("Error: ", (string)fuera["Message"]);

            await Json(await Send(HttpMethod.Put, "api/viajes/estadoviaje?numviaje=302&estado=5&rutchofer=78"));
            // State 5 records the start date and time and leaves the end date empty.
            Assert.Equal(DateTime.Today, Db<DateTime>("SELECT fechainicio FROM viajes WHERE nroviaje = 302 AND estado = 5 AND horainicio IS NOT NULL AND fechafin IS NULL"));

            await Json(await Send(HttpMethod.Put, "api/viajes/estadoviaje?numviaje=302&estado=9&rutchofer=78"));
            // State 9 records the end date and time and sets prioridad to 0.
            Assert.Equal(DateTime.Today, Db<DateTime>("SELECT fechafin FROM viajes WHERE nroviaje = 302 AND estado = 9 AND horafin IS NOT NULL AND prioridad = 0"));
        }

        [Fact]
        public async Task PedidosViaje_NestsOrdersAndItems_AndAnswers400WithoutTrips()
        {
            var viajes = (await Json(await Get("api/viajes/pedidosviaje?rutchofer=77"))).AsArray();

            // Assert.Single returns the only element and fails if there are none or several.
            var viaje = Assert.Single(viajes);
            Assert.Equal(300, (int)viaje["Nroviaje"]);
            var filas = viaje["Viajesd"].AsArray();
            // The rows are not sorted here, so the test expects the server's order: 201 first,
            // then 200.
            Assert.Equal(new[] { 201, 200 }, filas.Select(d => (int)d["Pedidos"]["Registro"]));
            Assert.Equal(new[] { "Carla", "Dario" }, filas.Select(d => (string)d["Pedidos"]["Cliente"]));
            // Order 201 has no items, so Itemsids is null rather than an empty array.
            Assert.Null(filas[0]["Pedidos"]["Itemsids"]);
            // The item codes are sorted so that the check does not depend on the order of the
            // items.
            Assert.Equal(new[] { "I1", "I2" }, filas[1]["Pedidos"]["Itemsids"].AsArray().Select(i => (string)i["Codigo"]).Order());

            // A driver with no trips gets 400 with "LISTA VACIA", not an empty array.
            var vacia = await Json(await Get("api/viajes/pedidosviaje?rutchofer=1"), HttpStatusCode.BadRequest);
            Assert.Equal("LISTA VACIA", (string)vacia["Message"]);
        }

        [Fact]
        public async Task PedidosItems_ListsOnlyOrdersWithItems()
        {
            var viajes = (await Json(await Get("api/viajes/pedidositems?patente=AB1234"))).AsArray();

            // The nested Single calls require exactly one trip with exactly one row, because only
            // order 200 has items.
            var fila = Assert.Single(Assert.Single(viajes)["Viajesd"].AsArray());
            Assert.Equal(200, (int)fila["Pedidos"]["Registro"]);
            Assert.Equal(new[] { "I1", "I2" }, fila["Pedidos"]["Itemsids"].AsArray().Select(i => (string)i["Codigo"]).Order());
        }

        [Fact]
        public async Task PedidosCargados_AnswersOkOnlyWhenEveryOrderIsLoaded()
        {
            // Trip 305 has every order loaded, so it answers 200; trip 303 still has items to
            // check and gets 400.
            await Json(await Get("api/viajes/pedidoscargados?numviaje=305"));

            var faltan = await Json(await Get("api/viajes/pedidoscargados?numviaje=303"), HttpStatusCode.BadRequest);
            Assert.Equal("Error: Faltan items por verificar", (string)faltan["Message"]);
        }

        [Fact]
        public async Task CargaItems_MarksTheOrderLoaded_AndAnswers400ForAnUnknownOrder()
        {
            // Loading order 220 sets traspasochofer to 1 on its trip row; an unknown order such as
            // 999 gets 400.
            await Json(await Send(HttpMethod.Put, "api/viajes/cargaitems?numpedido=220"));
            Assert.Equal(1, Db<int>("SELECT traspasochofer FROM viajesd WHERE pedido = 220"));

            var noExiste = await Json(await Send(HttpMethod.Put, "api/viajes/cargaitems?numpedido=999"), HttpStatusCode.BadRequest);
            Assert.Equal("Error: Pedido no existe", (string)noExiste["Message"]);
        }
    }
}
