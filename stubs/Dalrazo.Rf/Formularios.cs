// Stand-in for the framework's base form, message box, progress dialog and print callback (Dalrazo.Rf).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Dalrazo.Datos.Logica;
using Dalrazo.Windows.Forms;

namespace Dalrazo.Rf
{
    public class FormularioBase : Form
    {
        protected Marco marco1;

        public FormularioBase()
            : this(null, null)
        {
        }

        public FormularioBase(Image p_icono)
            : this(null, p_icono)
        {
        }

        public FormularioBase(Form p_propietario, Image p_icono)
        {
            this.Icono = p_icono;
            this.Owner = p_propietario;
            // The title frame takes the form (the handheld's screen, as the screens are designed) but for
            // a bottom strip where the screens put their buttons.
            this.ClientSize = new Size(240, 320);
            this.marco1 = new Marco();
            this.marco1.SetBounds(0, 0, this.ClientSize.Width, this.ClientSize.Height - 30);
            this.marco1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.marco1.Name = "marco1";
            this.Controls.Add(this.marco1);
        }

        public Image Icono { get; private set; }

        /// <summary>
        /// Mono's simple bindings do not follow INotifyPropertyChanged: each binding to a binding
        /// source re-reads its value when the source reports a changed item.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (Binding v_enlace in Controles(this).SelectMany(p_control => p_control.DataBindings.Cast<Binding>()))
            {
                BindingSource v_fuente = v_enlace.DataSource as BindingSource;
                if (v_fuente != null)
                    v_fuente.ListChanged += (s, a) => { if (a.ListChangedType == ListChangedType.ItemChanged) v_enlace.ReadValue(); };
            }
        }

        private static IEnumerable<Control> Controles(Control p_control)
        {
            return p_control.Controls.Cast<Control>().SelectMany(p_hijo => new[] { p_hijo }.Concat(Controles(p_hijo)));
        }
    }

    /// <summary>
    /// Modal message box over the calling form.
    /// </summary>
    public static class CuadroMensaje
    {
        public static void Abrir(Form p_formulario, string p_mensaje)
        {
            Abrir(p_formulario, p_mensaje, BotonCuadroMensaje.Aceptar);
        }

        /// <summary>
        /// Answers the button pressed: OK for Aceptar, Yes or No for YesNo.
        /// </summary>
        public static DialogResult Abrir(Form p_formulario, string p_mensaje, BotonCuadroMensaje p_botones)
        {
            if (p_botones == BotonCuadroMensaje.YesNo)
                return Mostrar(p_formulario, p_mensaje, 1, new[] { "Sí", "No" }) == 1 ? DialogResult.Yes : DialogResult.No;
            Mostrar(p_formulario, p_mensaje, 1, new[] { "Aceptar" });
            return DialogResult.OK;
        }

        /// <summary>
        /// Answers the position (from 1) of the button pressed, or 0 when the box is closed without
        /// one; p_botonPorDefecto is the button that has the focus and that Enter presses.
        /// </summary>
        public static int Abrir(Form p_formulario, string p_mensaje, int p_botonPorDefecto, params string[] p_botones)
        {
            return Mostrar(p_formulario, p_mensaje, p_botonPorDefecto, p_botones);
        }

        private static int Mostrar(Form p_formulario, string p_mensaje, int p_botonPorDefecto, string[] p_botones)
        {
            using (Form v_cuadro = new Form())
            {
                int v_respuesta = 0;
                v_cuadro.Text = p_formulario != null ? p_formulario.Text : "";
                v_cuadro.StartPosition = FormStartPosition.CenterParent;
                v_cuadro.ClientSize = new Size(240, 140);
                v_cuadro.ControlBox = false;
                FlowLayoutPanel v_botones = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
                for (int i = p_botones.Length; i >= 1; i--)
                {
                    int v_indice = i;
                    Button v_boton = new Button { Text = p_botones[i - 1], AutoSize = true };
                    v_boton.Click += (s, e) => { v_respuesta = v_indice; v_cuadro.Close(); };
                    v_botones.Controls.Add(v_boton);
                    if (i == p_botonPorDefecto)
                    {
                        v_cuadro.AcceptButton = v_boton;
                        v_cuadro.Shown += (s, e) => v_boton.Focus();
                    }
                }
                v_cuadro.Controls.Add(new Label { Text = p_mensaje, Dock = DockStyle.Fill, Padding = new Padding(6) });
                v_cuadro.Controls.Add(v_botones);
                v_cuadro.ShowDialog(p_formulario != null && p_formulario.Visible ? p_formulario : null);
                return v_respuesta;
            }
        }
    }

    public enum ResultadoTarea
    {
        Completada,
        Cancelada
    }

    /// <summary>
    /// Modal dialog that runs a task on a background thread and shows its progress notices.
    /// </summary>
    public static class ProgresoTarea
    {
        /// <summary>
        /// The task works on the caller's open transaction and cannot be interrupted safely, so
        /// Cancelar (or closing the dialog) only waits for it to end and then answers Cancelada; the
        /// caller rolls back. An exception thrown by the task is rethrown once the dialog closed.
        /// </summary>
        public static ResultadoTarea Ejecutar(ITarea p_tarea)
        {
            bool v_cancelada = false, v_terminada = false;
            ExceptionDispatchInfo v_error = null;
            using (Form v_dialogo = new Form())
            {
                Label v_mensaje = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
                Button v_cancelar = new Button { Text = "Cancelar", Dock = DockStyle.Bottom };
                v_dialogo.Text = "Procesando";
                v_dialogo.ClientSize = new Size(220, 90);
                v_dialogo.ControlBox = false;
                v_dialogo.StartPosition = FormStartPosition.CenterParent;
                v_dialogo.Controls.Add(v_mensaje);
                v_dialogo.Controls.Add(v_cancelar);
                v_cancelar.Click += (s, e) => v_dialogo.Close();
                v_dialogo.FormClosing += (s, e) =>
                {
                    if (v_terminada) return;
                    // Closing before the end is a cancel request: the dialog stays until the task ends.
                    e.Cancel = v_cancelada = true;
                    v_cancelar.Enabled = false;
                    v_mensaje.Text = "Cancelando...";
                };
                DelegadoInformarProgreso v_informar = (s, a) => v_dialogo.BeginInvoke(new Action(() => { if (!v_cancelada) v_mensaje.Text = a.Mensaje; }));
                p_tarea.InformarProgreso += v_informar;
                v_dialogo.Shown += (s, e) => new Thread(() =>
                {
                    try { p_tarea.Ejecutar(); }
                    catch (Exception v_excepcion) { v_error = ExceptionDispatchInfo.Capture(v_excepcion); }
                    v_dialogo.BeginInvoke(new Action(() => { v_terminada = true; v_dialogo.Close(); }));
                }) { IsBackground = true }.Start();
                v_dialogo.ShowDialog();
                p_tarea.InformarProgreso -= v_informar;
            }
            if (v_error != null) v_error.Throw();
            return v_cancelada ? ResultadoTarea.Cancelada : ResultadoTarea.Completada;
        }
    }

    public delegate void ImpresorDocumento<in T>(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, T p_documento);
}
