/*
 * Holds Cajas and Bolsas counts plus their cargadas and entregadas variants, all shorts, along
 * with a nested Pedidos.
 */
namespace webbox_api.Models
{
    public class Viajesd
    {


        public int Nroviaje { get; set; }

        public int Pedido { get; set; }

        /// <summary>
        /// Null unless a caller sets it; nothing here keeps it in step with the int Pedido.
        /// </summary>
        public Pedidos Pedidos { get; set; }


        public short Cajas { get; set; }

        public short Bolsas { get; set; }

        public short Cajascargadas { get; set; }

        public short Bolsascargadas { get; set; }

        public short Cajasentregadas { get; set; }

        public short Bolsasentregadas { get; set; }

        public int Referencia { get; set; }

        public int Traspasochofer { get; set; }
    }
}
