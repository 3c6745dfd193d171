/*
 * Shows a modal dialog for choosing locations and lots of an article during shipping, working on a
 * clone of the caller's details so they change only when the user confirms with OK. A lot read
 * from application identifiers with key "10" is handed to the form along with the full identifier
 * array. The form's constructors store the connector and decide whether to navigate straight to
 * the prepared quantity.
 */
namespace Dalrazo.Rf.Expedicion
{
    using Componentes;
    using Datos;
    using Datos.Entidades;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public partial class FormularioExpedicionDetalleUbicaciones : Dalrazo.Rf.PreparacionAlbaran.FormularioDetalleUbicaciones
    {
        private Dalrazo.Datos.IConector conector;
        /// <summary>
        /// Set when there is exactly one detail and no identifiers; the Load, Activated and
        /// VisibleChanged handlers then call NavegarACantidadPreparada.
        /// </summary>
        private bool navegarACantidadPreparadaAlAbrir;
        private Dalrazo.Windows.Forms.Prompts prompts;

        public static System.Windows.Forms.DialogResult Abrir(Dalrazo.Datos.IConector conector, Image icono, Dalrazo.Datos.Entidades.Articulo articulo, Dalrazo.Rf.Cantidad cantidadPendiente, Cantidad? cantidadPendiente2, ref DetalleUbicaciones detalles, bool mostrarSegundaUnidad, Dalrazo.Rf.Componentes.IdentificadorAplicacion[] identificadoresAplicacion)
        {
            // Edits go to this copy so a cancelled dialog leaves the caller's details untouched.
            DetalleUbicaciones ubicaciones = detalles.Clone();
            Lote lote = null;
            if (identificadoresAplicacion != null)
            {
                // SingleOrDefault throws if more than one identifier has key "10".
                IdentificadorAplicacion identificadorLote = identificadoresAplicacion.SingleOrDefault(ia => ia.Clave == "10");
                if (identificadorLote != null)
                    lote = Lote.Crear(identificadorLote.Valor);
            }
            using (FormularioExpedicionDetalleUbicaciones fdu = new FormularioExpedicionDetalleUbicaciones(conector, icono, ubicaciones, articulo, cantidadPendiente, cantidadPendiente2, null, lote, mostrarSegundaUnidad, identificadoresAplicacion))
            {
                System.Windows.Forms.DialogResult res = fdu.ShowDialog();
                // Only OK hands the edited copy back through the ref parameter; any other result
                // keeps the original.
                if (res == System.Windows.Forms.DialogResult.OK)
                    detalles = ubicaciones;
                return res;
            }
        }

        public FormularioExpedicionDetalleUbicaciones()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components = null;
    }
}
