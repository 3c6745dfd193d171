// Stand-in for the framework's delivery-note preparation screen (Dalrazo.Rf.PreparacionAlbaran): order
// entry, lines grid, line preparation and confirmation, with the hooks a module overrides.
using System;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Dalrazo.Datos;
using Dalrazo.Datos.Entidades;
using Dalrazo.Rf.Componentes;
using Dalrazo.Windows.Forms;

namespace Dalrazo.Rf.PreparacionAlbaran
{
    /// <summary>
    /// An order typed in panelPedido is loaded through the hooks; its lines are prepared by choosing
    /// one (PrepararLinea) or by reading a code into textoReferencia; Confirmar ends the order.
    /// </summary>
    public class FormularioPreparacionAlbaran : Form
    {
        /// <summary>
        /// Row 0 is left to the module (its date row); the order number is in row 1.
        /// </summary>
        protected TableLayoutPanel panelPedido;
        protected TextBox textoReferencia;
        protected Panel panel2;
        protected Panel panelCantidadPreparada;
        protected Marco marco1;

        private TextBox textoTipo, textoNumero, textoCantidad;
        private Label etiquetaAlbaran, etiquetaLinea;
        private Tabla tablaLineas;
        /// <summary>
        /// The line whose quantity panelCantidadPreparada asks for.
        /// </summary>
        private ILineaPedido lineaReferencia;

        public FormularioPreparacionAlbaran()
        {
            Button v_botonCargar = CrearBoton("botonCargar", "Cargar", this.CargarPedido),
                v_botonLeer = CrearBoton("botonLeer", "Leer", this.LeerReferencia),
                v_botonCantidad = CrearBoton("botonCantidad", "Aceptar", this.PrepararCantidad);
            this.textoTipo = new TextBox { Name = "textoTipo", CharacterCasing = CharacterCasing.Upper };
            this.textoNumero = new TextBox { Name = "textoNumero" };
            this.textoReferencia = new TextBox { Name = "textoReferencia" };
            this.textoCantidad = new TextBox { Name = "textoCantidad", TextAlign = HorizontalAlignment.Right };
            // Enter in a box presses the button beside it.
            void EnterPulsa(TextBox p_texto, Button p_boton) => p_texto.Enter += (s, e) => this.AcceptButton = p_boton;
            EnterPulsa(this.textoTipo, v_botonCargar);
            EnterPulsa(this.textoNumero, v_botonCargar);
            EnterPulsa(this.textoReferencia, v_botonLeer);
            EnterPulsa(this.textoCantidad, v_botonCantidad);
            this.etiquetaAlbaran = new Label { Name = "etiquetaAlbaran", AutoSize = true };
            this.etiquetaLinea = new Label { Name = "etiquetaLinea", Dock = DockStyle.Top, Height = 18, AutoEllipsis = true };

            this.panelPedido = new TableLayoutPanel { Name = "panelPedido", Dock = DockStyle.Top, AutoSize = true, ColumnCount = 1, RowCount = 3 };
            this.panelPedido.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            this.panelPedido.Controls.Add(CrearFila(new Label { Text = "Pedido:", AutoSize = true, Anchor = AnchorStyles.Left }, this.textoTipo, this.textoNumero, v_botonCargar), 0, 1);
            this.panelPedido.Controls.Add(this.etiquetaAlbaran, 0, 2);

            this.tablaLineas = CrearTabla("tablaLineas", "Artículo", "Descripción", "Pend.", "Prep.");
            this.tablaLineas.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) this.PrepararLineaActual(); };

            FlowLayoutPanel v_botones = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            v_botones.Controls.Add(CrearBoton("botonConfirmar", "Confirmar", () => { if (this.Confirmar()) this.Limpiar(); }));
            v_botones.Controls.Add(CrearBoton("botonPreparar", "Preparar", this.PrepararLineaActual));
            this.panel2 = new Panel { Name = "panel2", Dock = DockStyle.Bottom, Height = 62 };
            this.panel2.Controls.Add(CrearFila(new Label { Text = "Ref.:", AutoSize = true, Anchor = AnchorStyles.Left }, this.textoReferencia, v_botonLeer));
            this.panel2.Controls.Add(v_botones);

            this.panelCantidadPreparada = new Panel { Name = "panelCantidadPreparada", Dock = DockStyle.Bottom, Height = 48, Visible = false };
            this.panelCantidadPreparada.Controls.Add(CrearFila(new Label { Text = "Cantidad:", AutoSize = true, Anchor = AnchorStyles.Left }, this.textoCantidad, v_botonCantidad));
            this.panelCantidadPreparada.Controls.Add(this.etiquetaLinea);

