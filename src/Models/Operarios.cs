/*
 * A name and integer code pair, nested in Pedidos through its Operarios property.
 */
namespace webbox_api.Models
{
    public class Operarios
    {
        public string Nombre { get; set; }
        public int Codigo { get; set; }
    }
}
