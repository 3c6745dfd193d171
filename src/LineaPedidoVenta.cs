/*
 * Sales order line that adds the currently available quantity to the base LineaPedido data.
 * CantidadDisponible is always present. CantidadDisponible2 is nullable, matching the optional
 * second quantity passed to the base. All other arguments are handed to LineaPedido unchanged.
 */
using Dalrazo.Datos.Entidades;
using Dalrazo.Rf.PreparacionAlbaran;

namespace Dalrazo.Rf.Expedicion
{
    public class LineaPedidoVenta : LineaPedido
    {
        public Cantidad CantidadDisponible { get; private set; }

        public Cantidad? CantidadDisponible2 { get; private set; }

        public LineaPedidoVenta(int numero, Articulo articulo, string descripcion, Cantidad cantidad, Cantidad? cantidad2, Almacen almacen, DetalleUbicaciones detalles, Cantidad cantidadDisponible, Cantidad? cantidadDisponible2)
            : base(numero, articulo, descripcion, cantidad, cantidad2, almacen, detalles)
        {
            CantidadDisponible = cantidadDisponible;
            CantidadDisponible2 = cantidadDisponible2;
        }
    }
}
