// Stand-in for the framework's message buttons and date dialog (Dalrazo.Windows.Forms).
using System;
using System.Windows.Forms;

namespace Dalrazo.Windows.Forms
{
    public enum BotonCuadroMensaje
    {
        Aceptar,
        Ok = Aceptar,
        YesNo
    }

    public class FormularioFecha : Form
    {
        public static DialogResult Abrir(ref DateTime p_fecha, DateTime p_minimo, DateTime p_maximo)
        {
            throw new NotImplementedException("issue 5");
        }
    }
}
