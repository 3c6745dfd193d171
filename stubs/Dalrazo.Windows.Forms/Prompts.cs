// Stand-in for the framework's prompt texts (Dalrazo.Windows.Forms.Prompts): the texts of a screen
// format are read from the database and set on the items registered under their names.
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Dalrazo.Bd40;
using Dalrazo.Datos;

namespace Dalrazo.Windows.Forms
{
    public class Prompts : Component
    {
        private readonly Dictionary<string, Control> items = new Dictionary<string, Control>();

        public string Formato { get; set; }

        public void SetItem(Control p_control, string p_item)
        {
            this.items[p_item] = p_control;
        }

        /// <summary>
        /// Sets the text of every registered item that has a text in the format; the others keep
        /// theirs.
        /// </summary>
        public void ActualizarPrompts(IContexto p_contexto)
        {
            using (IDbCommand v_comando = Sql.Comando(p_contexto.Transaccion, "SELECT item, texto FROM erp.prompt WHERE formato = @p0", this.Formato))
            using (IDataReader v_lector = v_comando.ExecuteReader())
                while (v_lector.Read())
                {
                    Control v_control;
                    if (this.items.TryGetValue(v_lector.GetString(0), out v_control))
                        v_control.Text = v_lector.GetString(1);
                }
        }
    }
}
