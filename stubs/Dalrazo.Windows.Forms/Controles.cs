// Stand-in for the framework's Windows Forms controls (Dalrazo.Windows.Forms): plain controls with the
// few members the module's screens use.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dalrazo.Windows.Forms
{
    /// <summary>
    /// Titled frame that holds a screen's content.
    /// </summary>
    public class Marco : GroupBox
    {
    }

    public class Boton : Button
    {
    }

    /// <summary>
    /// Small button that opens a list or a picker.
    /// </summary>
    public class BotonSeleccion : Button
    {
    }

    public class EtiquetaTexto : Label
    {
    }

    public class Tabla : DataGridView
    {
    }

    /// <summary>
    /// Text box in which Enter moves the focus to Siguiente.
    /// </summary>
    public class CuadroTexto : TextBox
    {
        public Control Siguiente { get; set; }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter && this.Siguiente != null)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                this.Siguiente.Focus();
            }
        }
    }

    public enum Style
    {
        Normal,
        Valor
    }

    /// <summary>
    /// Gives a control the look of its style: values are shown in bold.
    /// </summary>
    public class StyleExtender : Component
    {
        public StyleExtender(IContainer p_contenedor)
        {
            p_contenedor.Add(this);
        }

        public void SetStyle(Control p_control, Style p_estilo)
        {
            if (p_estilo == Style.Valor)
                p_control.Font = new Font(p_control.Font, FontStyle.Bold);
        }
    }
}
