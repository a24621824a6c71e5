/*
 * Data class with no logic. The optional values use nullable types, so a null Presentacion,
 * Iniciooferta, Venceoferta, Indcabezaesquelon or Ultmodificacion stays distinct from false, zero
 * or DateTime.MinValue. Prices and costs mix uint and double, so moving values between them needs
 * conversions.
 */
using System;

namespace webbox_api.Models
{
    public class Productos
    {
        public int Codigo { get; set; }
        public string Nombre { get; set; }
        public string Nombrecorto { get; set; }
        public string Unidad { get; set; }
        /// <summary>
        /// Pesogrs, Insumo, Precio and Costo are unsigned, so negatives cannot be held.
        /// Pedidosd.Precio is an int, so copying from here needs a cast.
        /// </summary>
        public uint Pesogrs { get; set; }
        public uint Insumo { get; set; }
        public string Ninsumo { get; set; }
        public uint Precio { get; set; }
        public uint Costo { get; set; }
        /// <summary>
        /// A three-state bool?, where null is neither true nor false.
        /// </summary>
        public bool? Presentacion { get; set; }
        public bool Oferta { get; set; }
        /// <summary>
        /// Preciooferta and Preciorestaurant are doubles while Precio is a uint, so comparing them
        /// converts Precio to double.
        /// </summary>
        public double Preciooferta { get; set; }
        public bool Is2x1 { get; set; }
        public double Preciorestaurant { get; set; }
        public string Observaciones { get; set; }
        public short Ordenamiento { get; set; }
        public uint SubOrder { get; set; }
        public DateTime? Iniciooferta { get; set; }
        public DateTime? Venceoferta { get; set; }
        public int Familia { get; set; }
        public string Nfamilia { get; set; }
        public short Agotado { get; set; }
        public short Indpagweb { get; set; }
        public short? Indcabezaesquelon { get; set; }
        public short Inddescripcion { get; set; }
        public string Titulodescripcion { get; set; }
        public string Descripcion { get; set; }
        public string Titulovideo { get; set; }
        public string Codigovideo1 { get; set; }
        public string Codigovideo2 { get; set; }
        public double Cantidaddesde { get; set; }
        public short Codigopre { get; set; }
        public short Lista { get; set; }
        public short Nuevooc { get; set; }
        /// <summary>
        /// Non-nullable, unlike Ultmodificacion, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public DateTime? Ultmodificacion { get; set; }
        public short Pack { get; set; }
    }


}
