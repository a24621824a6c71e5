/*
 * Data class; Comision1 to Comision4 and Margenexigido are decimals, so arithmetic on them stays
 * in base ten, unlike the double amounts in Pedidos.
 */
namespace webbox_api.Models
{
    public class Vendedores
    {

        public ushort Referencia { get; set; }
        public string Nombre { get; set; }
        public decimal Comision1 { get; set; }
        public decimal Comision2 { get; set; }
        public decimal Comision3 { get; set; }
        public decimal Comision4 { get; set; }
        public uint Rut { get; set; }
        public string Dv { get; set; }
        public uint Rutboleta { get; set; }
        public string Dvboleta { get; set; }
        public byte Local { get; set; }
        public uint Meta { get; set; }
        public bool Callcenter { get; set; }
        public string Email { get; set; }
        public string Caja { get; set; }
        /// <summary>
        /// An sbyte, range -128 to 127, and the only signed byte in these models.
        /// </summary>
        public sbyte Canal { get; set; }
        public decimal Margenexigido { get; set; }
    }
}
