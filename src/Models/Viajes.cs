/*
 * Data class whose Viajesd list holds its detail rows, each also carrying its own Nroviaje. Start
 * and end are split into string dates and nullable TimeSpan times.
 */
using System;
using System.Collections.Generic;

namespace webbox_api.Models
{
    public class Viajes
    {
        public string Fecha { get; set; }
        public string Patente { get; set; }
        public string Chofer { get; set; }
        public int Nroviaje { get; set; }

        /// <summary>
        /// Null on a new instance, so it must be created before rows are added.
        /// </summary>
        public List<Viajesd> Viajesd { get; set; }

        public short Estado { get; set; }

        public string Fechainicio { get; set; }

        public TimeSpan? Horainicio { get; set; }
    
        public string Fechafin { get; set; }

        public TimeSpan? Horafin { get; set; }

        public int Prioridad { get; set; }
    }
}
