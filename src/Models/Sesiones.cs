/*
 * Data class whose dates and times are mostly strings. Only FechaTermino is a DateTime, and it
 * reads as DateTime.MinValue when unset.
 */
using System;
namespace webbox_api.Models
{
    public class Sesiones
    {
        public int Codigo { get; set; }

        /// <summary>
        /// A uint here, while Login.UsuariosReferencia is an int.
        /// </summary>
        public uint UsuariosReferencia { get; set; }

        public int CodigoSesionEmpaque { get; set; }

        public string FechaInicio { get; set; }


        public string HoraInicio { get; set; }


        public DateTime FechaTermino { get; set; }

        public string HoraTermino { get; set; }

        public string TiempoEmpaque { get; set; }

    }
}
