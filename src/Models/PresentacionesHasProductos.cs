/*
 * Pairs two int codes with a double Rendimiento; Pedidosd nests one instance.
 */
namespace webbox_api.Models
{
    public class PresentacionesHasProductos
    {
        public int Presentacionescodigo { get; set; }
        public int Productoscodigo { get; set; }
        public double Rendimiento { get; set; }
    }

}
