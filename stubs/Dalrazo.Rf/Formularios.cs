// Stand-in for the framework's base form, message box, progress dialog and print callback (Dalrazo.Rf).
using System;
using System.Data;
using System.Drawing;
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
            this.marco1 = new Marco();
            this.marco1.Dock = DockStyle.Fill;
            this.marco1.Name = "marco1";
            this.Controls.Add(this.marco1);
        }

        public Image Icono { get; private set; }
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
        /// one; p_botonPorDefecto is the button that Enter presses.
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
                    if (i == p_botonPorDefecto) v_cuadro.AcceptButton = v_boton;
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

    public static class ProgresoTarea
    {
        public static ResultadoTarea Ejecutar(ITarea p_tarea)
        {
            throw new NotImplementedException("issue 5");
        }
    }

    public delegate void ImpresorDocumento<in T>(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, T p_documento);
}
