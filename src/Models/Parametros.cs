/*
 * Data class with no behaviour. Puerto and Compraminima are nullable, so null stays distinct from
 * zero.
 */
namespace webbox_api.Models
{
    public class Parametros
    {
        /// <summary>
        /// A double rather than a decimal, so any arithmetic done with it uses binary floating
        /// point.
        /// </summary>
        public double Iva {  get; set; }
        public int Tramo1 { get; set; }
        public int Tramo2 { get; set; }
        public int Topedescuento { get; set; }
        public int Valort1 { get; set; }
        public int Valort2 { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string Smtp { get; set; }
        /// <summary>
        /// Nullable int: null means no value, which differs from 0. Usuarios.Puerto is uint?, so
        /// copying between them needs a cast.
        /// </summary>
        public int? Puerto{ get; set; }
        public string Emailrespuesta { get; set; }
        public int? Compraminima { get; set; }
        public string TituloNotificacion { get; set; }
        public string ColorNotificacion { get; set; }
        public int Diasmorosos1 { get; set; }
        public int Diasmorosos2 { get; set; }
        public int Diasmorosos3 { get; set; }
        public string BandaInfo { get; set; }
        /// <summary>
        /// Also a double, unlike the int Tramo and Valort values above.
        /// </summary>
        public double Pesotope { get; set; }


    }
}
