/*
 * Data class for one Pedidos record that nests related objects next to scalar fields: a list of
 * Itemsid, plus single Clientes, Vendedores and Operarios instances beside Telefono, Vendedor and
 * Operario. It has no logic, so nothing here fills or cross-checks those references. On a new
 * instance Itemsids, Clientes, Vendedores and Operarios are all null until a caller assigns them.
 */
using System;
using System.Collections.Generic;

namespace webbox_api.Models
{
    public class Pedidos
    {

        public int Registro { get; set; }

        /// <summary>
        /// Has no initializer, so a caller must create the list before adding items, and readers
        /// should expect null.
        /// </summary>
        public List<Itemsid> Itemsids { get; set; }

        public int Comprobante { get; set; }
        public DateTime Fecha { get; set; }
        public string Telefono { get; set; }

        public Clientes Clientes { get; set; }

        public string Cliente { get; set; }
        public string Direccionenvio { get; set; }
        public string Comunaenvio { get; set; }
        public string Condominioenvio { get; set; }

        /// <summary>
        /// Short here, while Clientes.Vendedor is a byte and Vendedores.Referencia is a ushort.
        /// Converting between them can fail or wrap: 300 fits this short but not a byte.
        /// </summary>
        public short Vendedor { get; set; }

        public Vendedores Vendedores { get; set; }

        public DateTime Fechaentrega { get; set; }
        /// <summary>
        /// Nullable, unlike Fechaentrega, so a missing time is null while a missing date reads as
        /// DateTime.MinValue.
        /// </summary>
        public TimeSpan? Horaentrega { get; set; }
        public short Am { get; set; }
        public short Pm { get; set; }
        public short Entregaboleta { get; set; }
        public string Obs { get; set; }
        public string Obsdespacho { get; set; }
        public short Ok { get; set; }
        /// <summary>
        /// A ushort here, while Viajesd.Cajas is a short. For example, 40000 fits here but not
        /// there.
        /// </summary>
        public ushort Cajas { get; set; }
        public short Bolsas { get; set; }
        public double Pesototal { get; set; }
        public short Anulado { get; set; }
        public short Factura { get; set; }
        public double Afectoiva { get; set; }
        public double Subtotal { get; set; }
        public double Exento { get; set; }
        public double Iva { get; set; }
        /// <summary>
        /// An int while Afectoiva, Subtotal, Exento and Iva are doubles, so storing a computed
        /// total needs an explicit conversion that truncates or rounds.
        /// </summary>
        public int Total { get; set; }

        public short Operario { get; set; }

        public Operarios Operarios { get; set; }

        public short Estado { get; set; }
        public short Avancereales { get; set; }
        public int Facturado { get; set; }
        public short Tipodoc { get; set; }
        public long Numerodoc { get; set; }
        public bool Web { get; set; }
        public int Ordenweb { get; set; }
        public string Token { get; set; }
        public short Indpago { get; set; }
        public short Indwebpedido { get; set; }
        public DateTime Fechapago { get; set; }
        public DateTime Horapago { get; set; }
        public int Transferencia { get; set; }
        public int Efectivo { get; set; }
        public int Chequedia { get; set; }
        public int Chequefecha { get; set; }
        public int Tarjetacr { get; set; }
        public int Tarjetadb { get; set; }
        public int Cuentacte { get; set; }
        public int Vuelto { get; set; }
        public string Tipomov { get; set; }
        public int Rut { get; set; }
        public string Dv { get; set; }
        public short Bodega { get; set; }
        public int Ordendecompra { get; set; }
        public string Anotaciones { get; set; }
        public short Cantcomanda { get; set; }
        public int Pedidopausa { get; set; }
        public string Fechaelab { get; set; }
        public double Pesototalneto { get; set; }
    }
}
