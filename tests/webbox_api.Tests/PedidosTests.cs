/*
 * Exercises the order endpoints: each test calls the API and then reads the affected rows directly
 * with Db. Each test works on its own seeded order numbers (100 through 250), so a check does not
 * depend on another test's changes to the same row.
 */
using System.Net;
using Xunit;
using static webbox_api.Tests.Api;

namespace webbox_api.Tests
{
    public class PedidosTests
    {
        [Fact]
        public async Task ItemsPedido_InsertsTheItem()
        {
            // Json is used here only to assert the 200 status; the answer body is ignored.
            await Json(await Send(HttpMethod.Post, "api/pedidos/itemspedido", new { Codigo = "X9", Tipoitem = "caja", Pedidosregistro = 250 }));

            // When no row matches, Db<string> gives null, so the assertion fails.
            Assert.Equal("caja", Db<string>("SELECT tipoitem FROM itemsid WHERE codigo = 'X9' AND pedidosregistro = 250"));
        }

        [Fact]
        public async Task PedidoEntregado_MarksTheTripRowsOfTheOrder()
        {
            // The PUT body carries the order number and the delivery note; the query then expects
            // the trip rows of order 230 marked as delivered today, with a time and that note.
            await Json(await Send(HttpMethod.Put, "api/pedidos/pedidoentregado", new { Registro = 230, Obsdespacho = "En conserjeria" }));

            Assert.Equal(DateTime.Today, Db<DateTime>("SELECT fechaentrega FROM viajesd WHERE pedido = 230 AND entrega = 1 AND horaentrega IS NOT NULL AND obsdespacho = 'En conserjeria'"));
        }

        [Fact]
        public async Task FotosDespacho_StoresThePhotoUnchanged()
        {
            // The bytes include 0 and 255. System.Text.Json sends a byte[] as base64, so the check
            // shows that the bytes survive encoding, decoding and storage.
            var foto = new byte[] { 0, 1, 2, 255, 137, 80 };
            await Json(await Send(HttpMethod.Post, "api/pedidos/fotosdespacho", new { Foto = foto, Pedidosregistro = 240, Recibidopor = "Marta" }));

            // Assert.Equal compares the two arrays element by element.
            Assert.Equal(foto, Db<byte[]>("SELECT fotos FROM fotosdespacho WHERE pedidosregistro = 240 AND recibidopor = 'Marta'"));
        }

        [Fact]
        public async Task CuentaComanda_SetsTheCount()
        {
            // A GET with query values changes the count, and the answer is the updated order.
            var pedido = await Json(await Get("api/pedidos/cuentacomanda?registro=120&cantcomanda=3"));

            Assert.Equal(3, (int)pedido["Cantcomanda"]);
            Assert.Equal(3, Db<int>("SELECT cantcomanda FROM pedidos WHERE registro = 120"));
        }

        [Fact]
        public async Task Parametros_ReturnsTheSettingsRow()
        {
            var parametros = await Json(await Get("api/pedidos/parametros"));

            Assert.Equal("Despacho gratis", (string)parametros["BandaInfo"]);
            // The rate is compared as an exact double, so the stored value must be exactly 0.19.
            Assert.Equal(0.19, (double)parametros["Iva"]);
            Assert.Equal(1000, (int)parametros["Tramo1"]);
            Assert.Equal(587, (int)parametros["Puerto"]);
            Assert.Equal("caja@tienda.cl", (string)parametros["Email"]);
        }

        [Fact]
        public async Task SesionEmpaque_StartsEndsAndDeletesASession()
        {
            // Steps run in order on one row: status=0 starts a packing session (id 0, no time),
            // status=1 ends it with tiempoempaque 00:10, and status=2 deletes it. The code
            // returned by the first call links all three steps.
            var started = await Json(await Get("api/pedidos/sesionempaque?idoperario=5&idpedido=100&status=0&idsesionoperario=8&idsesionempaque=0&tiempoempaque="));
            int id = (int)started["CodigoSesionEmpaque"];
            Assert.False(string.IsNullOrEmpty((string)started["FechaInicio"]));
            Assert.False(string.IsNullOrEmpty((string)started["HoraInicio"]));
            Assert.Equal(DateTime.Today, Db<DateTime>("SELECT fechainicio FROM sesionempaque WHERE codigo = @id AND operariocodigo = 5 AND pedidocodigo = 100 AND sesionescodigo = 8 AND horainicio IS NOT NULL", new { id }));

            await Json(await Get($"api/pedidos/sesionempaque?idoperario=5&idpedido=100&status=1&idsesionoperario=8&idsesionempaque={id}&tiempoempaque=00:10"));
            Assert.Equal(DateTime.Today, Db<DateTime>("SELECT fechatermino FROM sesionempaque WHERE codigo = @id AND horatermino IS NOT NULL AND tiempoempaque = '00:10'", new { id }));

            await Json(await Get($"api/pedidos/sesionempaque?idoperario=5&idpedido=100&status=2&idsesionoperario=8&idsesionempaque={id}&tiempoempaque="));
            // After status=2 no row with that code is left, so COUNT(*) is 0.
            Assert.Equal(0, Db<int>("SELECT COUNT(*) FROM sesionempaque WHERE codigo = @id", new { id }));
        }

