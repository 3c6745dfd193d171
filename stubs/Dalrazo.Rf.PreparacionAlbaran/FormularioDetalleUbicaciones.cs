// Stand-in for the framework's location/lot dialog (Dalrazo.Rf.PreparacionAlbaran): the stock details of
// an order line in a grid, where the prepared quantity of each is typed.
using System;
using System.Drawing;
using System.Windows.Forms;
using Dalrazo.Datos;
using Dalrazo.Datos.Entidades;
using Dalrazo.Rf.Componentes;

namespace Dalrazo.Rf.PreparacionAlbaran
{
    public class FormularioDetalleUbicaciones : Form
    {
        public FormularioDetalleUbicaciones()
        {
        }

        public FormularioDetalleUbicaciones(IConector p_conector, Image p_icono, DetalleUbicaciones p_detalles, Articulo p_articulo, Cantidad p_cantidadPendiente, Cantidad? p_cantidadPendiente2, Ubicacion p_ubicacion, Lote p_lote, bool p_mostrarSegundaUnidad)
            : this(p_conector, p_icono, p_detalles, p_articulo, p_cantidadPendiente, p_cantidadPendiente2, p_ubicacion, p_lote, p_mostrarSegundaUnidad, null)
        {
        }

        public FormularioDetalleUbicaciones(IConector p_conector, Image p_icono, DetalleUbicaciones p_detalles, Articulo p_articulo, Cantidad p_cantidadPendiente, Cantidad? p_cantidadPendiente2, Ubicacion p_ubicacion, Lote p_lote, bool p_mostrarSegundaUnidad, IdentificadorAplicacion[] p_identificadores)
        {
            throw new NotImplementedException("issue 6");
        }

        protected virtual IDetalleUbicacion CrearDetalleUbicaciones(Ubicacion p_ubicacion, Lote p_lote) { throw new NotImplementedException("issue 6"); }
        protected virtual bool ValidarCantidadPreparada(Cantidad p_cantidadPreparada, Cantidad p_cantidadDisponible, string p_unidad, out string p_mensaje) { throw new NotImplementedException("issue 6"); }
        protected virtual bool CantidadPreparadaPorDefecto() { throw new NotImplementedException("issue 6"); }
        protected bool EstablecerUbicacionLote(Ubicacion p_ubicacion, Lote p_lote, Cantidad? p_cantidad) { throw new NotImplementedException("issue 6"); }
        protected void NavegarACantidadPreparada() { throw new NotImplementedException("issue 6"); }
    }
}
