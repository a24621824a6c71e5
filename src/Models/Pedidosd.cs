/*
 * Data class for one Pedidosd line. It keeps numeric codes beside nested Productos, Presentaciones
 * and PresentacionesHasProductos objects, which start out null and are not populated here.
 */
using System;

namespace webbox_api.Models
{
    public class Pedidosd
    {
        /// <summary>
        /// A uint, while Pedidos.Registro is an int, so values above int.MaxValue fit only here.
        /// </summary>
        public uint Registro { get; set; }
        public int Numerodoc { get; set; }
        public int Tipodoc { get; set; }
        public DateTime Fecha { get; set; }
        public string Telefono { get; set; }
        public string Cliente { get; set; }
        public short Vendedor { get; set; }
        /// <summary>
        /// A uint, while Productos.Codigo is an int, so negative codes cannot be held here and
        /// values above int.MaxValue do not fit there.
        /// </summary>
        public uint Codigo { get; set; }

        public Productos Productos { get; set; }

        public string Detalle { get; set; }
        public double Cantidad { get; set; }
        public double Cantidadreal { get; set; }
        public string Unidad { get; set; }
        public int Precio { get; set; }
        public int Valor { get; set; }
        public uint Costo { get; set; }
        /// <summary>
        /// Presentacion and Presentacioncodigo are shorts, matching Presentaciones.Codigo but
        /// narrower than the int PresentacionesHasProductos.Presentacionescodigo.
        /// </summary>
        public short Presentacion { get; set; }
        public short Presentacioncodigo { get; set; }

        public Presentaciones Presentaciones { get; set; }

        public PresentacionesHasProductos PresentacionesHasProductos { get; set; }

        public short Esquelon { get; set; }
        public short Cabeza { get; set; }
        /// <summary>
        /// Nullable ulong: null means no value, which differs from 0.
        /// </summary>
        public ulong? CutId { get; set; }
        public short Ok { get; set; }
        public short Anulado { get; set; }
        public int Abastec { get; set; }
        public string Obs { get; set; }
        public int Ordenweb { get; set; }
        public string Token { get; set; }
        public int Referencia { get; set; }
        public double Descuento1 { get; set; }
        public short Bodega { get; set; }
        public int Comprobante { get; set; }
        public int Numeroitem { get; set; }
        public string Tipomov { get; set; }
        /// <summary>
        /// A signed int here, but Clientes.Rut and Login.Rut are uint.
        /// </summary>
        public int Rut { get; set; }
        public int Codigov { get; set; }
        public double Cantidadv { get; set; }
        public string Unidadv { get; set; }
        public int Preciov { get; set; }
        public double Saldou { get; set; }
        public double Saldov { get; set; }
        public double Valorv { get; set; }
        public double Entradas { get; set; }
        public double Salidas { get; set; }
        public int Nrodocref { get; set; }
        public double Tara { get; set; }
        public bool Autorizapeso { get; set; }
    }
}
