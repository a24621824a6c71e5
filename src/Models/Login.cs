/*
 * Data holder with no logic. Rut is unsigned while Vendedor and Chofer are signed ints, and
 * HoraInicio is text rather than a TimeSpan.
 */
namespace webbox_api.Models
{
    public class Login
    {
        public uint Rut { get; set; }
        public int IdSesion { get; set; }
        public int Vendedor { get; set; }
        public int UsuariosReferencia { get; set; }
        public string Dv { get; set; }
        public string Nombre { get; set; }
        public string HoraInicio { get; set; }
        public int Chofer { get; set; }
    }
}
