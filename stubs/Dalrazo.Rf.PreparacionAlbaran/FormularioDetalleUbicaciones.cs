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
    /// The quantities typed for the chosen row (the second unit's when it is shown) are stored on its
    /// detail once ValidarCantidadPreparada accepts them (Enter, or Aceptar before closing); the
    /// caller keeps the details on OK.
    /// </summary>
    public class FormularioDetalleUbicaciones : Form
    {
        private DetalleUbicaciones detalles;
        private Cantidad cantidadPendiente;
        private string unidad, unidad2;
        private Tabla tablaDetalles;
        private TextBox textoCantidad, textoCantidad2;
        private TableLayoutPanel panelCantidad2;
        private Label etiquetaArticulo;
        /// <summary>
        /// The row a scan chose; the grid makes its first row current when it is shown.
        /// </summary>
        private DataGridViewRow filaElegida;

        public FormularioDetalleUbicaciones()
        {
            this.etiquetaArticulo = new Label { Name = "etiquetaArticulo", Dock = DockStyle.Top, Height = 32, AutoEllipsis = true };
            this.tablaDetalles = FormularioPreparacionAlbaran.CrearTabla("tablaDetalles", "Ubic.", "Lote", "Stock", "Prep.", "St. 2", "Pr. 2");
            this.tablaDetalles.CurrentCellChanged += (s, e) => this.MostrarCantidad();
            this.textoCantidad = new TextBox { Name = "textoCantidad", TextAlign = HorizontalAlignment.Right };
            this.textoCantidad2 = new TextBox { Name = "textoCantidad2", TextAlign = HorizontalAlignment.Right };
            KeyEventHandler v_enter = (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    e.SuppressKeyPress = true;
                    this.AplicarCantidad();
                }
            };
            this.textoCantidad.KeyDown += v_enter;
            this.textoCantidad2.KeyDown += v_enter;
            Button v_botonCancelar = FormularioPreparacionAlbaran.CrearBoton("botonCancelar", "Cancelar", () => { });
            v_botonCancelar.DialogResult = DialogResult.Cancel;
            this.CancelButton = v_botonCancelar;
            FlowLayoutPanel v_botones = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            v_botones.Controls.Add(v_botonCancelar);
            v_botones.Controls.Add(FormularioPreparacionAlbaran.CrearBoton("botonAceptar", "Aceptar", () => { if (this.AplicarCantidad()) this.DialogResult = DialogResult.OK; }));
            TableLayoutPanel v_cantidad = FormularioPreparacionAlbaran.CrearFila(new Label { Text = "Cantidad:", AutoSize = true, Anchor = AnchorStyles.Left }, this.textoCantidad);
            v_cantidad.Dock = DockStyle.Bottom;
            this.panelCantidad2 = FormularioPreparacionAlbaran.CrearFila(new Label { Text = "Cantidad 2:", AutoSize = true, Anchor = AnchorStyles.Left }, this.textoCantidad2);
            this.panelCantidad2.Dock = DockStyle.Bottom;
            this.Controls.AddRange(new Control[] { this.tablaDetalles, v_cantidad, this.panelCantidad2, v_botones, this.etiquetaArticulo });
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
            this.unidad2 = p_mostrarSegundaUnidad ? p_articulo.SegundaUnidad : null;
            this.panelCantidad2.Visible = p_mostrarSegundaUnidad;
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
            this.filaElegida = v_fila;
            this.tablaDetalles.CurrentCell = v_fila.Cells[0];
            this.MostrarCantidad();
            if (p_cantidad.HasValue)
            {
                // A scanned quantity is checked as a typed one; a refused one is reported and the row
                // keeps its value.
                this.textoCantidad.Text = ((decimal)p_cantidad.Value).ToString();
                this.AplicarCantidad();
            }
            return true;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (this.filaElegida != null)
            {
                this.tablaDetalles.CurrentCell = this.filaElegida.Cells[0];
                this.MostrarCantidad();
            }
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
            IDetalleUbicacion v_detalle = (IDetalleUbicacion)this.tablaDetalles.CurrentRow.Tag;
            Cantidad v_preparada = v_detalle.CantidadPreparada;
            this.textoCantidad.Text = (v_preparada == 0 && this.CantidadPreparadaPorDefecto() ? this.cantidadPendiente : v_preparada).ToString();
            this.textoCantidad2.Text = v_detalle.CantidadPreparada2.ToString();
        }

        /// <summary>
        /// Stores the typed quantities on the chosen row (an empty second one clears it); a refused one
        /// is reported and the row keeps its values.
        /// </summary>
        private bool AplicarCantidad()
        {
            decimal v_cantidad, v_valor2;
            string v_mensaje = null;
            if (this.tablaDetalles.CurrentRow == null || !decimal.TryParse(this.textoCantidad.Text, out v_cantidad))
                return true;
            IDetalleUbicacion v_detalle = (IDetalleUbicacion)this.tablaDetalles.CurrentRow.Tag;
            Cantidad? v_cantidad2 = v_detalle.CantidadPreparada2;
            if (this.unidad2 != null)
                v_cantidad2 = decimal.TryParse(this.textoCantidad2.Text, out v_valor2) ? v_valor2 : (Cantidad?)null;
            if (v_cantidad != v_detalle.CantidadPreparada && !this.ValidarCantidadPreparada(v_cantidad, v_detalle.Cantidad, this.unidad, out v_mensaje)
                || v_cantidad2.HasValue && v_detalle.Cantidad2.HasValue && (decimal?)v_cantidad2 != v_detalle.CantidadPreparada2
                    && !this.ValidarCantidadPreparada(v_cantidad2.Value, v_detalle.Cantidad2.Value, this.unidad2, out v_mensaje))
            {
                CuadroMensaje.Abrir(this, v_mensaje);
                this.MostrarCantidad();
                return false;
            }
            v_detalle.CantidadPreparada = v_cantidad;
            v_detalle.CantidadPreparada2 = v_cantidad2;
            this.MostrarFila(this.tablaDetalles.CurrentRow);
            return true;
        }
    }
}