        [Fact]
        public async Task UpdtPedido_UpdatesTheOperatorsOrderOnly()
        {
            var values = new { Cajas = 3, Bolsas = 2, Pesototal = 4.5, Total = 15000, Estado = 2, Pesototalneto = 4.1, Pedidopausa = 1 };
            // The same values are sent for two orders under operator 1. Both calls return 200, but
            // only order 110 is changed; order 102 keeps estado 0, as the last assertion shows.
            await Json(await Send(HttpMethod.Put, "api/pedidos/updtpedido?registro=110&idoperario=1", values));
            await Json(await Send(HttpMethod.Put, "api/pedidos/updtpedido?registro=102&idoperario=1", values));

            // One row must match every sent value at once, including the decimals 4.5 and 4.1.
            Assert.Equal(1, Db<int>("SELECT COUNT(*) FROM pedidos WHERE registro = 110 AND cajas = 3 AND bolsas = 2 AND pesototal = 4.5 AND total = 15000 AND estado = 2 AND pesototalneto = 4.1 AND pedidopausa = 1"));
            Assert.Equal(0, Db<int>("SELECT estado FROM pedidos WHERE registro = 102"));
        }

        [Fact]
        public async Task UpdtDetalle_UpdatesTheLine()
        {
            var values = new { Descuento1 = 5.0, Cantidadreal = 1.2, Cabeza = 1, Esquelon = 0, Anulado = 0, Obs = "sin piel", Tara = 0.1, Autorizapeso = true };
            var answer = await Json(await Send(HttpMethod.Put, "api/pedidos/updtdetalle?registro=130&codigo=10", values));

            // The answer is a bare JSON string, and the cast of the node to string reads it as
            // "OK".
            Assert.Equal("OK", (string)answer);
            // Autorizapeso, sent as true, is stored as 1.
            Assert.Equal(1, Db<int>("SELECT COUNT(*) FROM pedidosd WHERE registro = 130 AND codigo = 10 AND descuento1 = 5 AND cantidadreal = 1.2 AND cabeza = 1 AND obs = 'sin piel' AND tara = 0.1 AND autorizapeso = 1"));
        }

        [Fact]
        public async Task Detalle_FillsEachLineFromItsJoins()
        {
            // The lines are sorted by Codigo so that lineas[0] and lineas[1] are stable whatever
            // order the server uses.
            var lineas = (await Json(await Get("api/pedidos/detalle?registro=100"))).AsArray().OrderBy(l => (int)l["Codigo"]).ToList();

            Assert.Equal(2, lineas.Count);
            Assert.Equal("Salmon entero", (string)lineas[0]["Detalle"]);
            Assert.Equal("Salmon", (string)lineas[0]["Productos"]["Nombre"]);
            Assert.Equal("Entero", (string)lineas[0]["Presentaciones"]["Nombre"]);
            Assert.Equal(0.9, (double)lineas[0]["PresentacionesHasProductos"]["Rendimiento"]);
            Assert.Equal("Merluza", (string)lineas[1]["Productos"]["Nombre"]);
            Assert.Equal("Filete", (string)lineas[1]["Presentaciones"]["Nombre"]);
            // This line has no matching PresentacionesHasProductos row, and the JsonNode indexer
            // gives null whether the property is missing or holds null.
            Assert.Null(lineas[1]["PresentacionesHasProductos"]);
        }

        [Fact]
        public async Task Pendientes_ListsTheOperatorsOpenOrdersNewestFirst()
        {
            var pedidos = (await Json(await Get("api/pedidos/pendientes?idoperario=1&empaqrestaurant=0"))).AsArray();

            // The newest order comes first: 101 before 100. The seller and customer names and the
            // customer reference are read from the nested objects the server fills from its joins.
            Assert.Equal(new[] { 101, 100 }, pedidos.Select(p => (int)p["Registro"]));
            Assert.Equal(new[] { "Vito", "Vera" }, pedidos.Select(p => (string)p["Vendedores"]["Nombre"]));
            Assert.Equal(new[] { "Dario", "Carla" }, pedidos.Select(p => (string)p["Clientes"]["Nombre"]));
            Assert.Equal(new[] { 42, 41 }, pedidos.Select(p => (int)p["Clientes"]["Referencia"]));
        }
    }
}