            // Docking goes from the last added control to the first, so the grid takes what is left.
            this.marco1 = new Marco { Name = "marco1", Dock = DockStyle.Fill };
            this.marco1.Controls.AddRange(new Control[] { this.tablaLineas, this.panelCantidadPreparada, this.panel2, this.panelPedido });
            this.Controls.Add(this.marco1);
            this.ClientSize = new Size(240, 320);
        }

        public FormularioPreparacionAlbaran(string p_nombre, Image p_icono, IConector p_conector, IEmpresa p_empresa)
            : this()
        {
            this.Text = p_nombre;
            this.Icono = p_icono;
            this.Conector = p_conector;
            this.Empresa = p_empresa;
        }

        public IConector Conector { get; private set; }
        public IEmpresa Empresa { get; private set; }
        public IPedido Pedido { get; private set; }
        public Image Icono { get; private set; }
        public string Ggalbtip_cod { get; private set; }
        public int? N_albaran { get; private set; }

        #region Hooks

        protected virtual IPedido ObtenerPedido(string p_ggpedtip_cod, int p_n_pedido)
        {
            return null;
        }

        protected virtual void CambiarAlbaran(string p_ggalbtip_cod, int? p_n_albaran)
        {
            this.Ggalbtip_cod = p_ggalbtip_cod;
            this.N_albaran = p_n_albaran;
            this.etiquetaAlbaran.Text = p_n_albaran.HasValue ? string.Format("Albarán: {0}/{1}", p_ggalbtip_cod, p_n_albaran) : "Albarán: nuevo";
        }

        /// <summary>
        /// Shows the lines of the order just loaded (none after a confirmation).
        /// </summary>
        protected virtual void TrasCambiarPedido()
        {
            this.Refrescar();
        }

        /// <summary>
        /// Background of the line's row; a transparent or empty colour leaves the grid's own.
        /// </summary>
        protected virtual Color ObtenerColorLinea(ILineaPedido p_linea)
        {
            return Color.Empty;
        }

        protected virtual bool PrepararLinea(ILineaPedido p_linea)
        {
            return false;
        }

        protected virtual bool PrepararLinea(ILineaPedido p_linea, IdentificadorAplicacion[] p_identificadores)
        {
            return false;
        }

        protected virtual bool ValidarCantidadPreparada(Cantidad p_cantidadPreparada, Cantidad p_cantidadDisponible, string p_unidad, out string p_mensaje)
        {
            p_mensaje = null;
            return true;
        }

        /// <summary>
        /// A line prepared beyond its pending quantity may raise the order line to what was served plus
        /// what is prepared now.
        /// </summary>
        protected virtual bool TrasPrepararLinea(ILineaPedido p_linea, decimal p_cantidadPreparada)
        {
            if (p_cantidadPreparada > p_linea.CantidadPendiente
                && CuadroMensaje.Abrir(this, string.Format("Se han preparado {0} de {1} pendientes. ¿Desea aumentar la cantidad de la línea del pedido?", p_cantidadPreparada, p_linea.CantidadPendiente), BotonCuadroMensaje.YesNo) == DialogResult.Yes)
                this.Conector.Ejecutar(c => this.ModificarLinea(c, this.Empresa, this.Pedido, p_linea, this.ObtenerCantidadServida(c, this.Empresa, this.Pedido, p_linea) + p_cantidadPreparada));
            return true;
        }

        protected virtual bool Confirmar()
        {
            return false;
        }

        protected virtual AlbaranPed[] ObtenerAlbaranesPedido(IPedido p_pedido)
        {
            return new AlbaranPed[0];
        }

        protected virtual bool ValidarPedido(string p_ggpedtip_cod, int p_n_pedido, out string p_mensaje)
        {
            p_mensaje = null;
            return true;
        }

        protected virtual decimal ObtenerCantidadServida(IContexto p_contexto, IEmpresa p_empresa, IPedido p_pedido, ILineaPedido p_linea)
        {
            return 0;
        }

        protected virtual void ModificarLinea(IContexto p_contexto, IEmpresa p_empresa, IPedido p_pedido, ILineaPedido p_linea, decimal p_nuevaCantidad)
        {
        }

        protected virtual bool AntesCargarPedido(string p_ggpedtip_cod, int p_n_pedido)
        {
            return true;
        }

        #endregion

        #region Workflow

        private void CargarPedido()
        {
            int v_n_pedido;
            string v_ggpedtip_cod = this.textoTipo.Text.Trim(), v_mensaje;
            if (!int.TryParse(this.textoNumero.Text, out v_n_pedido))
                return;
            if (!this.ValidarPedido(v_ggpedtip_cod, v_n_pedido, out v_mensaje))
            {
                CuadroMensaje.Abrir(this, v_mensaje);
                return;
            }
            if (!this.AntesCargarPedido(v_ggpedtip_cod, v_n_pedido))
                return;
            IPedido v_pedido = this.ObtenerPedido(v_ggpedtip_cod, v_n_pedido);
            if (v_pedido == null)
            {
                CuadroMensaje.Abrir(this, string.Format("No se ha podido cargar el pedido {0}/{1}.", v_ggpedtip_cod, v_n_pedido));
                return;
            }
            this.Pedido = v_pedido;
            this.TrasCambiarPedido();

            // The order's open notes are offered first; the last button (or closing the box) starts a
            // new one.
            AlbaranPed[] v_albaranes = this.ObtenerAlbaranesPedido(v_pedido);
            AlbaranPed v_albaran = null;
            if (v_albaranes.Length > 0)
            {
                int v_boton = CuadroMensaje.Abrir(this, "El pedido tiene albaranes abiertos. ¿Desea continuar uno de ellos?", 1,
                    v_albaranes.Select(p_albaran => p_albaran.ToString()).Concat(new[] { "Nuevo" }).ToArray());
                if (v_boton >= 1 && v_boton <= v_albaranes.Length)
                    v_albaran = v_albaranes[v_boton - 1];
            }
            this.CambiarAlbaran(v_albaran == null ? null : v_albaran.Tipo, v_albaran == null ? (int?)null : v_albaran.Numero);
        }

        private void PrepararLineaActual()
        {
            if (this.tablaLineas.CurrentRow == null)
                return;
            this.PrepararLinea((ILineaPedido)this.tablaLineas.CurrentRow.Tag);
            this.Refrescar();
        }

        /// <summary>
        /// A GS1 code "(AI)value..." prepares the line of the article it carries (AI 240 or 01) with its
        /// identifiers; a plain article code asks for the quantity of its line.
        /// </summary>
        private void LeerReferencia()
        {
            string v_codigo = this.textoReferencia.Text.Trim();
            if (this.Pedido == null || v_codigo.Length == 0)
                return;
            if (v_codigo.StartsWith("("))
            {
                IdentificadorAplicacion[] v_identificadores = Regex.Matches(v_codigo, @"\((\d+)\)([^(]*)").Cast<Match>()
                    .Select(p_ai => new IdentificadorAplicacion(p_ai.Groups[1].Value, p_ai.Groups[2].Value)).ToArray();
                IdentificadorAplicacion v_articulo = v_identificadores.FirstOrDefault(p_ai => p_ai.Clave == "240" || p_ai.Clave == "01");
                ILineaPedido v_linea = this.BuscarLinea(v_articulo == null ? "" : v_articulo.Valor);
                if (v_linea == null)
                    return;
                this.PrepararLinea(v_linea, v_identificadores);
                this.Refrescar();
            }
            else
            {
                this.lineaReferencia = this.BuscarLinea(v_codigo);
                if (this.lineaReferencia == null)
                    return;
                this.etiquetaLinea.Text = this.lineaReferencia.Articulo.Codigo + " " + this.lineaReferencia.Descripcion;
                this.textoCantidad.Text = "";
                this.panelCantidadPreparada.Visible = true;
                this.textoCantidad.Focus();
            }
        }

        private ILineaPedido BuscarLinea(string p_gaart_cod)
        {
            ILineaPedido v_linea = this.Pedido.Lineas.FirstOrDefault(p_linea => p_linea.Articulo.Codigo == p_gaart_cod);
            if (v_linea == null)
                CuadroMensaje.Abrir(this, string.Format("El artículo {0} no está en el pedido.", p_gaart_cod));
            return v_linea;
        }

        /// <summary>
        /// The quantity typed for a read reference becomes the line's prepared quantity, taken from its
        /// details in order up to each one's stock; what the stock does not cover goes on the first. A
        /// line without details has nothing to take it from.
        /// </summary>
        private void PrepararCantidad()
        {
            decimal v_cantidad;
            string v_mensaje;
            ILineaPedido v_linea = this.lineaReferencia;
            if (!decimal.TryParse(this.textoCantidad.Text, out v_cantidad))
                return;
            if (v_linea.DetalleUbicaciones.Count == 0)
            {
                CuadroMensaje.Abrir(this, string.Format("El artículo {0} no tiene existencias en ninguna ubicación.", v_linea.Articulo.Codigo));
                return;
            }
            if (!this.ValidarCantidadPreparada(v_cantidad, v_linea.DetalleUbicaciones.Sum(p_detalle => p_detalle.Cantidad), v_linea.Articulo.PrimeraUnidad, out v_mensaje))
            {
                CuadroMensaje.Abrir(this, v_mensaje);
                return;
            }
            DetalleUbicaciones v_detalles = v_linea.DetalleUbicaciones.Clone();
            decimal v_resto = v_cantidad;
            foreach (IDetalleUbicacion v_detalle in v_detalles)
            {
                v_detalle.CantidadPreparada = Math.Max(0m, Math.Min(v_resto, v_detalle.Cantidad));
                v_resto -= v_detalle.CantidadPreparada;
            }
            v_detalles.First().CantidadPreparada += v_resto;
            ((LineaPedido)v_linea).DetalleUbicaciones = v_detalles;
            this.TrasPrepararLinea(v_linea, v_cantidad);
            this.Refrescar();
        }

        /// <summary>
        /// The lines as they are now, and the reference box ready for the next code.
        /// </summary>
        private void Refrescar()
        {
            this.lineaReferencia = null;
            this.panelCantidadPreparada.Visible = false;
            this.textoReferencia.Text = "";
            this.textoReferencia.Focus();

            int v_actual = this.tablaLineas.CurrentRow == null ? 0 : this.tablaLineas.CurrentRow.Index;
            this.tablaLineas.Rows.Clear();
            if (this.Pedido == null)
                return;
            foreach (ILineaPedido v_linea in this.Pedido.Lineas)
            {
                DataGridViewRow v_fila = this.tablaLineas.Rows[this.tablaLineas.Rows.Add(v_linea.Articulo.Codigo, v_linea.Descripcion, v_linea.CantidadPendiente, v_linea.CantidadPreparada)];
                v_fila.Tag = v_linea;
                Color v_color = this.ObtenerColorLinea(v_linea);
                if (v_color.A != 0)
                    v_fila.DefaultCellStyle.BackColor = v_color;
            }
            if (v_actual < this.tablaLineas.Rows.Count)
                this.tablaLineas.CurrentCell = this.tablaLineas.Rows[v_actual].Cells[0];
        }

        /// <summary>
        /// After a confirmation the screen is left ready for the next order.
        /// </summary>
        private void Limpiar()
        {
            this.Pedido = null;
            this.TrasCambiarPedido();
            this.CambiarAlbaran(null, null);
            this.textoNumero.Text = "";
            this.textoTipo.Focus();
        }

        #endregion

        #region Controls shared with FormularioDetalleUbicaciones

        internal static Button CrearBoton(string p_nombre, string p_texto, Action p_accion)
        {
            Button v_boton = new Boton { Name = p_nombre, Text = p_texto, AutoSize = true };
            v_boton.Click += (s, e) => p_accion();
            return v_boton;
        }

        /// <summary>
        /// One row of controls; text boxes share the width the others leave.
        /// </summary>
        internal static TableLayoutPanel CrearFila(params Control[] p_controles)
        {
            TableLayoutPanel v_fila = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = p_controles.Length, RowCount = 1 };
            foreach (Control v_control in p_controles)
            {
                v_fila.ColumnStyles.Add(v_control is TextBox ? new ColumnStyle(SizeType.Percent, 100) : new ColumnStyle());
                v_control.Dock = v_control is TextBox ? DockStyle.Fill : DockStyle.None;
                v_fila.Controls.Add(v_control);
            }
            return v_fila;
        }

        /// <summary>
        /// A read-only grid chosen by rows; its second column takes the width left.
        /// </summary>
        internal static Tabla CrearTabla(string p_nombre, params string[] p_columnas)
        {
            Tabla v_tabla = new Tabla
            {
                Name = p_nombre, Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false
            };
            foreach (string v_columna in p_columnas)
                v_tabla.Columns.Add(new DataGridViewTextBoxColumn
                {
                    HeaderText = v_columna, Width = 38, MinimumWidth = 38, SortMode = DataGridViewColumnSortMode.NotSortable,
                    AutoSizeMode = v_tabla.Columns.Count == 1 ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.None
                });
            return v_tabla;
        }

        #endregion
    }
}
