namespace Dalrazo.Rf.Expedicion
{
    using System;
    using System.Drawing;
    using Datos;
    using Datos.Entidades;
    using System.Linq;
    using Dalrazo.Rf.Componentes;

    partial class FormularioExpedicionDetalleUbicaciones
    {
        
        public FormularioExpedicionDetalleUbicaciones(IConector conector, Image icono, DetalleUbicaciones detalleUbicaciones, Articulo articulo, Cantidad cantidadPendiente, Cantidad? cantidadPendiente2, Ubicacion ubicacion, Lote lote, bool mostrarSegundaUnidad)
            :
                base(conector, icono, detalleUbicaciones, articulo, cantidadPendiente, cantidadPendiente2, ubicacion, lote, mostrarSegundaUnidad)
        {
            this.InitializeComponent();

            this.conector = conector;
            this.navegarACantidadPreparadaAlAbrir = detalleUbicaciones.Count == 1;
            conector.Ejecutar((IContexto contexto) => prompts.ActualizarPrompts(contexto));
        }

        public FormularioExpedicionDetalleUbicaciones(IConector conector, Image icono, DetalleUbicaciones detalleUbicaciones, Articulo articulo, Cantidad cantidadPendiente, Cantidad? cantidadPendiente2, Ubicacion ubicacion, Lote lote, bool mostrarSegundaUnidad, IdentificadorAplicacion[] identificadoresAplicacion)
            :
                base(conector, icono, detalleUbicaciones, articulo, cantidadPendiente, cantidadPendiente2, ubicacion, lote, mostrarSegundaUnidad, identificadoresAplicacion)
        {
            this.InitializeComponent();

            this.conector = conector;
            if (identificadoresAplicacion != null)
            {

                IdentificadorAplicacion identificadorLote = identificadoresAplicacion.SingleOrDefault(ia => ia.Clave == "10");
                IdentificadorAplicacion identificadorCantidad = identificadoresAplicacion.SingleOrDefault(ia => ia.Clave == "37");

                Lote loteLeido = null;
                if (identificadorLote != null)
                    loteLeido = Lote.Crear(identificadorLote.Valor);


                Cantidad? cantidad = null;
                if (identificadorCantidad != null) { 
                     cantidad = new Cantidad(Convert.ToDecimal(identificadorCantidad.Valor));
                }
                

                bool establecido = this.EstablecerUbicacionLote(null, loteLeido, cantidad);
                if (!establecido)
                    CuadroMensaje.Abrir(this, string.Format("No existe el lote {0}", loteLeido));
            }
            else
                this.navegarACantidadPreparadaAlAbrir = detalleUbicaciones.Count == 1;
            conector.Ejecutar((IContexto contexto) => prompts.ActualizarPrompts(contexto));
        }

        protected override IDetalleUbicacion CrearDetalleUbicaciones(Ubicacion ubicacion, Lote lote)
        {
            return null;
        }

        protected override bool ValidarCantidadPreparada(Cantidad cantidadPreparada, Cantidad cantidadDisponible, string unidad, out string mensaje)
        {
            bool lotesNegativos = this.conector.Ejecutar((IContexto contexto) => UtilidadesParametroDalrazo.ObtenerParametroDalrazo(contexto, "PDA_PERMITE_LOTES_NEGATIVOS").Valor == "S");
            if (!lotesNegativos)
            if (cantidadPreparada > cantidadDisponible)
            {
                mensaje = string.Format(Mensajes.ErrorCantidadPreparadaSuperaDisponible, cantidadPreparada, cantidadDisponible, unidad);
                return false;
            }
            mensaje = null;
            return true;
        }

        protected override bool CantidadPreparadaPorDefecto()
        {
            return false;
        }

        private void FormularioExpedicionDetalleUbicaciones_Load(object sender, EventArgs e)
        {
            if (this.navegarACantidadPreparadaAlAbrir)
                this.NavegarACantidadPreparada();
        }

        private void FormularioExpedicionDetalleUbicaciones_Activated(object sender, EventArgs e)
        {
            if (this.navegarACantidadPreparadaAlAbrir)
                this.NavegarACantidadPreparada();
        }

        private void FormularioExpedicionDetalleUbicaciones_VisibleChanged(object sender, EventArgs e)
        {
            if (this.navegarACantidadPreparadaAlAbrir)
                this.NavegarACantidadPreparada();
        }

        private void InitializeComponent()
        {
            this.prompts = new Dalrazo.Windows.Forms.Prompts();
            this.SuspendLayout();
            // 
            // prompts
            // 
            this.prompts.Formato = "PDA_EXP_UBICLOTES";
            // 
            // FormularioExpedicionDetalleUbicaciones
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.prompts.SetItem(this, "prompt90");
            this.Name = "FormularioExpedicionDetalleUbicaciones";
            this.Activated += new System.EventHandler(this.FormularioExpedicionDetalleUbicaciones_Activated);
            this.Load += new System.EventHandler(this.FormularioExpedicionDetalleUbicaciones_Load);
            this.VisibleChanged += new System.EventHandler(this.FormularioExpedicionDetalleUbicaciones_VisibleChanged);
            this.ResumeLayout(false);

        }
    }
}
