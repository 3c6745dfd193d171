/*
 * Lets the user confirm or change the shipping data of an order (carrier, vehicle, packages,
 * weight and labels) and then generates and prints its delivery note. Abrir checks its arguments
 * and shows the form modally. The constructor reads two company parameters and the carrier and
 * vehicle descriptions, then binds a ConfirmacionDatosEnvio object to the controls through
 * confirmacionDatosEnvioBindingSource. The pick buttons and Validating handlers read and write
 * that bound object and check typed codes against the database. Both action buttons call
 * GenerarAlbaran, which runs the generation task in one UtilidadesBd.Ejecutar call and the
 * printing in a second one.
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
    public class FormularioConfirmacionDatosEnvio : FormularioBase
    {
        /// <summary>
        /// Connection passed to every UtilidadesBd.Ejecutar call on this form, from the
        /// constructor, the handlers and GenerarAlbaran.
        /// </summary>
        private IDbConnection conexion;
        private IEmpresa empresa;
        private IPedido pedido;
        /// <summary>
        /// Kept as given to the constructor and passed unchanged to GeneradorAlbaran when the note
        /// is generated.
        /// </summary>
        private string ggalbtip_cod;
        private int? n_albaran;
        private DateTime f_albaran;
        
        private string paramPDA_GGMENVIO_DEF;
        private string paramPDA_GVPALLETIP_COD;
        
        /// <summary>
        /// Prints the delivery note. Both buttons pass it to GenerarAlbaran; impresorEtiqueta is
        /// invoked only by the Imprimir path.
        /// </summary>
        private ImpresorDocumento<AlbaranVenta> impresorAlbaran;
        private ImpresorDocumento<AlbaranVenta> impresorEtiqueta;

        /// <summary>
        /// Package detail handed straight to the generation task. The form does not read or change
        /// it.
        /// </summary>
        private FormularioSeleccionBulto.Bulto[] bultos;

        /// <summary>
        /// Designer container. It owns the binding source and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Dalrazo.Windows.Forms.Marco panel1;
        private Dalrazo.Windows.Forms.EtiquetaTexto etiquetaGGMENVIO_DESCRIP;
        private Label label1;
        private Dalrazo.Windows.Forms.BotonSeleccion botonGGMENVIO;
        private Dalrazo.Windows.Forms.CuadroTexto textoEtiquetas;
        private Label label2;
        private Label label4;
        private Dalrazo.Windows.Forms.CuadroTexto textoBultos;
        private Dalrazo.Windows.Forms.CuadroTexto textoPeso;
        private Label label3;
        private TableLayoutPanel tableLayoutPanel1;
        private Dalrazo.Windows.Forms.CuadroTexto textoGGVEHICULO_COD;
        private Dalrazo.Windows.Forms.CuadroTexto textoGGMENVIO_COD;
        private Dalrazo.Windows.Forms.EtiquetaTexto textoGGVEHICULO_DESCRIP;
        private Label label6;
        private Dalrazo.Windows.Forms.BotonSeleccion botonGGVEHICULO;
        public Dalrazo.Windows.Forms.Boton botonContinuar;
        public Dalrazo.Windows.Forms.Boton botonImprimir;
        private BindingSource confirmacionDatosEnvioBindingSource;

        /// <summary>
        /// Only builds the controls. Connection, company, order and bound data stay unset.
        /// </summary>
        public FormularioConfirmacionDatosEnvio()
        {
            InitializeComponent();
        }

        protected FormularioConfirmacionDatosEnvio(Image p_icono, IDbConnection p_conexion, IEmpresa p_empresa, IPedido p_pedido,string p_ggalbtip_cod,
            int? p_n_albaran,ImpresorDocumento<AlbaranVenta> p_impresorAlbaran, ImpresorDocumento<AlbaranVenta> p_impresorEtiqueta, string p_ggmenvio_cod,
            string p_ggvehiculo_cod ,int p_numeroBultos, decimal p_peso, int p_etiquetas, FormularioSeleccionBulto.Bulto[] p_bultos, DateTime p_f_albaran) : base(p_icono)
        {
            // Must run first, because it creates confirmacionDatosEnvioBindingSource, which gets
            // its data source at the end of this constructor.
            InitializeComponent();
            
            conexion = p_conexion;
            empresa = p_empresa;
            pedido = p_pedido;
            ggalbtip_cod = p_ggalbtip_cod;
            n_albaran = p_n_albaran;
            impresorAlbaran = p_impresorAlbaran;
            impresorEtiqueta = p_impresorEtiqueta;
            bultos = p_bultos;
            f_albaran = p_f_albaran;
            
            // Both company parameters are read in one Ejecutar call and returned together as an
            // anonymous object.
            var parametros = UtilidadesBd.Ejecutar(p_conexion, p_transaccion =>
                new
                {
                    PDA_GVPALLETIP_COD = Bd.Param_pkg.DAME_PARAM_EMP(p_transaccion, p_empresa.Grupo.Codigo, p_empresa.Codigo,
                        "PDA_GVPALLETIP_COD", null),
                    PDA_GGMENVIO_DEF = Bd.Param_pkg.DAME_PARAM_EMP(p_transaccion, p_empresa.Grupo.Codigo, p_empresa.Codigo,
                        "PDA_GGMENVIO_DEF", null)
                }
            );

            paramPDA_GVPALLETIP_COD = parametros.PDA_GVPALLETIP_COD;
            paramPDA_GGMENVIO_DEF = parametros.PDA_GGMENVIO_DEF;

            // Each description lookup uses its own Ejecutar call. The vehicle description needs
            // the carrier code as well as the vehicle code.
            string v_nombreTransportista = UtilidadesBd.Ejecutar(p_conexion, p_transaccion => Bd.Cs_accspy_pkg.DAME_DESCRIP_TRANSPORTISTA(p_transaccion,
                p_ggmenvio_cod));
            
            string v_descripGGvehiculo = UtilidadesBd.Ejecutar(p_conexion, p_transaccion => Bd.Cs_accspy_pkg.DAME_DESCRIP_GGVEHICULO(p_transaccion,
                p_ggmenvio_cod,p_ggvehiculo_cod));

            // The bound object holds the initial values. From here on the handlers read and write
            // it through confirmacionDatosEnvioBindingSource.Current, and the Text bindings
            // display it.
            confirmacionDatosEnvioBindingSource.DataSource = new ConfirmacionDatosEnvio(p_ggmenvio_cod,v_nombreTransportista,p_ggvehiculo_cod,v_descripGGvehiculo,
                p_numeroBultos,p_peso,p_etiquetas);

        }


        /// <summary>
        /// Entry point for callers. Only the connection, company and order are checked for null.
        /// Returns the ShowDialog result, which is OK only after a button handler saw
        /// GenerarAlbaran succeed. The using block disposes the form once the dialog closes.
        /// </summary>
        internal static DialogResult Abrir(Image p_icono, IDbConnection p_conexion, IEmpresa p_empresa, IPedido p_pedido, string p_ggalbtip_cod,
            int? p_n_albaran, ImpresorDocumento<AlbaranVenta> p_impresorAlbaran, ImpresorDocumento<AlbaranVenta> p_impresorEtiqueta, string p_ggmenvio_cod,
            string p_ggvehiculo_cod, int p_numeroBultos, decimal p_peso, int p_etiquetas, FormularioSeleccionBulto.Bulto[] p_bultos, DateTime p_f_albaran)
        {
            if (p_conexion == null) throw new ArgumentNullException(nameof(p_conexion));
            if (p_empresa == null) throw new ArgumentNullException(nameof(p_empresa));
            if (p_pedido == null) throw new ArgumentNullException(nameof(p_pedido));
            
            using(var v_formulario = new FormularioConfirmacionDatosEnvio(p_icono, p_conexion, p_empresa, p_pedido, p_ggalbtip_cod, p_n_albaran, p_impresorAlbaran, 
                p_impresorEtiqueta, p_ggmenvio_cod, p_ggvehiculo_cod, p_numeroBultos, p_peso, p_etiquetas, p_bultos, p_f_albaran))
            {
                return v_formulario.ShowDialog();
            }

        }

        /// <summary>
        /// Loads every carrier of the company as code and name pairs and shows them in a value
        /// list. Cancelling the list (null result) leaves the data untouched.
        /// </summary>
        private void botonGGMENVIO_Click(object sender, EventArgs e)
        {
            textoGGMENVIO_COD.Focus();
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
            
            if (v_transportista != null)
            {
                // Current is the ConfirmacionDatosEnvio assigned in the constructor.
                var datos = (ConfirmacionDatosEnvio) confirmacionDatosEnvioBindingSource.Current;
                datos.GGMENVIO_COD = v_transportista.COD;
                datos.GGMENVIO_DESCRIP = v_transportista.NOMBRE;
                // The vehicle is cleared because vehicles are looked up and validated per carrier
                // (DAME_GGVEHICULOS and EXISTE_GGVEHICULO_SN both take the carrier code), so a
                // vehicle kept from the old carrier could mismatch.
                datos.GGVEHICULO_COD = null;
                datos.GGVEHICULO_DESCRIP = null;
                // Siguiente of the carrier box is textoGGVEHICULO_COD, so focus moves on to the
                // vehicle.
                textoGGMENVIO_COD.Siguiente.Focus();
            } 
        }

        private void botonGGVEHICULO_Click(object sender, EventArgs e)
        {
            textoGGVEHICULO_COD.Focus();
            var datos = (ConfirmacionDatosEnvio) confirmacionDatosEnvioBindingSource.Current;

            // Vehicles are requested for the carrier currently in the bound data, which may be
            // empty.
            var v_listaVehiculos = UtilidadesBd.Ejecutar(conexion, p_transaccion => 
                Bd.Cs_accspy_pkg.DAME_GGVEHICULOS(p_transaccion, datos.GGMENVIO_COD).ToArray());
            
            var listaDeValores = UtilidadesListaDeValores
                .ListaDeValores(v_listaVehiculos)
                .Titulo("Seleccione un vehículo")
                .Columna(x => x.Selector(p_tipo => p_tipo.COD).Titulo("Código").Ancho(45,UnidadAncho.PorcentajeEspacio))
                .Columna(x => x.Selector(p_tipo => p_tipo.DESCRIP).Titulo("Descripción").Estilo(EstiloColumna.RestoEspacio));

            // With no carrier chosen, an extra Transportista column shows which carrier each row
            // belongs to, and that carrier is copied back below when a row is picked.
            if (string.IsNullOrEmpty(datos.GGMENVIO_COD))
                listaDeValores = listaDeValores.Columna(x => x.Selector(p_tipo => p_tipo.GGMENVIO_COD).Titulo("Transportista").Ancho(30,UnidadAncho.PorcentajeEspacio));

			var v_ggvehiculo = UtilidadesListaDeValores.Mostrar(listaDeValores
				, conexion);
			if (v_ggvehiculo != null)
			{
                // Filling the carrier from the chosen vehicle, and fetching its description, keeps
                // carrier and vehicle consistent in the bound data.
                if (string.IsNullOrEmpty(datos.GGMENVIO_COD))
                {
                	datos.GGMENVIO_COD = v_ggvehiculo.GGMENVIO_COD;
                    var v_descripTransportista = UtilidadesBd.Ejecutar(conexion, p_transaccion => Bd.Cs_accspy_pkg.DAME_DESCRIP_TRANSPORTISTA(p_transaccion, v_ggvehiculo.GGMENVIO_COD));
                    datos.GGMENVIO_DESCRIP = v_descripTransportista;
                    
                }

				datos.GGVEHICULO_COD = v_ggvehiculo.COD;
				datos.GGVEHICULO_DESCRIP = v_ggvehiculo.DESCRIP;
				// Siguiente of the vehicle box is textoBultos.
				textoGGVEHICULO_COD.Siguiente.Focus();
			}
        }

        /// <summary>
        /// Passes false, so only the delivery note is printed, not the labels.
        /// </summary>
        private void botonContinuar_Click(object sender, EventArgs e)
        {
            try
            {
                // DialogResult is set only when the note was generated. On error or cancellation the
                // message is shown and the form stays open.
                if (GenerarAlbaran(false, impresorAlbaran))
                    DialogResult = DialogResult.OK;
            }
            catch (Exception Excepcion)
            {
                // Any failure from generation or printing lands here as a message. DialogResult
                // stays unset, so the user can correct the data and retry.
                CuadroMensaje.Abrir(this, String.Format(Mensajes.ErrorGenerandoAlbaran, Environment.NewLine, Excepcion.Message));
            }
        }

        /// <summary>
        /// Same as botonContinuar_Click except it passes true, so labels are also printed with
        /// impresorEtiqueta after the note.
        /// </summary>
        private void botonImprimir_Click(object sender, EventArgs e)
        {
            try
            {
                if (GenerarAlbaran(true, impresorAlbaran))
                    DialogResult = DialogResult.OK;
            }
            catch (Exception Excepcion)
            {
                CuadroMensaje.Abrir(this, String.Format(Mensajes.ErrorGenerandoAlbaran, Environment.NewLine, Excepcion.Message));
            }
        }

        /// <summary>
        /// An empty code is accepted. Otherwise EXISTE_GGMENVIO_SN must return "S"; any other value
        /// shows a message and sets Cancel, which keeps focus in the box.
        /// </summary>
        private void textoGGMENVIO_COD_Validating(object sender, CancelEventArgs e)
        {
            if (string.IsNullOrEmpty(textoGGMENVIO_COD.Text)) return;
            
            var transportistaOk = UtilidadesBd.Ejecutar(conexion, 
                p_transaccion => Bd.Cs_accspy_pkg.EXISTE_GGMENVIO_SN(p_transaccion, textoGGMENVIO_COD.Text) == "S");
            
            if(!transportistaOk)
            {
                CuadroMensaje.Abrir(this, "El transportista indicado no existe");
                e.Cancel = true;
            }
        }
        
        private void textoGGVEHICULO_COD_Validating(object sender, CancelEventArgs e)
        {
            // Skipped when either box is empty, because the existence check needs both the carrier
            // and the vehicle code.
            if (string.IsNullOrEmpty(textoGGMENVIO_COD.Text) || string.IsNullOrEmpty(textoGGVEHICULO_COD.Text)) return;
            
            var vehiculoOk = UtilidadesBd.Ejecutar(conexion, 
                p_transaccion => Bd.Cs_accspy_pkg.EXISTE_GGVEHICULO_SN(p_transaccion,textoGGMENVIO_COD.Text,textoGGVEHICULO_COD.Text) == "S");
            
            if(!vehiculoOk)
            {
                CuadroMensaje.Abrir(this, "El vehículo indicado no existe");
                e.Cancel = true;
            }
        }

        #region Métodos virtuals

        /// <summary>
        /// Virtual so a derived form can supply another ITareaGenerarAlbaran. The default builds a
        /// TareaGenerarAlbaran from these arguments, with the pallet type taken from the field read
        /// in the constructor.
        /// </summary>
        protected virtual ITareaGenerarAlbaran GeneradorAlbaran(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, IPedido p_pedido,
            string p_ggalbtip_cod, int? p_n_albaran, string p_gvpalletip_cod, string p_ggmenvio_cod, string p_ggvehiculo_cod ,int p_numeroBultos, 
            decimal p_peso,int p_etiquetas, FormularioSeleccionBulto.Bulto[] p_bultos, DateTime p_f_albaran)
        {
            return new TareaGenerarAlbaran(p_transaccion, p_empgrupo_cod, p_emp_cod, p_pedido, p_ggalbtip_cod, p_n_albaran, paramPDA_GVPALLETIP_COD,
                p_ggmenvio_cod, p_ggvehiculo_cod,p_numeroBultos,p_peso,p_etiquetas, p_bultos, p_f_albaran);
        }
        #endregion
        
        #region Métodos propios del formulario

        /// <summary>
        /// Generates the delivery note and then prints it. Printing runs in a second
        /// UtilidadesBd.Ejecutar call, so it starts only after the note has been returned from the
        /// first. p_imprimirEtiqueta decides whether labels are also printed. Returns false when
        /// the generation was cancelled.
        /// </summary>
        protected bool GenerarAlbaran(bool p_imprimirEtiqueta ,ImpresorDocumento<AlbaranVenta> p_impresorAlbaran)
        {
            AlbaranVenta v_albaran;
            // The bound values are copied to locals before the callback, so the task uses what the
            // form held at the moment of the click.
            var datos = (ConfirmacionDatosEnvio) confirmacionDatosEnvioBindingSource.Current;
            var v_ggmenvio_cod = datos.GGMENVIO_COD;
            var v_ggvehiculo_cod = datos.GGVEHICULO_COD;
            var v_numeroBultos = datos.Bultos;
            var v_peso = datos.Peso;
            var v_etiquetas = datos.Etiquetas;
            var v_bultos = bultos;

            try
            {
                v_albaran = UtilidadesBd.Ejecutar(conexion, p_transaccion =>
                {
                    var v_tareaGenerarAlbaran = GeneradorAlbaran(
                        p_transaccion,
                        empresa.Grupo.Codigo,
                        empresa.Codigo,
                        pedido,
                        ggalbtip_cod,
                        n_albaran,
                        paramPDA_GVPALLETIP_COD,
                        v_ggmenvio_cod,
                        v_ggvehiculo_cod,
                        v_numeroBultos,
                        v_peso,
                        v_etiquetas,
                        v_bultos,
                        f_albaran);

                    // Runs the generation task through ProgresoTarea. A Cancelada result becomes
                    // TareaCancelada, which leaves the Ejecutar call and is caught below.
                    var v_resultado = ProgresoTarea.Ejecutar(v_tareaGenerarAlbaran);

                    if (v_resultado == ResultadoTarea.Cancelada)
                        throw new TareaCancelada();
                    
                    // This check runs after generation and inside the same callback, so it sees
                    // the order as the task left it.
                    if (Bd.Cs_accspy_pkg.TIENE_LINEAS_PENDIENTES_SN(p_transaccion,empresa.Grupo.Codigo,empresa.Codigo,"V", pedido.Tipo, pedido.Numero) == "S")
                    {
                        var v_param = Bd.Param_pkg.DAME_PARAM_EMP(p_transaccion,empresa.Grupo.Codigo,empresa.Codigo,"PDA_PREGUNTA_GGPEDLIN_HIST_SN",null);
                        // An empty or missing parameter counts as "N", so the question is not
                        // asked.
                        if (string.IsNullOrEmpty(v_param)) v_param = "N";

                        if (v_param == "S")
                        {
                            var v_paramDef = Bd.Param_pkg.DAME_PARAM_EMP(p_transaccion,empresa.Grupo.Codigo,empresa.Codigo,"PDA_PREGUNTA_GGPEDLIN_HIST_DEF",null);
                            if (string.IsNullOrEmpty(v_paramDef)) v_paramDef = "N";

                            // Picks the default answer: "S" gives 1 (Si), anything else gives 2
                            // (No). For example, an unset default parameter becomes "N" and the
                            // dialog defaults to No.
                            var v_defecto = v_paramDef == "S" ? 1 : 2;
                        
                            var v_resultadoCuadro = CuadroMensaje.Abrir(this,"Quedan líneas pendientes de entregar. ¿Desea dejarlas históricas?",v_defecto,new[] { "Si", "No" });

                            // Only the answer Si marks the order as historical, using the same
                            // transaction as the generation.
                            if (v_resultadoCuadro == 1)
                                Bd.Cs_accspy_pkg.PON_GGPEDCAB_HIST_S(p_transaccion,empresa.Grupo.Codigo,empresa.Codigo,"V", pedido.Tipo, pedido.Numero);
                        }
                    }

                    // The generated note is returned from the callback into v_albaran.
                    return v_tareaGenerarAlbaran.Albaran;
                });

                // Printing starts only after the first Ejecutar call has returned the note. The
                // note always prints before the labels.
                UtilidadesBd.Ejecutar(conexion, p_transaccion => 
                {
                    p_impresorAlbaran.Invoke(p_transaccion, empresa.Grupo.Codigo, empresa.Codigo, v_albaran);
                    if(p_imprimirEtiqueta)
                        impresorEtiqueta.Invoke(p_transaccion, empresa.Grupo.Codigo, empresa.Codigo, v_albaran);
                });
            }
            catch (TareaCancelada)
            {
                // Returns false without the success message. Since nothing is thrown, the button
                // handler's catch does not run.
                CuadroMensaje.Abrir(this, Mensajes.GeneracionCancelada);
                // The method stops here, so the success message below is not shown.
                return false;
            }

            // Reached only when both Ejecutar calls completed. The message shows the note's type
            // and number.
            CuadroMensaje.Abrir(this, string.Format(Mensajes.AlbaranGenerado, v_albaran.Tipo, v_albaran.Numero));
            return true;
        }
        #endregion
        
        /// <summary>
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the binding source created in InitializeComponent. The base class
            // then disposes the rest of the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms
        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido del método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.panel1 = new Dalrazo.Windows.Forms.Marco();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.textoGGVEHICULO_COD = new Dalrazo.Windows.Forms.CuadroTexto();
            this.textoBultos = new Dalrazo.Windows.Forms.CuadroTexto();
            this.textoPeso = new Dalrazo.Windows.Forms.CuadroTexto();
            this.textoEtiquetas = new Dalrazo.Windows.Forms.CuadroTexto();
            this.botonContinuar = new Dalrazo.Windows.Forms.Boton();
            this.textoGGMENVIO_COD = new Dalrazo.Windows.Forms.CuadroTexto();
            this.textoGGVEHICULO_DESCRIP = new Dalrazo.Windows.Forms.EtiquetaTexto();
            this.label1 = new System.Windows.Forms.Label();
            this.botonGGMENVIO = new Dalrazo.Windows.Forms.BotonSeleccion();
            this.label4 = new System.Windows.Forms.Label();
            this.etiquetaGGMENVIO_DESCRIP = new Dalrazo.Windows.Forms.EtiquetaTexto();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.botonGGVEHICULO = new Dalrazo.Windows.Forms.BotonSeleccion();
            this.botonImprimir = new Dalrazo.Windows.Forms.Boton();
            this.confirmacionDatosEnvioBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.marco1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.confirmacionDatosEnvioBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // marco1
            // 
            this.marco1.Controls.Add(this.panel1);
            this.marco1.Text = "Datos envío y etiquetas";
            this.marco1.Controls.SetChildIndex(this.panel1, 0);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Location = new System.Drawing.Point(10, 42);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(211, 235);
            this.panel1.TabIndex = 13;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.textoGGVEHICULO_COD, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.textoGGMENVIO_COD, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.textoGGVEHICULO_DESCRIP, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.textoEtiquetas, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.botonGGMENVIO, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.textoBultos, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.textoPeso, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.etiquetaGGMENVIO_DESCRIP, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.botonGGVEHICULO, 2, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(7, 25);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 8;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(198, 204);
            this.tableLayoutPanel1.TabIndex = 13;
            // 
            // textoGGVEHICULO_COD
            // 
            this.textoGGVEHICULO_COD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textoGGVEHICULO_COD.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.confirmacionDatosEnvioBindingSource, "GGVEHICULO_COD", true));
            this.textoGGVEHICULO_COD.Location = new System.Drawing.Point(80, 47);
            this.textoGGVEHICULO_COD.Name = "textoGGVEHICULO_COD";
            this.textoGGVEHICULO_COD.Siguiente = this.textoBultos;
            this.textoGGVEHICULO_COD.Size = new System.Drawing.Size(90, 20);
            this.textoGGVEHICULO_COD.TabIndex = 17;
            this.textoGGVEHICULO_COD.Validating += new System.ComponentModel.CancelEventHandler(this.textoGGVEHICULO_COD_Validating);
            // 
            // textoBultos
            // 
            this.textoBultos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textoBultos.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.confirmacionDatosEnvioBindingSource, "Bultos", true));
            this.textoBultos.Location = new System.Drawing.Point(80, 91);
            this.textoBultos.Name = "textoBultos";
            this.textoBultos.Siguiente = this.textoPeso;
            this.textoBultos.Size = new System.Drawing.Size(90, 20);
            this.textoBultos.TabIndex = 6;
            this.textoBultos.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textoPeso
            // 
            this.textoPeso.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textoPeso.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.confirmacionDatosEnvioBindingSource, "Peso", true));
            this.textoPeso.Location = new System.Drawing.Point(80, 117);
            this.textoPeso.Name = "textoPeso";
            this.textoPeso.Siguiente = this.textoEtiquetas;
            this.textoPeso.Size = new System.Drawing.Size(90, 20);
            this.textoPeso.TabIndex = 8;
            this.textoPeso.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textoEtiquetas
            // 
            this.textoEtiquetas.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textoEtiquetas.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.confirmacionDatosEnvioBindingSource, "Etiquetas", true));
            this.textoEtiquetas.Location = new System.Drawing.Point(80, 143);
            this.textoEtiquetas.Name = "textoEtiquetas";
            this.textoEtiquetas.Siguiente = this.botonContinuar;
            this.textoEtiquetas.Size = new System.Drawing.Size(90, 20);
            this.textoEtiquetas.TabIndex = 10;
            this.textoEtiquetas.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // botonContinuar
            // 
            this.botonContinuar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.botonContinuar.Location = new System.Drawing.Point(113, 293);
            this.botonContinuar.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.botonContinuar.Name = "botonContinuar";
            this.botonContinuar.Size = new System.Drawing.Size(60, 23);
            this.botonContinuar.TabIndex = 8;
            this.botonContinuar.Text = "&Continuar";
            this.botonContinuar.Click += new System.EventHandler(this.botonContinuar_Click);
            // 
            // textoGGMENVIO_COD
            // 
            this.textoGGMENVIO_COD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textoGGMENVIO_COD.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.confirmacionDatosEnvioBindingSource, "GGMENVIO_COD", true));
            this.textoGGMENVIO_COD.Location = new System.Drawing.Point(80, 3);
            this.textoGGMENVIO_COD.Name = "textoGGMENVIO_COD";
            this.textoGGMENVIO_COD.Siguiente = this.textoGGVEHICULO_COD;
            this.textoGGMENVIO_COD.Size = new System.Drawing.Size(90, 20);
            this.textoGGMENVIO_COD.TabIndex = 16;
            this.textoGGMENVIO_COD.Validating += new System.ComponentModel.CancelEventHandler(this.textoGGMENVIO_COD_Validating);
            // 
            // textoGGVEHICULO_DESCRIP
            // 
            this.textoGGVEHICULO_DESCRIP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textoGGVEHICULO_DESCRIP.AutoEllipsis = true;
            this.tableLayoutPanel1.SetColumnSpan(this.textoGGVEHICULO_DESCRIP, 3);
            this.textoGGVEHICULO_DESCRIP.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.confirmacionDatosEnvioBindingSource, "GGVEHICULO_DESCRIP", true));
            this.textoGGVEHICULO_DESCRIP.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.textoGGVEHICULO_DESCRIP.Location = new System.Drawing.Point(3, 70);
            this.textoGGVEHICULO_DESCRIP.Name = "textoGGVEHICULO_DESCRIP";
            this.textoGGVEHICULO_DESCRIP.Size = new System.Drawing.Size(192, 18);
            this.textoGGVEHICULO_DESCRIP.TabIndex = 15;
            this.textoGGVEHICULO_DESCRIP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Transportista:";
            // 
            // botonGGMENVIO
            // 
            this.botonGGMENVIO.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.botonGGMENVIO.Location = new System.Drawing.Point(176, 4);
            this.botonGGMENVIO.Name = "botonGGMENVIO";
            this.botonGGMENVIO.Size = new System.Drawing.Size(19, 18);
            this.botonGGMENVIO.TabIndex = 11;
            this.botonGGMENVIO.Text = "...";
            this.botonGGMENVIO.Click += new System.EventHandler(this.botonGGMENVIO_Click);
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label4.Location = new System.Drawing.Point(3, 146);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(54, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Etiquetas:";
            // 
            // etiquetaGGMENVIO_DESCRIP
            // 
            this.etiquetaGGMENVIO_DESCRIP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.etiquetaGGMENVIO_DESCRIP.AutoEllipsis = true;
            this.tableLayoutPanel1.SetColumnSpan(this.etiquetaGGMENVIO_DESCRIP, 3);
            this.etiquetaGGMENVIO_DESCRIP.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.confirmacionDatosEnvioBindingSource, "GGMENVIO_DESCRIP", true));
            this.etiquetaGGMENVIO_DESCRIP.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.etiquetaGGMENVIO_DESCRIP.Location = new System.Drawing.Point(3, 26);
            this.etiquetaGGMENVIO_DESCRIP.Name = "etiquetaGGMENVIO_DESCRIP";
            this.etiquetaGGMENVIO_DESCRIP.Size = new System.Drawing.Size(192, 18);
            this.etiquetaGGMENVIO_DESCRIP.TabIndex = 12;
            this.etiquetaGGMENVIO_DESCRIP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(3, 120);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(34, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Peso:";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(3, 94);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Bultos:";
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label6.Location = new System.Drawing.Point(3, 50);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 13);
            this.label6.TabIndex = 13;
            this.label6.Text = "Vehículo:";
            // 
            // botonGGVEHICULO
            // 
            this.botonGGVEHICULO.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.botonGGVEHICULO.Location = new System.Drawing.Point(176, 48);
            this.botonGGVEHICULO.Name = "botonGGVEHICULO";
            this.botonGGVEHICULO.Size = new System.Drawing.Size(19, 18);
            this.botonGGVEHICULO.TabIndex = 14;
            this.botonGGVEHICULO.Text = "...";
            this.botonGGVEHICULO.Click += new System.EventHandler(this.botonGGVEHICULO_Click);
            // 
            // botonImprimir
            // 
            this.botonImprimir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.botonImprimir.Location = new System.Drawing.Point(176, 293);
            this.botonImprimir.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.botonImprimir.Name = "botonImprimir";
            this.botonImprimir.Size = new System.Drawing.Size(60, 23);
            this.botonImprimir.TabIndex = 7;
            this.botonImprimir.Text = "&Imprimir";
            this.botonImprimir.Click += new System.EventHandler(this.botonImprimir_Click);
            // 
            // confirmacionDatosEnvioBindingSource
            // 
            this.confirmacionDatosEnvioBindingSource.DataSource = typeof(Dalrazo.Rf.Expedicion.ConfirmacionDatosEnvio);
            // 
            // FormularioConfirmacionDatosEnvio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.botonContinuar);
            this.Controls.Add(this.botonImprimir);
            this.Name = "FormularioConfirmacionDatosEnvio";
            this.Text = "Datos envío y etiquetas";
            this.Controls.SetChildIndex(this.marco1, 0);
            this.Controls.SetChildIndex(this.botonImprimir, 0);
            this.Controls.SetChildIndex(this.botonContinuar, 0);
            this.marco1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.confirmacionDatosEnvioBindingSource)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
