/*
 * Modal dialog for editing shipment label data: the number of packages, the weight, the number of
 * labels and the carrier. The text boxes bind through a ControladorEtiqueta that wraps a clone of
 * the caller's Etiqueta. Abrir checks its arguments, clones the Etiqueta and shows the form. It
 * hands the edited clone back through the ref parameter only when the dialog ends with OK, so
 * cancelling leaves the caller's object untouched. The constructor reads company parameters
 * through the connector and fills in a default carrier when none is set. Both action buttons call
 * GenerarAlbaran and close with OK. If that call throws, they show an error message and keep the
 * dialog open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dalrazo.Datos;
using Dalrazo.Datos.Entidades;
using Dalrazo.Rf.Objetos;
using Dalrazo.Windows.Forms;

namespace Dalrazo.Rf.Expedicion
{
    [ParametrosNecesarios(new[] { "PDA_GVPALLETIP_COD", "PDA_ALBARANES_OPCION", "PDA_ALBARANES_IMPRESORA", "PDA_ETIQUETAS_ALB_OPCION", "PDA_ETIQUETAS_ALB_IMPRESORA", "SGA_IMPRIMIR_ALB_CONFIRMAR", "SGA_IMPRIMIR_ETI_CONFIRMAR" })]
    [Obsolete("Usa FormularioConfirmacionDatosEnvio")]
    class FormularioEtiquetas : FormularioBase
    {
        private readonly IConector conector;
        private readonly IEmpresa empresa;
        private readonly IPedido pedido;
        // Wraps the cloned Etiqueta. The bindings and the carrier picker both write through this
        // object.
        private readonly ControladorEtiqueta controlador;
        private readonly string Ggalbtip_cod;
        private readonly int? N_albaran;
        private string paramPDA_GGMENVIO_DEF;
        private string paramPDA_GVPALLETIP_COD;

        // Printers received from Abrir and stored unchanged.
        public ImpresorDocumento<AlbaranVenta> impresorAlbaran;
        public ImpresorDocumento<AlbaranVenta> impresorEtiqueta;

        private CuadroTexto textBox4;
        private Label label4;
        private CuadroTexto textBox3;
        private Label label3;
        private CuadroTexto textBox2;
        private Label label2;
        private Label label1;
        private BotonSeleccion botonTransportistas;
        private Marco panel1;
        private EtiquetaTexto label5;
        private BindingSource etiquetaBindingSource;
        private Boton botonImprimir;
        private Boton botonContinuar;
        private Prompts prompts;
        private System.ComponentModel.IContainer components = null;

        public FormularioEtiquetas()
        {
            InitializeComponent();
        }

        // Private, so the form is opened only through Abrir, which passes the clone as etiqueta.
        // InitializeComponent has to come first because it creates etiquetaBindingSource and
        // prompts, which are used further down.
        private FormularioEtiquetas(Image icono, IConector conector, IEmpresa empresa, IPedido pedido, string ggalbtip_cod, int? n_albaran, Etiqueta etiqueta, ImpresorDocumento<AlbaranVenta> impresorAlbaran, ImpresorDocumento<AlbaranVenta> impresorEtiqueta)
            :
            base(icono)
        {
            InitializeComponent();

            this.conector = conector;
            this.empresa = empresa;
            this.pedido = pedido;
            Ggalbtip_cod = ggalbtip_cod;
            N_albaran = n_albaran;
            this.impresorAlbaran = impresorAlbaran;
            this.impresorEtiqueta = impresorEtiqueta;

            controlador = new ControladorEtiqueta(etiqueta);

            //Obtenemos los parámetros
            var parametros = conector.Ejecutar(contexto =>
            {
                //Obtenemos los parámetros que nos hacen falta
                return new { PDA_GVPALLETIP_COD = UtilidadesParametroDalrazo.ObtenerParametroDalrazo(contexto, "PDA_GVPALLETIP_COD", empresa).Valor,
                    PDA_GGMENVIO_DEF = UtilidadesParametroDalrazo.ObtenerParametroDalrazo(contexto, "PDA_GGMENVIO_DEF", empresa).Valor, };
            });
            // Both parameter values come from a single Ejecutar call. PDA_GGMENVIO_DEF is then
            // used as the key to look up the default carrier.
            paramPDA_GVPALLETIP_COD = parametros.PDA_GVPALLETIP_COD;
            paramPDA_GGMENVIO_DEF = parametros.PDA_GGMENVIO_DEF;

            //Si no tiene un transportista preseleccionado, se coge el de defecto.
            if (etiqueta.Transportista == null)
                etiqueta.Transportista = conector.Ejecutar(contexto => UtilidadesTransportista.ObtenerTransportista(contexto, paramPDA_GGMENVIO_DEF));

            // Assigned after the default carrier has been put on the Etiqueta. This replaces the
            // design-time typeof(ControladorEtiqueta) source with the live controller.
            etiquetaBindingSource.DataSource = controlador;

            // Fills the texts registered in InitializeComponent (prompt1–prompt4, boton1, boton2,
            // prompt90) for the "PDA_EXPE_ETIQ" format.
            conector.Ejecutar(contexto =>
            {
                prompts.ActualizarPrompts(contexto);
            });
        }

        // Throws ArgumentNullException for a null conector, empresa, pedido or etiqueta. icono,
        // ggalbtip_cod, n_albaran and the two printers may be null. For example, if the user
        // changes the weight and cancels, the result is Cancel and etiqueta still refers to the
        // original, unedited object.
        public static DialogResult Abrir(Image icono, IConector conector, IEmpresa empresa, IPedido pedido, string ggalbtip_cod, int? n_albaran, ImpresorDocumento<AlbaranVenta> impresorAlbaran, ImpresorDocumento<AlbaranVenta> impresorEtiqueta, ref Etiqueta etiqueta)
        {
            if (conector == null)
                throw new ArgumentNullException("conector");

            if (empresa == null)
                throw new ArgumentNullException("empresa");

            if (pedido == null)
                throw new ArgumentNullException("pedido");

            if (etiqueta == null)
                throw new ArgumentNullException("etiqueta");

            // Edits happen on this clone so that a cancelled dialog cannot change the caller's
            // instance.
            var etiquetaClon = etiqueta.Clone();

            using (var formulario = new FormularioEtiquetas(icono, conector, empresa, pedido, ggalbtip_cod, n_albaran, etiquetaClon, impresorAlbaran, impresorEtiqueta))
            {
                DialogResult resultado = formulario.ShowDialog();
                if (resultado == DialogResult.OK)
                    etiqueta = etiquetaClon;

                return resultado;
            }
        }

        private void botonTransportistas_Click(object sender, EventArgs e)
        {
            SeleccionarTransportista();
        }

        // Loads every carrier for the company. The chosen one is assigned only when the picker
        // returns OK, otherwise the current carrier stays.
        private void SeleccionarTransportista()
        {
            var transportistas = Transportista.ObtenerTodos(conector, empresa);
            Transportista transportista;
            if (FormularioTransportistas.Abrir(transportistas, out transportista) == DialogResult.OK)
                controlador.Transportista = transportista;
        }

        // Setting DialogResult closes the modal dialog, and Abrir then copies the clone back. If
        // an exception occurs, its message is formatted into Mensajes.ErrorGenerandoAlbaran and
        // DialogResult is not set, so the user can correct the data and retry.
        private void botonContinuar_Click(object sender, EventArgs e)
        {
            try
            {
                GenerarAlbaran(false);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                CuadroMensaje.Abrir(this, string.Format(Mensajes.ErrorGenerandoAlbaran, Environment.NewLine, ex.Message));
            }
        }

        // Same flow as botonContinuar_Click, but passes true to request the label print.
        private void botonImprimir_Click(object sender, EventArgs e)
        {
            try
            {
                GenerarAlbaran(true);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                CuadroMensaje.Abrir(this, string.Format(Mensajes.ErrorGenerandoAlbaran, Environment.NewLine, ex.Message));
            }
        }

        private void GenerarAlbaran(bool imprimirEtiqueta)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // textBox2, textBox3 and textBox4 bind to Bultos, Peso and Etiquetas on the controller,
        // and are chained through Siguiente in that order, with the last one set to null. label5
        // shows Transportista.Nombre and is refreshed through the same binding source.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormularioEtiquetas));
            this.label1 = new Label();
            this.label2 = new Label();
            this.textBox2 = new CuadroTexto();
            this.etiquetaBindingSource = new BindingSource(this.components);
            this.textBox3 = new CuadroTexto();
            this.textBox4 = new CuadroTexto();
            this.label3 = new Label();
            this.label4 = new Label();
            this.botonTransportistas = new BotonSeleccion();
            this.panel1 = new Marco();
            this.label5 = new EtiquetaTexto();
            this.botonImprimir = new Boton();
            this.botonContinuar = new Boton();
            this.prompts = new Prompts();
            this.marco1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.etiquetaBindingSource)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // marco1
            // 
            this.marco1.Controls.Add(this.panel1);
            resources.ApplyResources(this.marco1, "marco1");
            this.marco1.Controls.SetChildIndex(this.panel1, 0);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = Color.Transparent;
            this.prompts.SetItem(this.label1, "prompt1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = Color.Transparent;
            this.prompts.SetItem(this.label2, "prompt2");
            this.label2.Name = "label2";
            // 
            // textBox2
            // 
            this.textBox2.DataBindings.Add(new Binding("Text", this.etiquetaBindingSource, "Bultos", true));
            resources.ApplyResources(this.textBox2, "textBox2");
            this.textBox2.Name = "textBox2";
            this.textBox2.Siguiente = this.textBox3;
            // 
            // etiquetaBindingSource
            // 
            this.etiquetaBindingSource.DataSource = typeof(ControladorEtiqueta);
            // 
            // textBox3
            // 
            this.textBox3.DataBindings.Add(new Binding("Text", this.etiquetaBindingSource, "Peso", true));
            resources.ApplyResources(this.textBox3, "textBox3");
            this.textBox3.Name = "textBox3";
            this.textBox3.Siguiente = this.textBox4;
            // 
            // textBox4
            // 
            this.textBox4.DataBindings.Add(new Binding("Text", this.etiquetaBindingSource, "Etiquetas", true));
            resources.ApplyResources(this.textBox4, "textBox4");
            this.textBox4.Name = "textBox4";
            this.textBox4.Siguiente = null;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = Color.Transparent;
            this.prompts.SetItem(this.label3, "prompt3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = Color.Transparent;
            this.prompts.SetItem(this.label4, "prompt4");
            this.label4.Name = "label4";
            // 
            // botonTransportistas
            // 
            resources.ApplyResources(this.botonTransportistas, "botonTransportistas");
            this.botonTransportistas.Name = "botonTransportistas";
            this.botonTransportistas.Click += new EventHandler(this.botonTransportistas_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.botonTransportistas);
            this.panel1.Controls.Add(this.textBox4);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.textBox2);
            this.panel1.Controls.Add(this.textBox3);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Name = "panel1";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.AutoEllipsis = true;
            this.label5.DataBindings.Add(new Binding("Text", this.etiquetaBindingSource, "Transportista.Nombre", true));
            this.label5.Name = "label5";
            // 
            // botonImprimir
            // 
            resources.ApplyResources(this.botonImprimir, "botonImprimir");
            this.prompts.SetItem(this.botonImprimir, "boton2");
            this.botonImprimir.Name = "botonImprimir";
            this.botonImprimir.Click += new EventHandler(this.botonImprimir_Click);
            // 
            // botonContinuar
            // 
            resources.ApplyResources(this.botonContinuar, "botonContinuar");
            this.prompts.SetItem(this.botonContinuar, "boton1");
            this.botonContinuar.Name = "botonContinuar";
            this.botonContinuar.Click += new EventHandler(this.botonContinuar_Click);
            // 
            // prompts
            // 
            this.prompts.Formato = "PDA_EXPE_ETIQ";
            // 
            // FormularioEtiquetas
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.botonContinuar);
            this.Controls.Add(this.botonImprimir);
            this.prompts.SetItem(this, "prompt90");
            this.Name = "FormularioEtiquetas";
            this.Controls.SetChildIndex(this.botonImprimir, 0);
            this.Controls.SetChildIndex(this.botonContinuar, 0);
            this.Controls.SetChildIndex(this.marco1, 0);
            this.marco1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.etiquetaBindingSource)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
