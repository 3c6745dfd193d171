// Stand-in for the framework's message buttons and date dialog (Dalrazo.Windows.Forms).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dalrazo.Windows.Forms
{
    public enum BotonCuadroMensaje
    {
        Aceptar,
        Ok = Aceptar,
        YesNo
    }

    /// <summary>
    /// Modal dialog to pick a date between two bounds.
    /// </summary>
    public class FormularioFecha : Form
    {
        private readonly DateTimePicker selector = new DateTimePicker { Format = DateTimePickerFormat.Short, Dock = DockStyle.Top };

        private FormularioFecha(DateTime p_fecha, DateTime p_minimo, DateTime p_maximo)
        {
            this.Text = "Fecha";
            this.ClientSize = new Size(200, 70);
            this.StartPosition = FormStartPosition.CenterParent;
            // The picker takes neither DateTime.MinValue nor MaxValue: the bounds are clamped to its own.
            this.selector.MaxDate = Limitar(p_maximo, DateTimePicker.MinimumDateTime, DateTimePicker.MaximumDateTime);
            this.selector.MinDate = Limitar(p_minimo, DateTimePicker.MinimumDateTime, this.selector.MaxDate);
            this.selector.Value = Limitar(p_fecha, this.selector.MinDate, this.selector.MaxDate);
            FlowLayoutPanel v_botones = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            Button v_cancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel };
            Button v_aceptar = new Button { Text = "Aceptar", DialogResult = DialogResult.OK };
            v_botones.Controls.AddRange(new Control[] { v_cancelar, v_aceptar });
            this.AcceptButton = v_aceptar;
            this.CancelButton = v_cancelar;
            this.Controls.Add(this.selector);
            this.Controls.Add(v_botones);
        }

        /// <summary>
        /// OK sets p_fecha to the day chosen; any other answer leaves it unchanged.
        /// </summary>
        public static DialogResult Abrir(ref DateTime p_fecha, DateTime p_minimo, DateTime p_maximo)
        {
            using (FormularioFecha v_formulario = new FormularioFecha(p_fecha, p_minimo, p_maximo))
            {
                DialogResult v_resultado = v_formulario.ShowDialog();
                if (v_resultado == DialogResult.OK) p_fecha = v_formulario.selector.Value.Date;
                return v_resultado;
            }
        }

        private static DateTime Limitar(DateTime p_fecha, DateTime p_minimo, DateTime p_maximo)
        {
            return p_fecha < p_minimo ? p_minimo : p_fecha > p_maximo ? p_maximo : p_fecha;
        }
    }
}
