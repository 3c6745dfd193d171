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

    public static class CuadroMensaje
    {
        public static void Abrir(Form p_formulario, string p_mensaje)
        {
            throw new NotImplementedException("issue 5");
        }

        public static DialogResult Abrir(Form p_formulario, string p_mensaje, BotonCuadroMensaje p_botones)
        {
            throw new NotImplementedException("issue 5");
        }

        public static int Abrir(Form p_formulario, string p_mensaje, int p_botonPorDefecto, params string[] p_botones)
        {
            throw new NotImplementedException("issue 5");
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
