/*
 * Carries a photo's raw bytes alongside an int Pedidosregistro and a Recibidopor string.
 */
namespace webbox_api.Models
{
    public class Fotosdespacho
    {
        public byte[] Foto { get; set; }
        public int Pedidosregistro { get; set; }
        public string Recibidopor { get; set; }
    }
}
