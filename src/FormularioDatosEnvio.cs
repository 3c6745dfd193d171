/*
 * A modal dialog that edits a carrier code and a vehicle code held in one ConfirmacionDatosEnvio
 * object, the Current of datosEnvioBindingSource, to which the text boxes and description labels
 * are bound. Abrir creates and shows the dialog and, on OK, copies both codes back into the
 * caller's ref arguments. A code reaches the object in one of two ways. A pick list sets code and
 * description together, while a typed code is checked for existence in Validating and then gets
 * its description in Validated. Each database read is its own UtilidadesBd.Ejecutar call on the
 * connection passed in.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dalrazo.Datos.Entidades;
using Dalrazo.Rf.Lov;
using UtilidadesBd = Dalrazo.Datos.Dac.UtilidadesBd;

namespace Dalrazo.Rf.Expedicion
{
    /// <summary>
    /// Asks for the carrier and vehicle of an order before it is loaded. Codes are picked from lists or
    /// typed and checked as in FormularioConfirmacionDatosEnvio.
    /// </summary>
    public class FormularioDatosEnvio : FormularioBase
    {
        /// <summary>
        /// Given by the caller and used by every lookup; the form never disposes it.
        /// </summary>
        private IDbConnection conexion;
        /// <summary>
        /// Only its group code and its own code are used, to filter the carrier list.
        /// </summary>
        private IEmpresa empresa;

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private Dalrazo.Windows.Forms.CuadroTexto textoGGMENVIO_COD;
        private Dalrazo.Windows.Forms.BotonSeleccion botonGGMENVIO;
        private Dalrazo.Windows.Forms.EtiquetaTexto etiquetaGGMENVIO_DESCRIP;
        private Label label2;
        private Dalrazo.Windows.Forms.CuadroTexto textoGGVEHICULO_COD;
        private Dalrazo.Windows.Forms.BotonSeleccion botonGGVEHICULO;
        private Dalrazo.Windows.Forms.EtiquetaTexto etiquetaGGVEHICULO_DESCRIP;
        private Dalrazo.Windows.Forms.Boton botonAceptar;
        private Dalrazo.Windows.Forms.Boton botonCancelar;
        /// <summary>
        /// Its Current is the one ConfirmacionDatosEnvio that every handler reads and writes and
        /// that Abrir reads on OK.
        /// </summary>
        private BindingSource datosEnvioBindingSource;

        /// <summary>
        /// Protected, so outside code goes through Abrir. InitializeComponent must run first
        /// because it creates datosEnvioBindingSource. Its designer DataSource is only the type,
        /// and the constructor then replaces it with the object built here.
        /// </summary>
        protected FormularioDatosEnvio(Image p_icono, IDbConnection p_conexion, IEmpresa p_empresa, string p_ggmenvio_cod, string p_ggvehiculo_cod) : base(p_icono)
        {
            InitializeComponent();

            conexion = p_conexion;
            empresa = p_empresa;

            // The codes received are shown with their descriptions; packages, weight and labels are
            // not asked here.
            datosEnvioBindingSource.DataSource = UtilidadesBd.Ejecutar(p_conexion, p_transaccion => new ConfirmacionDatosEnvio(
                p_ggmenvio_cod, Bd.Cs_accspy_pkg.DAME_DESCRIP_TRANSPORTISTA(p_transaccion, p_ggmenvio_cod),
                p_ggvehiculo_cod, Bd.Cs_accspy_pkg.DAME_DESCRIP_GGVEHICULO(p_transaccion, p_ggmenvio_cod, p_ggvehiculo_cod), 0, 0, 0));
        }

        /// <summary>
        /// OK hands the chosen codes back; Cancel leaves them as they were.
        /// </summary>
        public static DialogResult Abrir(Image p_icono, IDbConnection p_conexion, IEmpresa p_empresa, ref string p_ggmenvio_cod, ref string p_ggvehiculo_cod)
        {
            using (var v_formulario = new FormularioDatosEnvio(p_icono, p_conexion, p_empresa, p_ggmenvio_cod, p_ggvehiculo_cod))
            {
                // Blocks until the dialog closes; OK is set by botonAceptar_Click once validation
                // succeeds.
                var v_resultado = v_formulario.ShowDialog();
                if (v_resultado == DialogResult.OK)
                {
                    // Read while the form is still inside the using block, before it is disposed.
                    var datos = (ConfirmacionDatosEnvio) v_formulario.datosEnvioBindingSource.Current;
                    p_ggmenvio_cod = datos.GGMENVIO_COD;
                    p_ggvehiculo_cod = datos.GGVEHICULO_COD;
                }
                return v_resultado;
            }
        }

        private void botonGGMENVIO_Click(object sender, EventArgs e)
        {
            // Rows are projected into an anonymous type with COD and NOMBRE, which is also the
            // type of the chosen row Mostrar returns. ToArray reads all rows before Ejecutar
            // returns.
            var v_lov = UtilidadesBd.Ejecutar(conexion, p_transaccion =>
                Bd.Cs_accspy_pkg.DAME_TRANSPORTISTAS(p_transaccion, empresa.Grupo.Codigo, empresa.Codigo, null, default(decimal?))
                    .Select(p_registro => new {COD = p_registro.GGMENVIO_COD, NOMBRE = p_registro.GGMENVIO_NOMBRE}).ToArray());

            var v_transportista = UtilidadesListaDeValores.Mostrar(UtilidadesListaDeValores
                .ListaDeValores(v_lov)
                .Titulo("Seleccione un transportista")
                .Columna(x => x.Selector(p_tipo => p_tipo.COD).Titulo("Código"))
                .Columna(x =>
                    x.Selector(p_tipo => p_tipo.NOMBRE).Titulo("Nombre").Estilo(EstiloColumna.RestoEspacio)),
                conexion);

            // Closing the list without choosing keeps the current data. A new carrier clears the
            // vehicle of the previous one.
            if (v_transportista != null)
            {
                var datos = (ConfirmacionDatosEnvio) datosEnvioBindingSource.Current;
                datos.GGMENVIO_COD = v_transportista.COD;
                datos.GGMENVIO_DESCRIP = v_transportista.NOMBRE;
                datos.GGVEHICULO_COD = null;
            }
        }

        private void botonGGVEHICULO_Click(object sender, EventArgs e)
        {
            // The vehicle list is asked for the carrier now stored on the bound object, which may
            // be empty when none was chosen yet; that case is handled below.
            var datos = (ConfirmacionDatosEnvio) datosEnvioBindingSource.Current;
            var v_vehiculos = UtilidadesBd.Ejecutar(conexion, p_transaccion =>
                Bd.Cs_accspy_pkg.DAME_GGVEHICULOS(p_transaccion, datos.GGMENVIO_COD).ToArray());

            var v_ggvehiculo = UtilidadesListaDeValores.Mostrar(UtilidadesListaDeValores
                .ListaDeValores(v_vehiculos)
                .Titulo("Seleccione un vehículo")
                .Columna(x => x.Selector(p_tipo => p_tipo.COD).Titulo("Código").Ancho(30, UnidadAncho.PorcentajeEspacio))
                .Columna(x => x.Selector(p_tipo => p_tipo.DESCRIP).Titulo("Descripción").Estilo(EstiloColumna.RestoEspacio))
                .Columna(x => x.Selector(p_tipo => p_tipo.GGMENVIO_COD).Titulo("Transportista").Ancho(30, UnidadAncho.PorcentajeEspacio)),
                conexion);

            // With no carrier set, the vehicle's carrier is taken too.
            if (v_ggvehiculo != null)
            {
                if (string.IsNullOrEmpty(datos.GGMENVIO_COD))
                {
                    datos.GGMENVIO_COD = v_ggvehiculo.GGMENVIO_COD;
                    // The vehicle row carries no carrier name, so the description is fetched by
                    // code.
                    datos.GGMENVIO_DESCRIP = UtilidadesBd.Ejecutar(conexion, p_transaccion => Bd.Cs_accspy_pkg.DAME_DESCRIP_TRANSPORTISTA(p_transaccion, v_ggvehiculo.GGMENVIO_COD));
                }
                datos.GGVEHICULO_COD = v_ggvehiculo.COD;
                datos.GGVEHICULO_DESCRIP = v_ggvehiculo.DESCRIP;
            }
        }

        /// <summary>
        /// If Validate fails, DialogResult stays None and the dialog stays open, with the message
        /// already shown by a Validating handler.
        /// </summary>
        private void botonAceptar_Click(object sender, EventArgs e)
        {
            // A code still being typed is checked and stored on the bound object before closing.
            if (Validate())
                DialogResult = DialogResult.OK;
        }

        private void textoGGMENVIO_COD_Validating(object sender, CancelEventArgs e)
        {
            // An empty box is allowed and skips the query.
            if (string.IsNullOrEmpty(textoGGMENVIO_COD.Text)) return;

            // Only an exact "S" accepts the code; any other result, null included, rejects it.
            if (UtilidadesBd.Ejecutar(conexion, p_transaccion => Bd.Cs_accspy_pkg.EXISTE_GGMENVIO_SN(p_transaccion, textoGGMENVIO_COD.Text)) != "S")
            {
                CuadroMensaje.Abrir(this, "El transportista indicado no existe");
                // Cancelling keeps focus in the box, and Validated is not raised for this attempt.
                e.Cancel = true;
            }
        }

        private void textoGGVEHICULO_COD_Validating(object sender, CancelEventArgs e)
        {
            // The vehicle is checked against the carrier typed in its box, and only when both are set.
            if (string.IsNullOrEmpty(textoGGMENVIO_COD.Text) || string.IsNullOrEmpty(textoGGVEHICULO_COD.Text)) return;

            // As for the carrier, only an exact "S" accepts the pair.
            if (UtilidadesBd.Ejecutar(conexion, p_transaccion => Bd.Cs_accspy_pkg.EXISTE_GGVEHICULO_SN(p_transaccion, textoGGMENVIO_COD.Text, textoGGVEHICULO_COD.Text)) != "S")
            {
                CuadroMensaje.Abrir(this, "El vehículo indicado no existe");
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Storing a typed code drops its description on the bound object; the code's own is shown
        /// instead.
        /// </summary>
        private void textoGGMENVIO_COD_Validated(object sender, EventArgs e)
        {
            var datos = (ConfirmacionDatosEnvio) datosEnvioBindingSource.Current;
            // Reads the code from the bound object, not from the box, so it relies on the binding
            // having stored the typed text before Validated runs.
            datos.GGMENVIO_DESCRIP = UtilidadesBd.Ejecutar(conexion, p_transaccion => Bd.Cs_accspy_pkg.DAME_DESCRIP_TRANSPORTISTA(p_transaccion, datos.GGMENVIO_COD));
        }

        private void textoGGVEHICULO_COD_Validated(object sender, EventArgs e)
        {
            var datos = (ConfirmacionDatosEnvio) datosEnvioBindingSource.Current;
            // Looked up by both stored codes, since the vehicle description depends on the carrier
            // too.
            datos.GGVEHICULO_DESCRIP = UtilidadesBd.Ejecutar(conexion, p_transaccion => Bd.Cs_accspy_pkg.DAME_DESCRIP_GGVEHICULO(p_transaccion, datos.GGMENVIO_COD, datos.GGVEHICULO_COD));
        }

        /// <summary>
        /// components holds the binding source; the connection belongs to the caller and is not
        /// disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms
        /// <summary>
        /// Binds both boxes and both labels to the ConfirmacionDatosEnvio properties and wires the
        /// Validating and Validated handlers. botonCancelar has CausesValidation false and is the
        /// CancelButton. So Cancel or Escape closes the dialog without running the code checks,
        /// even with an unknown code typed.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.textoGGMENVIO_COD = new Dalrazo.Windows.Forms.CuadroTexto();
            this.botonGGMENVIO = new Dalrazo.Windows.Forms.BotonSeleccion();
            this.etiquetaGGMENVIO_DESCRIP = new Dalrazo.Windows.Forms.EtiquetaTexto();
            this.label2 = new System.Windows.Forms.Label();
            this.textoGGVEHICULO_COD = new Dalrazo.Windows.Forms.CuadroTexto();
            this.botonGGVEHICULO = new Dalrazo.Windows.Forms.BotonSeleccion();
            this.etiquetaGGVEHICULO_DESCRIP = new Dalrazo.Windows.Forms.EtiquetaTexto();
            this.botonAceptar = new Dalrazo.Windows.Forms.Boton();
            this.botonCancelar = new Dalrazo.Windows.Forms.Boton();
            this.datosEnvioBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.marco1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.datosEnvioBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // marco1
            // 
            this.marco1.Controls.Add(this.tableLayoutPanel1);
            this.marco1.Text = "Datos de envío";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.textoGGMENVIO_COD, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.botonGGMENVIO, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.etiquetaGGMENVIO_DESCRIP, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.textoGGVEHICULO_COD, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.botonGGVEHICULO, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.etiquetaGGVEHICULO_DESCRIP, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Name = "label1";
            this.label1.Text = "Transportista:";
            // 
            // textoGGMENVIO_COD
            // 
            this.textoGGMENVIO_COD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textoGGMENVIO_COD.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.datosEnvioBindingSource, "GGMENVIO_COD", true));
            this.textoGGMENVIO_COD.Name = "textoGGMENVIO_COD";
            this.textoGGMENVIO_COD.Siguiente = this.textoGGVEHICULO_COD;
            this.textoGGMENVIO_COD.TabIndex = 0;
            this.textoGGMENVIO_COD.Validating += new System.ComponentModel.CancelEventHandler(this.textoGGMENVIO_COD_Validating);
            this.textoGGMENVIO_COD.Validated += new System.EventHandler(this.textoGGMENVIO_COD_Validated);
            // 
            // botonGGMENVIO
            // 
            this.botonGGMENVIO.Name = "botonGGMENVIO";
            this.botonGGMENVIO.Size = new System.Drawing.Size(21, 21);
            this.botonGGMENVIO.TabIndex = 1;
            this.botonGGMENVIO.Text = "...";
            this.botonGGMENVIO.Click += new System.EventHandler(this.botonGGMENVIO_Click);
            // 
            // etiquetaGGMENVIO_DESCRIP
            // 
            this.etiquetaGGMENVIO_DESCRIP.AutoEllipsis = true;
            this.tableLayoutPanel1.SetColumnSpan(this.etiquetaGGMENVIO_DESCRIP, 3);
            this.etiquetaGGMENVIO_DESCRIP.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.datosEnvioBindingSource, "GGMENVIO_DESCRIP", true));
            this.etiquetaGGMENVIO_DESCRIP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.etiquetaGGMENVIO_DESCRIP.Name = "etiquetaGGMENVIO_DESCRIP";
            this.etiquetaGGMENVIO_DESCRIP.Size = new System.Drawing.Size(192, 18);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Name = "label2";
            this.label2.Text = "Vehículo:";
            // 
            // textoGGVEHICULO_COD
            // 
            this.textoGGVEHICULO_COD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textoGGVEHICULO_COD.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.datosEnvioBindingSource, "GGVEHICULO_COD", true));
            this.textoGGVEHICULO_COD.Name = "textoGGVEHICULO_COD";
            this.textoGGVEHICULO_COD.Siguiente = this.botonAceptar;
            this.textoGGVEHICULO_COD.TabIndex = 2;
            this.textoGGVEHICULO_COD.Validating += new System.ComponentModel.CancelEventHandler(this.textoGGVEHICULO_COD_Validating);
            this.textoGGVEHICULO_COD.Validated += new System.EventHandler(this.textoGGVEHICULO_COD_Validated);
            // 
            // botonGGVEHICULO
            // 
            this.botonGGVEHICULO.Name = "botonGGVEHICULO";
            this.botonGGVEHICULO.Size = new System.Drawing.Size(21, 21);
            this.botonGGVEHICULO.TabIndex = 3;
            this.botonGGVEHICULO.Text = "...";
            this.botonGGVEHICULO.Click += new System.EventHandler(this.botonGGVEHICULO_Click);
            // 
            // etiquetaGGVEHICULO_DESCRIP
            // 
            this.etiquetaGGVEHICULO_DESCRIP.AutoEllipsis = true;
            this.tableLayoutPanel1.SetColumnSpan(this.etiquetaGGVEHICULO_DESCRIP, 3);
            this.etiquetaGGVEHICULO_DESCRIP.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.datosEnvioBindingSource, "GGVEHICULO_DESCRIP", true));
            this.etiquetaGGVEHICULO_DESCRIP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.etiquetaGGVEHICULO_DESCRIP.Name = "etiquetaGGVEHICULO_DESCRIP";
            this.etiquetaGGVEHICULO_DESCRIP.Size = new System.Drawing.Size(192, 18);
            // 
            // botonAceptar
            // 
            this.botonAceptar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.botonAceptar.Location = new System.Drawing.Point(113, 293);
            this.botonAceptar.Name = "botonAceptar";
            this.botonAceptar.Size = new System.Drawing.Size(60, 23);
            this.botonAceptar.TabIndex = 4;
            this.botonAceptar.Text = "Aceptar";
            this.botonAceptar.Click += new System.EventHandler(this.botonAceptar_Click);
            // 
            // botonCancelar
            // 
            this.botonCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.botonCancelar.CausesValidation = false;
            this.botonCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.botonCancelar.Location = new System.Drawing.Point(176, 293);
            this.botonCancelar.Name = "botonCancelar";
            this.botonCancelar.Size = new System.Drawing.Size(60, 23);
            this.botonCancelar.TabIndex = 5;
            this.botonCancelar.Text = "Cancelar";
            // 
            // datosEnvioBindingSource
            // 
            this.datosEnvioBindingSource.DataSource = typeof(Dalrazo.Rf.Expedicion.ConfirmacionDatosEnvio);
            // 
            // FormularioDatosEnvio
            // 
            this.CancelButton = this.botonCancelar;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.botonAceptar);
            this.Controls.Add(this.botonCancelar);
            this.Name = "FormularioDatosEnvio";
            this.Text = "Datos de envío";
            this.Controls.SetChildIndex(this.botonAceptar, 0);
            this.Controls.SetChildIndex(this.botonCancelar, 0);
            this.marco1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.datosEnvioBindingSource)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
