/*
 * Data class with no logic. It holds identity fields, a run of ushort values, ten Bodega strings
 * numbered 01 to 10, and mail settings. Nothing here reads, combines or validates them, so any
 * meaning given to the ushort values comes from the code that uses the class.
 */
namespace webbox_api.Models
{
    public class Usuarios
    {
        public string Codigo { get; set; }
        public string Nombre { get; set; }
        /// <summary>
        /// Clave and Password are plain strings with no transformation applied in this class.
        /// </summary>
        public string Clave { get; set; }
        public uint Rut { get; set; }
        public string Dv { get; set; }
        public ushort Opciones { get; set; }
        public ushort Tipo { get; set; }
        public ushort Editarcatalogo { get; set; }
        public ushort Editarcontratos { get; set; }
        public ushort Editarproveedores { get; set; }
        public ushort Colocarsolicitudes { get; set; }
        public ushort Visarsolicitudes { get; set; }
        public ushort Aprobarsolicitudes { get; set; }
        public ushort Tramitarsolicitudes { get; set; }
        public ushort Colocarpedidos { get; set; }
        public ushort Registrardespachos { get; set; }
        public ushort Registrarajustes { get; set; }
        public ushort Cambioprecionotavta { get; set; }
        public ushort Sucursal { get; set; }
        /// <summary>
        /// Bodega01 to Bodega05 and Bodega06 to Bodega10 are separate properties split by
        /// Referencia, Seccion and Nseccion, so code handling all ten must name each one.
        /// </summary>
        public string Bodega01 { get; set; }
        public string Bodega02 { get; set; }
        public string Bodega03 { get; set; }
        public string Bodega04 { get; set; }
        public string Bodega05 { get; set;}
        /// <summary>
        /// A ushort, while Login.UsuariosReferencia is an int and Sesiones.UsuariosReferencia is a
        /// uint, so copying between them may need casts.
        /// </summary>
        public ushort Referencia { get; set; }
        public int Seccion { get; set; }
        public string Nseccion { get; set; }
        public string Bodega06 { get; set; }
        public string Bodega07 { get; set; }
        public string Bodega08 { get; set; }
        public string Bodega09 { get; set; }
        public string Bodega10 { get; set; }
        /// <summary>
        /// A short, matching Pedidos.Vendedor but wider than the byte in Clientes.
        /// </summary>
        public short Vendedor { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string Smtp { get; set; }
        /// <summary>
        /// A uint? here but int? in Parametros.Puerto, so copying between them needs a cast and a
        /// null check.
        /// </summary>
        public uint? Puerto { get; set; }
        public int Chofer { get; set; }
    }

}
