/*
 * Runs a handheld dispatch screen for sale orders, built on the shared order-preparation form. The
 * constructor reads company parameters once into fields, and those fields decide line colours,
 * stock checks, the package screen and whether the note-date panel is shown. While an order is
 * open, each prepared line goes through a location-detail dialog, and its prepared quantity can
 * then be put into a package. Packages build up in a list that is emptied whenever the order
 * changes. On confirmation that list drives a shipping-data dialog or direct delivery-note
 * generation. Generation optionally marks the remaining lines and then hands the new note to the
 * print routines.
 */
using Dalrazo.Rf.Componentes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dalrazo.Datos;
using Dalrazo.Datos.Entidades;
using Dalrazo.Rf.PreparacionAlbaran;
using Dalrazo.Impresion;
using Dalrazo.Rf.Objetos;
using Dalrazo.Windows.Forms;
using UtilidadesBd = Dalrazo.Datos.Dac.UtilidadesBd;
namespace Dalrazo.Rf.Expedicion
{
    /// <summary>
    /// Declares the company parameters the form depends on. Some are read once in the constructor;
    /// others are read at the moment they are needed, such as the history question when the note is
    /// generated or the print options when printing.
    /// </summary>
    [ParametrosNecesarios(
         "PDA_UNIDAD2_SN"
        ,"PDA_PANTALLA_BULTOS"
        ,"PDA_EXPEDICION_NO_DISPO_SN"
        ,"PDA_ALBARANES_OPCION"
        ,"PDA_ALBARANES_IMPRESORA"
        ,"SGA_IMPRIMIR_ALB_CONFIRMAR"
        ,"PDA_GGCLIPR_OBSTIP"
        ,"PDA_CONTROL_EXISTENCIAS_SN"
        ,"PDA_EXPED_PREGUNTA_ENVIO_INI"
        ,"PDA_PREGUNTA_GGPEDLIN_HIST_SN"
        ,"PDA_PREGUNTA_GGPEDLIN_HIST_DEF"
        ,"PDA_GVPALLETIP_COD"
        ,"PDA_EXPEDICION_INDICAR_FECHA"
    )]
    public class FormularioExpedicion
        : FormularioPreparacionAlbaran
    {
        #region Campos

        /// <summary>
        /// Cached parameter values. Each boolean is true only when the stored value is exactly "S",
        /// so an empty or missing value reads as false.
        /// </summary>
        private bool paramPDA_UNIDAD2_SN;
        private bool paramPDA_PANTALLA_BULTOS;
        private bool paramPDA_EXPEDICION_NO_DISPO_SN;
        private string paramPDA_GGCLIPR_OBSTIP;
        private bool paramPDA_CONTROL_EXISTENCIAS_SN;
        private string paramPDA_GVPALLETIP_COD;

        /// <summary>
        /// Kept as the raw string, not a boolean, because the date panel is hidden only when the
        /// value is exactly "N"; any other value shows it.
        /// </summary>
        private string paramPDA_EXPEDICION_INDICAR_FECHA;
        #endregion

        /// <summary>
        /// Packages for the current order, one entry per package number and article code.
        /// TrasCambiarPedido creates the list, TrasPrepararLinea appends to it or adds quantities,
        /// and Confirmar and AbrirConfirmacionDatosEnvio read it.
        /// </summary>
        private List<FormularioSeleccionBulto.Bulto> bultos;

        /// <summary>
        /// Date of the delivery note to generate. It is changed only through CambiarFecha, so the
        /// visible label always matches it.
        /// </summary>
        private DateTime f_albaran;

        public DateTime F_albaran
        {
            get
            {
                return this.f_albaran;
            }
        }
        private Dalrazo.Windows.Forms.Prompts prompts;
        private System.Windows.Forms.TableLayoutPanel panelFecha;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label textoFecha;
        private Dalrazo.Windows.Forms.BotonSeleccion botonFecha;
        private Dalrazo.Windows.Forms.StyleExtender styleExtender1;
        private System.ComponentModel.IContainer components = null;

        #region Constructores
        /// <summary>
        /// Builds only the controls and loads no parameters. InitializeComponent already adds
        /// panelFecha to panelPedido as its last step, so the Contains check normally finds it and
        /// skips the extra add.
        /// </summary>
        protected FormularioExpedicion()
        {
            InitializeComponent();
            if (!panelPedido.Controls.Contains(this.panelFecha))
                this.InicializarPanelFecha();
        }

        private void InicializarPanelFecha()
        {
            this.panelPedido.Controls.Add(this.panelFecha, 0, 0);
        }

        /// <summary>
        /// Same as the full constructor, with the note date set to the current day.
        /// </summary>
        public FormularioExpedicion
            (
            string p_nombre,
            Image p_icono,
            IConector p_conector,
            IEmpresa p_empresa
            )
            : this(p_nombre, p_icono, p_conector, p_empresa, DateTime.Today)
        {
        }

        public FormularioExpedicion
            (
            string p_nombre,
            Image p_icono,
            IConector p_conector,
            IEmpresa p_empresa,
            DateTime p_f_albaran
            )
            : base(p_nombre, p_icono, p_conector, p_empresa)
        {
            // InitializeComponent must run before CambiarFecha, because CambiarFecha writes into
            // textoFecha, which is created there.
            InitializeComponent();

            this.CambiarFecha(p_f_albaran);

            // All seven parameters are read in a single Ejecutar call and returned as one
            // anonymous object; the fields are then filled from it. Three of the calls pass an
            // extra S or N value along with the name. The flag fields compare the value with "S",
            // while the obstip, pallet-type and date values are kept as strings.
            var parametros = p_conector.Ejecutar
                (
                    c =>
                        new
                        {
                            PDA_UNIDAD2_SN = UtilidadesParametroDalrazo.ObtenerParametroDalrazo(c, "PDA_UNIDAD2_SN", p_empresa).Valor == "S"
                           ,PDA_PANTALLA_BULTOS = UtilidadesParametroDalrazo.ObtenerParametroDalrazo(c, "PDA_PANTALLA_BULTOS", p_empresa).Valor == "S"
                           ,PDA_EXPEDICION_NO_DISPO_SN = UtilidadesParametroDalrazo.ObtenerParametroDalrazo(c, "PDA_EXPEDICION_NO_DISPO_SN", p_empresa).Valor == "S"
                            ,PDA_GGCLIPR_OBSTIP = UtilidadesParametroDalrazo.ObtenerParametroDalrazo(c, "PDA_GGCLIPR_OBSTIP", p_empresa).Valor
                            ,PDA_CONTROL_EXISTENCIAS_SN = UtilidadesParametroDalrazo.ObtenerParametroDalrazo(c, "PDA_CONTROL_EXISTENCIAS_SN", p_empresa, "S").Valor == "S"
                            ,PDA_GVPALLETIP_COD = UtilidadesParametroDalrazo.ObtenerParametroDalrazo(c, "PDA_GVPALLETIP_COD", p_empresa, "S").Valor
                            ,PDA_EXPEDICION_INDICAR_FECHA = UtilidadesParametroDalrazo.ObtenerParametroDalrazo(c, "PDA_EXPEDICION_INDICAR_FECHA", p_empresa, "N").Valor
                        }
                );
            this.paramPDA_UNIDAD2_SN = parametros.PDA_UNIDAD2_SN;
            this.paramPDA_PANTALLA_BULTOS = parametros.PDA_PANTALLA_BULTOS;
            this.paramPDA_EXPEDICION_NO_DISPO_SN = parametros.PDA_EXPEDICION_NO_DISPO_SN;
            this.paramPDA_GGCLIPR_OBSTIP = parametros.PDA_GGCLIPR_OBSTIP;
            this.paramPDA_CONTROL_EXISTENCIAS_SN = parametros.PDA_CONTROL_EXISTENCIAS_SN;
            this.paramPDA_GVPALLETIP_COD = parametros.PDA_GVPALLETIP_COD;
            this.paramPDA_EXPEDICION_INDICAR_FECHA = parametros.PDA_EXPEDICION_INDICAR_FECHA;


            
            // Loads the prompt texts for the "PDA_EXPEDICION" format set in InitializeComponent.
            // This needs its own context from the connector.
            p_conector.Ejecutar
            (
                contexto =>
                {
                    this.prompts.ActualizarPrompts(contexto);
                }
            );

            // The date panel is hidden only for an exact "N". An empty or unexpected value leaves
            // it visible.
            this.panelFecha.Visible = parametros.PDA_EXPEDICION_INDICAR_FECHA != "N";
            this.panelPedido.Controls.Add(this.panelFecha, 0, 0);
        }
        #endregion

        #region Métodos
        /// <summary>
        /// Any exception while loading the order is written to the trace and turned into a null
        /// return. Callers therefore receive null for a missing or unreadable order instead of an
        /// exception.
        /// </summary>
        protected override IPedido ObtenerPedido(string p_ggpedtip_cod, int p_n_pedido)
        {
            PedidoVenta v_pedidoVenta = null;
            try
            {
                v_pedidoVenta = PedidoVenta.Obtener
                    (
                        this.Conector,
                        this.Empresa,
                        p_ggpedtip_cod,
                        p_n_pedido
                    );
            }
            catch (Exception excepcion)
            {
                System.Diagnostics.Trace.WriteLine(String.Format("Error al obtener el pedido {0}/{1}: {2}", p_ggpedtip_cod, p_n_pedido, excepcion.Message));
                v_pedidoVenta = null;
            }
            return v_pedidoVenta;
        }

        /// <summary>
        /// After the base handling, an existing note is assumed when the type is non-empty or a
        /// number is present. Example: type "" with a null number means no note, so the date resets
        /// to today and the button is enabled. With a type or number, the button is disabled and
        /// the date is read from the database. The ".Value" call throws if that lookup returns no
        /// date.
        /// </summary>
        protected override void CambiarAlbaran(string p_ggalbtip_cod, int? p_n_albaran)
        {
            base.CambiarAlbaran(p_ggalbtip_cod, p_n_albaran);

            bool v_existeAlbaran = 
                !string.IsNullOrEmpty(p_ggalbtip_cod)
                || p_n_albaran.HasValue;
            this.botonFecha.Enabled = !v_existeAlbaran;
            if (v_existeAlbaran)
            {
                DateTime v_f_albaran = UtilidadesBd.Ejecutar
                    (
                        this.Conector.Conexion,
                        p_transaccion => Bd.Cs_accspy_pkg.DAME_FECHA_ALBARAN
                            (
                                p_transaccion,
                                this.Empresa.Grupo.Codigo,
                                this.Empresa.Codigo,
                                "V",
                                p_ggalbtip_cod,
                                p_n_albaran
                            ).Value
                    );
                this.CambiarFecha(v_f_albaran);
            }
            else
            {
                this.CambiarFecha(DateTime.Today);
            }
        }

        /// <summary>
        /// The package list belongs to a single order. Clearing it before the base handling runs
        /// keeps packages from the previous order out of Confirmar.
        /// </summary>
        protected override void TrasCambiarPedido()
        {
            this.bultos = new List<FormularioSeleccionBulto.Bulto>();
            base.TrasCambiarPedido();
        }

        /// <summary>
        /// Special colouring applies only to sale-order lines and only when the not-available
        /// parameter is on; otherwise the base colour is used. Example: available 0 gives the
        /// not-available colour. Available 5 with 4 pending and 3 prepared gives 5 &lt; 7, so the
        /// short-stock colour. Available 10 with the same amounts is transparent.
        /// </summary>
        protected override Color ObtenerColorLinea(ILineaPedido p_linea)
        {
            LineaPedidoVenta v_linea = p_linea as LineaPedidoVenta;

            if (v_linea == null
                || !this.paramPDA_EXPEDICION_NO_DISPO_SN)
            {
                return base.ObtenerColorLinea(p_linea);
            }
            else
            {
                Color v_colorNoDisponible = Color.FromArgb(234, 86, 86),
                    v_colorSinPendienteDisponible = Color.FromArgb(255, 216, 0),
                    v_colorCompletable = Color.FromArgb(215, 255, 142);

                if (v_linea.CantidadDisponible <= 0)
                {
                    return v_colorNoDisponible;
                }
                else if (v_linea.CantidadDisponible < (v_linea.CantidadPendiente + v_linea.CantidadPreparada))
                {
                    return v_colorSinPendienteDisponible;
                }
                else
                {
                    return Color.Transparent;
                }
            }
        }

        /// <summary>
        /// Abre el formulario de confirmación de la línea.
        /// </summary>
        protected override bool PrepararLinea(ILineaPedido p_linea)
        {
            // The line's current location detail is passed by ref, so the dialog starts from what
            // was already prepared. Only on OK is the edited detail written back, by casting to
            // LineaPedido, which the line must be. TrasPrepararLinea then receives the sum of
            // CantidadPreparada over all locations. Example: 3 + 2 gives 5. Cancel leaves the line
            // unchanged.
            DetalleUbicaciones v_detalles = p_linea.DetalleUbicaciones;
            bool v_resultado = this.AbrirDetalleUbicaciones
                (
                    p_linea.Articulo,
                    p_linea.Almacen,
                    p_linea.CantidadPendiente,
                    p_linea.CantidadPendiente2,
                    null,
                    ref v_detalles
                ) == DialogResult.OK;

            if (v_resultado)
            {
                ((LineaPedido)p_linea).DetalleUbicaciones = v_detalles;
                this.TrasPrepararLinea(p_linea, v_detalles.Sum(p_detalle => p_detalle.CantidadPreparada));
            }
            return v_resultado;
        }

        /// <summary>
        /// Same flow as the single-argument overload, except that the given identifiers are
        /// forwarded to the location dialog instead of null.
        /// </summary>
        protected override bool PrepararLinea(ILineaPedido p_linea, IdentificadorAplicacion[] p_identificadores)
        {
            DetalleUbicaciones v_detalles = p_linea.DetalleUbicaciones;
            bool v_resultado = this.AbrirDetalleUbicaciones
                (
                    p_linea.Articulo,
                    p_linea.Almacen,
                    p_linea.CantidadPendiente,
                    p_linea.CantidadPendiente2,
                    p_identificadores,
                    ref v_detalles
                ) == DialogResult.OK;

            if (v_resultado)
            {
                ((LineaPedido)p_linea).DetalleUbicaciones = v_detalles;
                this.TrasPrepararLinea(p_linea, v_detalles.Sum(p_detalle => p_detalle.CantidadPreparada));
            }
            return v_resultado;
        }

        /// <summary>
        /// The second unit is enabled in the dialog only when the parameter is on and the article
        /// has a non-empty SegundaUnidad. The returned DialogResult is what both PrepararLinea
        /// overloads test against OK.
        /// </summary>
        private DialogResult AbrirDetalleUbicaciones(Articulo p_articulo, Almacen p_almacen, Cantidad p_cantidadPendiente, Cantidad? p_cantidadPendiente2, IdentificadorAplicacion[] p_identificadores, ref DetalleUbicaciones p_detalles)
        {
            return FormularioExpedicionDetalleUbicaciones.Abrir
                (
                    this.Conector,
                    this.Icono,
                    p_articulo,
                    p_cantidadPendiente,
                    p_cantidadPendiente2,
                    ref p_detalles,
                    this.paramPDA_UNIDAD2_SN && !String.IsNullOrEmpty(p_articulo.SegundaUnidad),
                    p_identificadores
                );
        }

        /// <summary>
        /// Passes straight away when stock control is off or the prepared amount does not exceed
        /// the available amount. Otherwise the database is asked, using the text in
        /// textoReferencia. Example: 12 prepared against 10 available with an "S" answer is
        /// rejected with the formatted message. Any other answer is traced and accepted, with a
        /// null message.
        /// </summary>
        protected override bool ValidarCantidadPreparada(Cantidad p_cantidadPreparada, Cantidad p_cantidadDisponible, string p_unidad, out string p_mensaje)
        {
            if (this.paramPDA_CONTROL_EXISTENCIAS_SN
                && p_cantidadPreparada > p_cantidadDisponible)
            {
                string v_pda_control_existencias = UtilidadesBd.Ejecutar
                    (
                        this.Conector.Conexion,
                        p_transaccion => Bd.Cs_accspy_pkg.CONTROL_EXISTENCIAS_SN(p_transaccion, this.Empresa.Grupo.Codigo, this.textoReferencia.Text)
                    );
                if (v_pda_control_existencias == "S")
                {
                    p_mensaje = String.Format
                        (
                            Mensajes.ErrorCantidadPreparadaSuperaDisponible,
                            p_cantidadPreparada,
                            p_cantidadDisponible,
                            Environment.NewLine
                        );
                    return false;
                }
                else
                {
                    Trace.WriteLine("********Control existencias: " + v_pda_control_existencias);
                    p_mensaje = null;
                    return true;
                }
            }
            else
            {
                p_mensaje = null;
                return true;
            }
        }

        /// <summary>
        /// The package dialog starts from the configured pallet type and may change it by ref and
        /// return a package number. When the dialog is not OK, or the package screen is off, no
        /// package is recorded, but the base step still runs below.
        /// </summary>
        protected override bool TrasPrepararLinea(ILineaPedido p_linea, decimal p_cantidadPreparada)
        {
            string v_gvpalletip_cod = this.paramPDA_GVPALLETIP_COD;
            DialogResult v_resultado;
            int? v_n_bulto = null;

            if (this.paramPDA_PANTALLA_BULTOS)
            {
                v_resultado = FormularioSeleccionBulto.Abrir
                    (
                        this.Icono,
                        this.Conector.Conexion,
                        Empresa.Grupo.Codigo,
                        Empresa.Codigo,
                        this.bultos.ToArray(),
                        Pedido,
                        p_linea,
                        ref v_gvpalletip_cod,
                        out v_n_bulto
                    );
                if (v_resultado == DialogResult.OK)
                {
                    if (v_n_bulto.HasValue)
                    {
                        // A prepared quantity joins an existing entry only when both the package
                        // number and the article code match. Example: package 3 already holds 5 of
                        // an article, and preparing 2 more of it raises C_uni1 to 7. A different
                        // article in package 3 gets its own entry.
                        FormularioSeleccionBulto.Bulto v_bulto = this.bultos.Where
                            (
                                p_bulto => p_bulto.N_bulto == v_n_bulto
                                    && p_bulto.Gaart_cod == p_linea.Articulo.Codigo
                            ).FirstOrDefault();
                        if (v_bulto != null)
                            v_bulto.C_uni1 += p_cantidadPreparada;
                        else
                        {
                            v_bulto = new FormularioSeleccionBulto.Bulto(v_n_bulto, v_gvpalletip_cod, p_linea.Articulo.Codigo, p_linea.Articulo.Descripcion, p_cantidadPreparada, p_linea);
                            this.bultos.Add(v_bulto);
                        }
                    }
                    else if (!string.IsNullOrEmpty(v_gvpalletip_cod))
                    {
                        // With no number chosen but a pallet type present, the next number is the
                        // highest in use plus one. Example: packages 1 and 4 give 5. On an empty
                        // list Max over nullable values yields null, so the result is 0 + 1 = 1.
                        v_n_bulto = this.bultos.Max(p_bultos => p_bultos.N_bulto).GetValueOrDefault(0) + 1;
                        FormularioSeleccionBulto.Bulto v_bulto = new FormularioSeleccionBulto.Bulto(v_n_bulto, v_gvpalletip_cod, p_linea.Articulo.Codigo, p_linea.Articulo.Descripcion, p_cantidadPreparada, p_linea);
                        this.bultos.Add(v_bulto);
                    }
                }
            }
            // The base step runs whatever the package dialog returned, so cancelling the package
            // choice does not undo the line preparation.
            return base.TrasPrepararLinea(p_linea, p_cantidadPreparada);
        }
        /// <summary>
        /// Refuses to confirm until the shared order check says the order can be delivered, and
        /// shows a message to the operator.
        /// </summary>
        protected override bool Confirmar()
        {
            if (!UtilidadesPedido.PuedeEntregarse(Pedido))
            {
                CuadroMensaje.Abrir(this, "Debe preparar el pedido antes de confirmarlo.");
                return false;
            }

            // Snapshot of the packages, used both for the shipping-data query and for the package
            // count.
            FormularioSeleccionBulto.Bulto[] v_bultos = this.bultos.ToArray();
            var v_confirmacion = UtilidadesBd.Ejecutar
                (
                    this.Conector.Conexion,
                    p_transaccion => ConfirmacionDatosEnvio.Obtener
                        (
                            p_transaccion,
                            Empresa.Grupo.Codigo,
                            Empresa.Codigo,
                            Pedido,
                            this.Ggalbtip_cod,
                            this.N_albaran,
                            v_bultos
                        )
                );
            string v_ggmenvio_cod = v_confirmacion.GGMENVIO_COD;
            string v_ggvehiculo_cod = v_confirmacion.GGVEHICULO_COD;
            // Counts distinct pallet-type and number pairs, because one package can hold several
            // articles. Example: entries (P,1,A), (P,1,B) and (P,2,A) count as 2 packages.
            int v_numeroBultos = v_bultos.Select(p_bulto => new { p_bulto.Gvpalletip_cod, p_bulto.N_bulto }).Distinct().Count();
            decimal v_peso = v_confirmacion.Peso;
            int v_etiquetas = v_confirmacion.Etiquetas;
            // With the package screen on, the operator reviews the shipping data in a dialog.
            // Otherwise the package count is set to 0 and the note is generated directly, with the
            // label flag false.
            if (paramPDA_PANTALLA_BULTOS)
                return this.AbrirConfirmacionDatosEnvio(v_ggmenvio_cod, v_ggvehiculo_cod, v_numeroBultos, v_peso, v_etiquetas, v_bultos);
            else
            {
                v_numeroBultos = 0;
                return this.GenerarAlbaran(v_ggmenvio_cod, v_ggvehiculo_cod, v_numeroBultos, v_peso, v_etiquetas, false, v_bultos);
            }
        }

        /// <summary>
        /// Passes ImprimirAlbaran and ImprimirEtiqueta as callbacks so the dialog can print, along
        /// with a fresh copy of the package list and the chosen note date. Confirmation succeeds
        /// only when the dialog returns OK.
        /// </summary>
        protected virtual bool AbrirConfirmacionDatosEnvio(string p_ggmenvio_cod, string p_ggvehiculo_cod, int p_numeroBultos, decimal p_peso, int p_etiquetas, FormularioSeleccionBulto.Bulto[] p_bultos)
        {
            return FormularioConfirmacionDatosEnvio.Abrir
                (
                    this.Icono,
                    this.Conector.Conexion,
                    this.Empresa,
                    this.Pedido,
                    this.Ggalbtip_cod,
                    this.N_albaran,
                    this.ImprimirAlbaran,
                    this.ImprimirEtiqueta,
                    p_ggmenvio_cod,
                    p_ggvehiculo_cod,
                    p_numeroBultos,
                    p_peso,
                    p_etiquetas,
                    this.bultos.ToArray(),
                    f_albaran
                ) == DialogResult.OK;
        }

        /// <summary>
        /// Overridable factory for the generation task. GenerarAlbaran calls it inside its database
        /// call, so the task receives that call's transaction.
        /// </summary>
        protected virtual ITareaGenerarAlbaran GeneradorAlbaran
            (
            IDbTransaction p_transaccion,
            string p_empgrupo_cod,
            string p_emp_cod,
            IPedido p_pedido,
            string p_ggalbtip_cod,
            int? p_n_albaran,
            string p_gvpalletip_cod,
            string p_ggmenvio_cod,
            string p_ggvehiculo_cod,
            int p_numeroBultos,
            decimal p_peso,
            int p_etiquetas,
            FormularioSeleccionBulto.Bulto[] p_bultos,
            DateTime p_f_albaran
            )
        {
            return new TareaGenerarAlbaran
                (
                    p_transaccion,
                    p_empgrupo_cod,
                    p_emp_cod,
                    p_pedido,
                    p_ggalbtip_cod,
                    p_n_albaran,
                    this.paramPDA_GVPALLETIP_COD,
                    p_ggmenvio_cod,
                    p_ggvehiculo_cod,
                    p_numeroBultos,
                    p_peso,
                    p_etiquetas,
                    p_bultos,
                    p_f_albaran
                );
        }

        /// <summary>
        /// Generation and the handling of remaining lines share one database call; printing follows
        /// in a second one. A cancelled task ends with a message and false. Other exceptions are
        /// not caught here and reach the caller.
        /// </summary>
        private bool GenerarAlbaran(string p_ggmenvio_cod, string p_ggvehiculo_cod, int p_numeroBultos, decimal p_peso, int p_etiquetas, bool p_imprimirEtiqueta, FormularioSeleccionBulto.Bulto[] p_bultos)
        {
            AlbaranVenta v_albaran;
            try
            {
                v_albaran = UtilidadesBd.Ejecutar
                    (
                        this.Conector.Conexion,
                        p_transaccion =>
                        {
                            ITareaGenerarAlbaran v_tarea = this.GeneradorAlbaran
                                (
                                    p_transaccion,
                                    Empresa.Grupo.Codigo,
                                    Empresa.Codigo,
                                    Pedido,
                                    this.Ggalbtip_cod,
                                    this.N_albaran,
                                    this.paramPDA_GVPALLETIP_COD,
                                    p_ggmenvio_cod,
                                    p_ggvehiculo_cod,
                                    p_numeroBultos,
                                    p_peso,
                                    p_etiquetas,
                                    p_bultos,
                                    this.f_albaran
                                );
                            // Throwing is how a cancelled progress task leaves the database
                            // lambda; the TareaCancelada catch below turns it into the
                            // cancellation message.
                            if (ProgresoTarea.Ejecutar(v_tarea) == ResultadoTarea.Cancelada)
                                throw new TareaCancelada();

                            // Checked after the note is generated, so that the lines it served no
                            // longer count as pending.
                            bool v_tienePendientes = Bd.Cs_accspy_pkg.TIENE_LINEAS_PENDIENTES_SN(p_transaccion, this.Empresa.Grupo.Codigo, this.Empresa.Codigo, "V", this.Pedido.Tipo, this.Pedido.Numero) == "S";
                            if (v_tienePendientes)
                            {
                                string v_pda_pregunta_ggpedlin_hist_sn = Bd.Param_pkg.DAME_PARAM_EMP
                                    (
                                        p_transaccion,
                                        this.Empresa.Grupo.Codigo,
                                        this.Empresa.Codigo,
                                        "PDA_PREGUNTA_GGPEDLIN_HIST_SN"
                                    );
                                // A missing or empty parameter is treated as "N", so the question
                                // is asked only when it is explicitly "S".
                                if (string.IsNullOrEmpty(v_pda_pregunta_ggpedlin_hist_sn))
                                    v_pda_pregunta_ggpedlin_hist_sn = "N";
                                if (v_pda_pregunta_ggpedlin_hist_sn == "S")
                                {
                                    string v_pda_pregunta_ggpedlin_hist_def = Bd.Param_pkg.DAME_PARAM_EMP
                                        (
                                            p_transaccion,
                                            this.Empresa.Grupo.Codigo,
                                            this.Empresa.Codigo,
                                            "PDA_PREGUNTA_GGPEDLIN_HIST_DEF"
                                        );
                                    if (string.IsNullOrEmpty(v_pda_pregunta_ggpedlin_hist_def))
                                        v_pda_pregunta_ggpedlin_hist_def = "N";

                                    // Passes 1 when the default parameter is "S", otherwise 2,
                                    // together with the Si/No labels. A reply of 1 marks the order
                                    // header through PON_GGPEDCAB_HIST_S inside the same
                                    // transaction.
                                    int v_boton = v_pda_pregunta_ggpedlin_hist_def == "S"
                                        ? 1
                                        : 2;
                                    int v_respuestaHistorico = CuadroMensaje.Abrir
                                        (
                                            this,
                                            "Quedan líneas pendientes de entregar. ¿Desea dejarlas históricas?",
                                            v_boton,
                                            "Si",
                                            "No"
                                        );
                                    if (v_respuestaHistorico == 1)
                                    {
                                        Bd.Cs_accspy_pkg.PON_GGPEDCAB_HIST_S
                                            (
                                                p_transaccion,
                                                this.Empresa.Grupo.Codigo,
                                                this.Empresa.Codigo,
                                                "V",
                                                this.Pedido.Tipo,
                                                this.Pedido.Numero
                                            );
                                    }
                                }
                            }
                            // The generated note is the result of the first database call and is
                            // then handed to printing.
                            return v_tarea.Albaran;
                        }
                    );
                // Printing uses its own database call, made only after the generation call has
                // returned.
                UtilidadesBd.Ejecutar
                    (
                        this.Conector.Conexion,
                        p_transaccion =>
                        {
                            this.ImprimirAlbaran(p_transaccion, Empresa.Grupo.Codigo, Empresa.Codigo, v_albaran);
                        }
                    );
            }
            catch (TareaCancelada)
            {
                CuadroMensaje.Abrir(this, Mensajes.GeneracionCancelada);
                return false;
            }

            // Reached only after both database calls succeed; shows the new note's type and
            // number.
            CuadroMensaje.Abrir
                (
                    this,
                    String.Format
                        (
                            Mensajes.AlbaranGenerado,
                            v_albaran.Tipo,
                            v_albaran.Numero
                        )
                );
            return true;
        }

        /// <summary>
        /// A value of "P" asks the operator, "S" prints without asking, and any other value,
        /// including empty, returns without printing. The print option and printer are then read as
        /// company parameters and sent to the default print controller.
        /// </summary>
        public virtual void ImprimirAlbaran(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, Albaran p_albaran)
        {
            string v_sga_imprimir_alb_confirmar = Bd.Param_pkg.DAME_PARAM_EMP(p_transaccion, p_empgrupo_cod, p_emp_cod, "SGA_IMPRIMIR_ALB_CONFIRMAR");
            bool v_imprimirAlbaran;
            if (v_sga_imprimir_alb_confirmar == "P")
                v_imprimirAlbaran = CuadroMensaje.Abrir(this, "¿Desea imprimir el albarán?", BotonCuadroMensaje.YesNo) == DialogResult.Yes;
            else
                v_imprimirAlbaran = v_sga_imprimir_alb_confirmar == "S";
            if (!v_imprimirAlbaran)
                    return;
       
            string v_albaranes_opcion = Bd.Param_pkg.DAME_PARAM_EMP(p_transaccion, p_empgrupo_cod, p_emp_cod, "PDA_ALBARANES_OPCION");
            string v_albaranes_impresora = Bd.Param_pkg.DAME_PARAM_EMP(p_transaccion, p_empgrupo_cod, p_emp_cod, "PDA_ALBARANES_IMPRESORA");

            DestinoImpresora v_destino = new DestinoImpresora(v_albaranes_impresora);
            var v_impresion = ControladorImpresion.Predeterminado(p_transaccion);

            UtilidadesImpresion.ImprimirAlbaran(v_impresion, p_transaccion, v_albaranes_opcion, p_empgrupo_cod, p_emp_cod, p_albaran.Tipo, p_albaran.Numero, v_destino);
        }

        /// <summary>
        /// Follows the same P/S rule as note printing, using the label parameters. The
        /// TrasImprimirEtiqueta hook runs only after a label print has been sent.
        /// </summary>
        public virtual void ImprimirEtiqueta(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, Albaran p_albaran)
        {
            string v_sga_imprimir_eti_confirmar = Bd.Param_pkg.DAME_PARAM_EMP(p_transaccion, p_empgrupo_cod, p_emp_cod, "SGA_IMPRIMIR_ETI_CONFIRMAR");
            bool v_imprimirEtiqueta;
            if (v_sga_imprimir_eti_confirmar == "P")
                v_imprimirEtiqueta = CuadroMensaje.Abrir(this, "¿Desea imprimir la etiqueta?", BotonCuadroMensaje.YesNo) == DialogResult.Yes;
            else
                v_imprimirEtiqueta = v_sga_imprimir_eti_confirmar == "S";
            if (!v_imprimirEtiqueta)
                return;


            string v_etiquetas_alb_opcion = Bd.Param_pkg.DAME_PARAM_EMP(p_transaccion, p_empgrupo_cod, p_emp_cod, "PDA_ETIQUETAS_ALB_OPCION");
            string v_etiquetas_alb_impresora = Bd.Param_pkg.DAME_PARAM_EMP(p_transaccion, p_empgrupo_cod, p_emp_cod, "PDA_ETIQUETAS_ALB_IMPRESORA");

            DestinoImpresora v_destino = new DestinoImpresora(v_etiquetas_alb_impresora);
            var v_impresion = ControladorImpresion.Predeterminado(p_transaccion);
            UtilidadesImpresion.ImprimirEtiqueta(v_impresion, p_transaccion, v_etiquetas_alb_opcion, p_empgrupo_cod, p_emp_cod, p_albaran.Tipo, p_albaran.Numero, v_destino);

            this.TrasImprimirEtiqueta(p_transaccion, p_empgrupo_cod, p_emp_cod, p_albaran);
        }

        /// <summary>
        /// Empty by default; subclasses can act after a label has been printed, in the same
        /// transaction.
        /// </summary>
        protected virtual void TrasImprimirEtiqueta(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, Albaran p_albaran)
        {
        }

        /// <summary>
        /// Maps each database row to an AlbaranPed. The ".Value" calls mean that a row with no note
        /// number or no date throws.
        /// </summary>
        protected override AlbaranPed[] ObtenerAlbaranesPedido(IPedido p_pedido)
        {
            return UtilidadesBd.Ejecutar
                (
                    this.Conector.Conexion,
                    p_transaccion =>
                        Bd.Cs_accspy_pkg.DAME_ALBARANES_PED(p_transaccion, this.Empresa.Grupo.Codigo, this.Empresa.Codigo, "V", p_pedido.Tipo, p_pedido.Numero)
                            .Select(p_registro => new AlbaranPed(p_registro.TIPO, p_registro.N_ALBARAN.Value, p_registro.ESTADO, p_registro.F_ALBARAN.Value))
                            .ToArray()
                );
        }

        /// <summary>
        /// Checks run in order: the order must exist, then it must still have pending lines, since
        /// an "N" answer gives the historic-order error. Any observation text for the configured
        /// type is then only shown to the operator and does not block. Finally the base validation
        /// decides.
        /// </summary>
        protected override bool ValidarPedido(string p_ggpedtip_cod, int p_n_pedido, out string p_mensaje)
        {
            bool v_existePedido = UtilidadesBd.Ejecutar
                (
                    this.Conector.Conexion,
                    p_transaccion =>
                        Bd.Cs_accspy_pkg.EXISTE_PEDIDO_SN
                            (
                                p_transaccion,
                                this.Empresa.Grupo.Codigo,
                                this.Empresa.Codigo,
                                "V",
                                p_ggpedtip_cod,
                                p_n_pedido
                            )
                ) == "S";
            if (!v_existePedido)
            {
                p_mensaje = String.Format
                    (
                        Recursos.ErrorPedidoNoEncontrado,
                        p_ggpedtip_cod,
                        p_n_pedido
                    );
                return false;
            }

            bool v_noTienePendientes = UtilidadesBd.Ejecutar
                (
                    this.Conector.Conexion,
                    p_transaccion =>
                        Bd.Cs_accspy_pkg.TIENE_LINEAS_PENDIENTES_SN
                            (
                                p_transaccion,
                                this.Empresa.Grupo.Codigo,
                                this.Empresa.Codigo,
                                "V",
                                p_ggpedtip_cod,
                                p_n_pedido
                            ) == "N"
                );
            if (v_noTienePendientes)
            {
                p_mensaje = Recursos.ErrorPedidoHistorico;
                return false;
            }

            string v_pda_ggclipr_obstip = UtilidadesBd.Ejecutar
                (
                    this.Conector.Conexion,
                    p_transaccion =>
                        Bd.Cs_accspy_pkg.DAME_OBSER_PEDIDO
                            (
                                p_transaccion,
                                this.Empresa.Grupo.Codigo,
                                this.Empresa.Codigo,
                                "V",
                                p_ggpedtip_cod,
                                p_n_pedido,
                                paramPDA_GGCLIPR_OBSTIP
                            )
                );
            if (!string.IsNullOrEmpty(v_pda_ggclipr_obstip))
                CuadroMensaje.Abrir(this, v_pda_ggclipr_obstip, BotonCuadroMensaje.Ok);
            return base.ValidarPedido(p_ggpedtip_cod, p_n_pedido, out p_mensaje);
        }

        /// <summary>
        /// A null served quantity from the database is read as 0.
        /// </summary>
        protected override decimal ObtenerCantidadServida(IContexto p_contexto, IEmpresa p_empresa, IPedido p_pedido, ILineaPedido p_linea)
        {
            return p_contexto.Cs_accspy_pkg.DAME_GGPEDLIN_C_SERV1(p_empresa.Grupo.Codigo, p_empresa.Codigo, "V", p_pedido.Tipo, p_pedido.Numero, p_linea.Numero).GetValueOrDefault(0m);
        }

        protected override void ModificarLinea(IContexto p_contexto, IEmpresa p_empresa, IPedido p_pedido, ILineaPedido p_linea, decimal p_nuevaCantidad)
        {
            p_contexto.Cs_accspy_pkg.ACTUALIZA_GGPEDLIN_C_UNI1(p_empresa.Grupo.Codigo, p_empresa.Codigo, "V", p_pedido.Tipo, p_pedido.Numero, p_linea.Numero, p_nuevaCantidad);
        }

        /// <summary>
        /// Runs only when the parameter is not "N"; otherwise the base check decides. The order's
        /// current shipping method and vehicle fill the dialog. Cancelling returns false. On OK the
        /// values are saved, and a failed save is only reported: true is still returned, so loading
        /// goes on.
        /// </summary>
        protected override bool AntesCargarPedido(string p_ggpedtip_cod, int p_n_pedido)
        {
            string v_pda_exped_pregunta_envio_ini =
                this.Conector.Ejecutar(p_contexto => Dalrazo.Datos.Entidades.UtilidadesParametroDalrazo.ObtenerParametroDalrazo(p_contexto, "PDA_EXPED_PREGUNTA_ENVIO_INI", this.Empresa, "N").Valor);
            if (v_pda_exped_pregunta_envio_ini == "N")
                return base.AntesCargarPedido(p_ggpedtip_cod, p_n_pedido);
            string v_ggmenvio_cod = null,
                v_ggvehiculo_cod = null;
            UtilidadesBd.Ejecutar
                (
                    this.Conector.Conexion,
                    p_transaccion =>
                        Bd.Cs_accspy_pkg.DAME_DATOS_ENVIO_PEDIDO
                            (
                                p_transaccion,
                                this.Empresa.Grupo.Codigo,
                                this.Empresa.Codigo,
                                "V",
                                p_ggpedtip_cod,
                                p_n_pedido,
                                out v_ggmenvio_cod,
                                out v_ggvehiculo_cod
                            )
                );
            if (FormularioDatosEnvio.Abrir(this.Icono, this.Conector.Conexion, this.Empresa, ref v_ggmenvio_cod, ref v_ggvehiculo_cod) == DialogResult.OK)
            {
                try
                {
                    UtilidadesBd.Ejecutar
                        (
                            this.Conector.Conexion,
                            p_transaccion =>
                                Bd.Cs_accspy_pkg.ACTUALIZA_DATOS_ENVIO_PEDIDO
                                (
                                    p_transaccion,
                                    this.Empresa.Grupo.Codigo,
                                    this.Empresa.Codigo,
                                    "V",
                                    p_ggpedtip_cod,
                                    p_n_pedido,
                                    v_ggmenvio_cod,
                                    v_ggvehiculo_cod
                                )
                        );
                }
                catch (Exception v_excepcion)
                {
                    CuadroMensaje.Abrir(this, String.Format("No se ha podido actualizar el pedido con la información del pedido:\n{0}", v_excepcion.Message));
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// The picker allows dates from today onward, with no upper limit. Cancelling keeps the
        /// current date. The button is disabled whenever an existing note is selected, so only new
        /// notes can change their date.
        /// </summary>
        private void botonFecha_Click(object sender, EventArgs e)
        {
            DateTime v_f_albaran = this.f_albaran;
            if (FormularioFecha.Abrir(ref v_f_albaran, DateTime.Today, DateTime.MaxValue) != System.Windows.Forms.DialogResult.OK)
                return;
            this.CambiarFecha(v_f_albaran);
        }
        #endregion

        /// <summary>
        /// Keeps the field and the label in step, showing day/month/four-digit year.
        /// </summary>
        private void CambiarFecha(DateTime p_f_albaran)
        {
            this.f_albaran = p_f_albaran;
            this.textoFecha.Text = p_f_albaran.ToString("dd/MM/yyyy");
        }

        #region Dispose
        /// <summary>
        /// Disposes the designer container, which also holds the style extender.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Diseñador
        /// <summary>
        /// Designer setup. It suspends the inherited panels' layout while it configures the
        /// three-column date panel, then places that panel in the first cell of panelPedido.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormularioExpedicion));
            this.prompts = new Dalrazo.Windows.Forms.Prompts();
            this.panelFecha = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.textoFecha = new System.Windows.Forms.Label();
            this.botonFecha = new Dalrazo.Windows.Forms.BotonSeleccion();
            this.styleExtender1 = new Dalrazo.Windows.Forms.StyleExtender(this.components);
            this.panel2.SuspendLayout();
            this.panelCantidadPreparada.SuspendLayout();
            this.marco1.SuspendLayout();
            this.SuspendLayout();
            // 
            // marco1
            // 
            resources.ApplyResources(this.marco1, "marco1");
            // 
            // prompts
            // 
            this.prompts.Formato = "PDA_EXPEDICION";
            // 
            // panelFecha
            // 
            this.panelFecha.AutoSize = true;
            this.panelFecha.ColumnCount = 3;
            this.panelFecha.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.panelFecha.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.panelFecha.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.panelFecha.Controls.Add(this.label3, 0, 0);
            this.panelFecha.Controls.Add(this.textoFecha, 1, 0);
            this.panelFecha.Controls.Add(this.botonFecha, 2, 0);
            this.panelFecha.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFecha.Location = new System.Drawing.Point(0, 0);
            this.panelFecha.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.panelFecha.Name = "panelFecha";
            this.panelFecha.RowCount = 1;
            this.panelFecha.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panelFecha.Size = new System.Drawing.Size(214, 21);
            this.panelFecha.TabIndex = 11;
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(0, 4);
            this.label3.Margin = new System.Windows.Forms.Padding(0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Fecha:";
            // 
            // textoFecha
            // 
            this.textoFecha.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textoFecha.Location = new System.Drawing.Point(40, 2);
            this.textoFecha.Margin = new System.Windows.Forms.Padding(0);
            this.textoFecha.Name = "textoFecha";
            this.textoFecha.Size = new System.Drawing.Size(87, 17);
            this.styleExtender1.SetStyle(this.textoFecha, Dalrazo.Windows.Forms.Style.Valor);
            this.textoFecha.TabIndex = 6;
            // 
            // botonFecha
            // 
            this.botonFecha.Location = new System.Drawing.Point(130, 0);
            this.botonFecha.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.botonFecha.Name = "botonFecha";
            this.botonFecha.Size = new System.Drawing.Size(21, 21);
            this.botonFecha.TabIndex = 8;
            this.botonFecha.Text = "button1";
            this.botonFecha.Click += new System.EventHandler(this.botonFecha_Click);
            // 
            // FormularioExpedicion
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.prompts.SetItem(this, "prompt90");
            this.Name = "FormularioExpedicion";
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panelCantidadPreparada.ResumeLayout(false);
            this.panelCantidadPreparada.PerformLayout();
            this.marco1.ResumeLayout(false);
            this.marco1.PerformLayout();
            this.ResumeLayout(false);
            this.panelPedido.Controls.Add(this.panelFecha, 0, 0);
        }
        #endregion
    }
}
