// Stand-in for the framework's location/lot dialog (Dalrazo.Rf.PreparacionAlbaran): the stock details of
// an order line in a grid, where the prepared quantity of each is typed.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dalrazo.Datos;
using Dalrazo.Datos.Entidades;
using Dalrazo.Rf.Componentes;
using Dalrazo.Windows.Forms;

namespace Dalrazo.Rf.PreparacionAlbaran
{
    /// <summary>
    /// The quantity typed for the chosen row is stored on its detail once ValidarCantidadPreparada
    /// accepts it (Enter, or Aceptar before closing); the caller keeps the details on OK.
    /// </summary>
    public class FormularioDetalleUbicaciones : Form
    {
        private DetalleUbicaciones detalles;
        private Cantidad cantidadPendiente;
        private string unidad;
        private Tabla tablaDetalles;
        private TextBox textoCantidad;
        private Label etiquetaArticulo;

        public FormularioDetalleUbicaciones()
        {
            this.etiquetaArticulo = new Label { Name = "etiquetaArticulo", Dock = DockStyle.Top, Height = 32, AutoEllipsis = true };
            this.tablaDetalles = FormularioPreparacionAlbaran.CrearTabla("tablaDetalles", "Ubic.", "Lote", "Stock", "Prep.", "St. 2", "Pr. 2");
            this.tablaDetalles.CurrentCellChanged += (s, e) => this.MostrarCantidad();
            this.textoCantidad = new TextBox { Name = "textoCantidad", TextAlign = HorizontalAlignment.Right };
            this.textoCantidad.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    e.SuppressKeyPress = true;
                    this.AplicarCantidad();
                }
            };
            Button v_botonCancelar = FormularioPreparacionAlbaran.CrearBoton("botonCancelar", "Cancelar", () => { });
            v_botonCancelar.DialogResult = DialogResult.Cancel;
            this.CancelButton = v_botonCancelar;
            FlowLayoutPanel v_botones = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            v_botones.Controls.Add(v_botonCancelar);
            v_botones.Controls.Add(FormularioPreparacionAlbaran.CrearBoton("botonAceptar", "Aceptar", () => { if (this.AplicarCantidad()) this.DialogResult = DialogResult.OK; }));
            TableLayoutPanel v_cantidad = FormularioPreparacionAlbaran.CrearFila(new Label { Text = "Cantidad:", AutoSize = true, Anchor = AnchorStyles.Left }, this.textoCantidad);
            v_cantidad.Dock = DockStyle.Bottom;
            this.Controls.AddRange(new Control[] { this.tablaDetalles, v_cantidad, v_botones, this.etiquetaArticulo });
            this.ClientSize = new Size(240, 320);
        }

        public FormularioDetalleUbicaciones(IConector p_conector, Image p_icono, DetalleUbicaciones p_detalles, Articulo p_articulo, Cantidad p_cantidadPendiente, Cantidad? p_cantidadPendiente2, Ubicacion p_ubicacion, Lote p_lote, bool p_mostrarSegundaUnidad)
            : this(p_conector, p_icono, p_detalles, p_articulo, p_cantidadPendiente, p_cantidadPendiente2, p_ubicacion, p_lote, p_mostrarSegundaUnidad, null)
        {
        }

        public FormularioDetalleUbicaciones(IConector p_conector, Image p_icono, DetalleUbicaciones p_detalles, Articulo p_articulo, Cantidad p_cantidadPendiente, Cantidad? p_cantidadPendiente2, Ubicacion p_ubicacion, Lote p_lote, bool p_mostrarSegundaUnidad, IdentificadorAplicacion[] p_identificadores)
            : this()
        {
            this.detalles = p_detalles;
            this.cantidadPendiente = p_cantidadPendiente;
            this.unidad = p_articulo.PrimeraUnidad;
            this.etiquetaArticulo.Text = string.Format("{0} {1}\nPendiente: {2} {3}", p_articulo.Codigo, p_articulo.Descripcion, p_cantidadPendiente, this.unidad)
                + (p_mostrarSegundaUnidad ? string.Format(" ({0} {1})", p_cantidadPendiente2, p_articulo.SegundaUnidad) : "");
            this.tablaDetalles.Columns[4].Visible = this.tablaDetalles.Columns[5].Visible = p_mostrarSegundaUnidad;
            foreach (IDetalleUbicacion v_detalle in p_detalles)
                this.AnadirFila(v_detalle);
        }

        protected virtual IDetalleUbicacion CrearDetalleUbicaciones(Ubicacion p_ubicacion, Lote p_lote)
        {
            return null;
        }

        protected virtual bool ValidarCantidadPreparada(Cantidad p_cantidadPreparada, Cantidad p_cantidadDisponible, string p_unidad, out string p_mensaje)
        {
            p_mensaje = null;
            return true;
        }

        /// <summary>
        /// Whether the quantity box of a row with nothing prepared starts at the line's pending quantity.
        /// </summary>
        protected virtual bool CantidadPreparadaPorDefecto()
        {
            return true;
        }

        /// <summary>
        /// Chooses the row of that location and lot (null matches any), made by CrearDetalleUbicaciones
        /// when there is none, and sets its prepared quantity when one is given; false when there is no
        /// such row.
        /// </summary>
        protected bool EstablecerUbicacionLote(Ubicacion p_ubicacion, Lote p_lote, Cantidad? p_cantidad)
        {
            DataGridViewRow v_fila = this.tablaDetalles.Rows.Cast<DataGridViewRow>().FirstOrDefault(p_fila =>
                (p_ubicacion == null || ((IDetalleUbicacion)p_fila.Tag).Ubicacion.Codigo == p_ubicacion.Codigo)
                && (p_lote == null || ((IDetalleUbicacion)p_fila.Tag).Lote.Codigo == p_lote.Codigo));
            if (v_fila == null)
            {
                IDetalleUbicacion v_detalle = this.CrearDetalleUbicaciones(p_ubicacion, p_lote);
                if (v_detalle == null)
                    return false;
                this.detalles.Add(v_detalle);
                v_fila = this.AnadirFila(v_detalle);
            }
            if (p_cantidad.HasValue)
            {
                ((IDetalleUbicacion)v_fila.Tag).CantidadPreparada = p_cantidad.Value;
                this.MostrarFila(v_fila);
            }
            this.tablaDetalles.CurrentCell = v_fila.Cells[0];
            this.MostrarCantidad();
            return true;
        }

        protected void NavegarACantidadPreparada()
        {
            this.ActiveControl = this.textoCantidad;
            this.textoCantidad.SelectAll();
        }

        private DataGridViewRow AnadirFila(IDetalleUbicacion p_detalle)
        {
            DataGridViewRow v_fila = this.tablaDetalles.Rows[this.tablaDetalles.Rows.Add()];
            v_fila.Tag = p_detalle;
            this.MostrarFila(v_fila);
            return v_fila;
        }

        private void MostrarFila(DataGridViewRow p_fila)
        {
            IDetalleUbicacion v_detalle = (IDetalleUbicacion)p_fila.Tag;
            p_fila.SetValues(v_detalle.Ubicacion, v_detalle.Lote, v_detalle.Cantidad, v_detalle.CantidadPreparada, v_detalle.Cantidad2, v_detalle.CantidadPreparada2);
        }

        private void MostrarCantidad()
        {
            if (this.tablaDetalles.CurrentRow == null)
                return;
            Cantidad v_preparada = ((IDetalleUbicacion)this.tablaDetalles.CurrentRow.Tag).CantidadPreparada;
            this.textoCantidad.Text = (v_preparada == 0 && this.CantidadPreparadaPorDefecto() ? this.cantidadPendiente : v_preparada).ToString();
        }

        /// <summary>
        /// Stores the typed quantity on the chosen row; a refused one is reported and the row keeps its
        /// value.
        /// </summary>
        private bool AplicarCantidad()
        {
            decimal v_cantidad;
            string v_mensaje;
            if (this.tablaDetalles.CurrentRow == null || !decimal.TryParse(this.textoCantidad.Text, out v_cantidad))
                return true;
            IDetalleUbicacion v_detalle = (IDetalleUbicacion)this.tablaDetalles.CurrentRow.Tag;
            if (v_cantidad == v_detalle.CantidadPreparada)
                return true;
            if (!this.ValidarCantidadPreparada(v_cantidad, v_detalle.Cantidad, this.unidad, out v_mensaje))
            {
                CuadroMensaje.Abrir(this, v_mensaje);
                this.MostrarCantidad();
                return false;
            }
            v_detalle.CantidadPreparada = v_cantidad;
            this.MostrarFila(this.tablaDetalles.CurrentRow);
            return true;
        }
    }
}
