/*
 * Plain data class with no behaviour, one public auto-property per value. The numeric types set
 * the ranges, and they differ from the same-named fields in other models, so copying values
 * between them may need casts.
 */
namespace webbox_api.Models
{
    public class Clientes
    {
        public string Telefono { get; set; }
        public string Nombre { get; set; }
        public string Direccion { get; set; }
        public string Ciudad { get; set; }
        public string Comuna { get; set; }
        public string Condominio { get; set; }
        public string Email { get; set; }
        public string Nombrecontacto { get; set; }
        /// <summary>
        /// A byte holds only 0 to 255, while Pedidos.Vendedor is a short. For example, 300 fits
        /// there but not here.
        /// </summary>
        public byte Vendedor { get; set; }
        public string Obs { get; set; }
        /// <summary>
        /// Unsigned here, but Pedidos.Rut and Pedidosd.Rut are signed int, so values above
        /// int.MaxValue do not fit there.
        /// </summary>
        public uint Rut { get; set; }
        public string Dv { get; set; }
        public string Giro { get; set; }
        public string Categoria { get; set; }
        public string Bloqueado { get; set; }
        public string Usuariocall { get; set; }
        /// <summary>
        /// Non-nullable, like Fechacall2: when unset it reads as DateTime.MinValue rather than
        /// null.
        /// </summary>
        public System.DateTime Fechacall { get; set; }
        public System.DateTime Fechacall2 { get; set; }
        public string Anotacionescall { get; set; }
        public short Lista { get; set; }
        public uint Referencia { get; set; }
        public short Nuevo { get; set; }
    }
}
