// Stand-in for the framework's delivery-note preparation model (Dalrazo.Rf.PreparacionAlbaran): a
// prepared order line, a delivery note and a note of an order.
using System;
using System.Linq;
using Dalrazo.Datos.Entidades;

namespace Dalrazo.Rf.PreparacionAlbaran
{
    /// <summary>
    /// An order line being prepared; its prepared quantities are the sums over its details.
    /// </summary>
    public class LineaPedido : ILineaPedido
    {
        public LineaPedido(int p_numero, Articulo p_articulo, string p_descripcion, Cantidad p_cantidad, Cantidad? p_cantidad2, Almacen p_almacen, DetalleUbicaciones p_detalles)
        {
            this.Numero = p_numero;
            this.Articulo = p_articulo;
            this.Descripcion = p_descripcion;
            this.CantidadPendiente = p_cantidad;
            this.CantidadPendiente2 = p_cantidad2;
            this.Almacen = p_almacen;
            this.DetalleUbicaciones = p_detalles;
        }

        public int Numero { get; private set; }
        public Articulo Articulo { get; private set; }
        public string Descripcion { get; private set; }
        public Almacen Almacen { get; private set; }
        public Cantidad CantidadPendiente { get; private set; }
        public Cantidad? CantidadPendiente2 { get; private set; }
        public DetalleUbicaciones DetalleUbicaciones { get; set; }

        public Cantidad CantidadPreparada
        {
            get { return this.DetalleUbicaciones.Sum(p_detalle => p_detalle.CantidadPreparada); }
        }

        /// <summary>
        /// Null when no detail has a second-unit quantity.
        /// </summary>
        public Cantidad? CantidadPreparada2
        {
            get
            {
                var v_cantidades = this.DetalleUbicaciones.Where(p_detalle => p_detalle.CantidadPreparada2.HasValue).ToArray();
                return v_cantidades.Length == 0 ? (Cantidad?)null : v_cantidades.Sum(p_detalle => p_detalle.CantidadPreparada2.Value);
            }
        }
    }

    public class Albaran
    {
        public Albaran(string p_ggalbtip_cod, int p_n_albaran)
        {
            this.Tipo = p_ggalbtip_cod;
            this.Numero = p_n_albaran;
        }

        public string Tipo { get; private set; }
        public int Numero { get; private set; }
    }

    /// <summary>
    /// A delivery note of an order, offered to be continued.
    /// </summary>
    public class AlbaranPed : Albaran
    {
        public AlbaranPed(string p_ggalbtip_cod, int p_n_albaran, string p_estado, DateTime p_f_albaran)
            : base(p_ggalbtip_cod, p_n_albaran)
        {
            this.Estado = p_estado;
            this.F_albaran = p_f_albaran;
        }

        public string Estado { get; private set; }
        public DateTime F_albaran { get; private set; }

        public override string ToString()
        {
            return string.Format("{0}/{1} {2:dd/MM/yyyy} {3}", this.Tipo, this.Numero, this.F_albaran, this.Estado);
        }
    }

    public static class UtilidadesPedido
    {
        /// <summary>
        /// An order can be delivered once something of it is prepared.
        /// </summary>
        public static bool PuedeEntregarse(IPedido p_pedido)
        {
            return p_pedido != null && p_pedido.Lineas.Any(p_linea => p_linea.CantidadPreparada != 0);
        }
    }
}
