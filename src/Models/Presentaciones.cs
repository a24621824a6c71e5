/*
 * Four-field record with short codes; Pedidosd nests one instance.
 */
namespace webbox_api.Models
{
    public class Presentaciones
    {
        public short Codigo { get; set; }
        public string Nombre { get; set; }
        public short Codigopre { get; set; }
        public short Webbox { get; set; }
    }
}
