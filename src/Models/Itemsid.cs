/*
 * Three-field record; Pedidos.Itemsids holds a list of these for each Pedidos instance.
 */
namespace webbox_api.Models
{
    public class Itemsid
    {
        public string Codigo { get; set; }
        public string Tipoitem { get; set; }
        public int Pedidosregistro { get; set; }
    }
}
