using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dalrazo.Datos;
using Dalrazo.Datos.Entidades;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dalrazo.Rf.Expedicion.Tests
{
    /// <summary>
    /// The database stand-in as the tests use it: the sample data reloaded before each test, a
    /// connector and the company of the sample data, and plain queries to check what was written.
    /// </summary>
    public abstract class Entorno : IDisposable
    {
        protected readonly NpgsqlConnection conexion;
        protected readonly IConector conector;
        protected readonly IEmpresa empresa = new Empresa("G1", "01");

        protected Entorno()
        {
            conexion = new NpgsqlConnection(Environment.GetEnvironmentVariable("DALRAZO_BD") ?? "Host=/tmp/dalrazo-bd;Username=dalrazo;Database=dalrazo");
            conexion.Open();
            string v_datos = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "bd", "datos.sql");
            Ejecutar(File.ReadAllText(v_datos));
            conector = new Conector(conexion);
        }

        public void Dispose()
        {
            conexion.Dispose();
        }

        protected void Ejecutar(string p_sql, params object[] p_valores)
        {
            using (NpgsqlCommand v_comando = Comando(p_sql, p_valores)) v_comando.ExecuteNonQuery();
        }

        protected object Valor(string p_sql, params object[] p_valores)
        {
            using (NpgsqlCommand v_comando = Comando(p_sql, p_valores)) return v_comando.ExecuteScalar();
        }

        /// <summary>
        /// Sets a parameter of the sample company.
        /// </summary>
        protected void Parametro(string p_nombre, string p_valor)
        {
            Ejecutar("DELETE FROM erp.param_emp WHERE nombre = @p0 AND emp_cod = '01'", p_nombre);
            Ejecutar("INSERT INTO erp.param_emp (empgrupo_cod, emp_cod, nombre, valor) VALUES ('G1', '01', @p0, @p1)", p_nombre, p_valor);
        }

        /// <summary>
        /// Holds PV/1's lines from a second connection, so a generation waits with its progress dialog
        /// shown until the connection is closed.
        /// </summary>
        protected NpgsqlConnection Bloquea()
        {
            NpgsqlConnection v_conexion = new NpgsqlConnection(conexion.ConnectionString);
            v_conexion.Open();
            using (NpgsqlCommand v_comando = new NpgsqlCommand("SELECT 1 FROM erp.ggpedlin WHERE ped_id = 1 FOR UPDATE", v_conexion, v_conexion.BeginTransaction())) v_comando.ExecuteNonQuery();
            return v_conexion;
        }

        private NpgsqlCommand Comando(string p_sql, object[] p_valores)
        {
            NpgsqlCommand v_comando = new NpgsqlCommand(p_sql, conexion);
            for (int i = 0; i < p_valores.Length; i++) v_comando.Parameters.AddWithValue("p" + i, p_valores[i] ?? DBNull.Value);
            return v_comando;
        }
    }

    /// <summary>
    /// Answers the dialogs a test opens, as a user would: each step acts on the next new modal form
    /// that is shown (a message box, a list, a dialog).
    /// A dialog leaves the open forms as soon as it closes, while its loop still runs: the form below
    /// then shows for a moment, and it is the form whose step opened that dialog. A form whose step
    /// has not returned yet takes no other step, so the next one waits for the form it is meant for.
    /// </summary>
    public sealed class Guion : IDisposable
    {
        private readonly Queue<Action<Form>> pasos;
        private readonly Timer reloj = new Timer { Interval = 5 };
        private Form ultimo;
        private readonly HashSet<Form> ocupados = new HashSet<Form>();
        public readonly List<string> Mensajes = new List<string>();

        private DateTime ultimoPaso = DateTime.Now;
        private Exception error;

        public Guion(params Action<Form>[] p_pasos)
        {
            pasos = new Queue<Action<Form>>(p_pasos);
            reloj.Tick += (s, e) =>
            {
                Form v_formulario = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
                // A step that failed, or a dialog nobody answers, closes every form so the test ends.
                if (v_formulario != null && (error != null || DateTime.Now - ultimoPaso > TimeSpan.FromSeconds(30)))
                {
                    error = error ?? new TimeoutException("Diálogo sin respuesta: " + Textos(v_formulario));
                    foreach (Form v_abierto in Application.OpenForms.Cast<Form>().Reverse().ToArray()) v_abierto.Close();
                    return;
                }
                if (v_formulario == null || v_formulario == ultimo || ocupados.Contains(v_formulario) || pasos.Count == 0) return;
                ultimo = v_formulario;
                ocupados.Add(v_formulario);
                ultimoPaso = DateTime.Now;
                Mensajes.Add(Textos(v_formulario));
                Action<Form> v_paso = pasos.Dequeue();
                v_formulario.BeginInvoke(new Action(() =>
                {
                    try { v_paso(v_formulario); }
                    catch (Exception v_excepcion) { error = v_excepcion; }
                    finally { ocupados.Remove(v_formulario); }
                }));
            };
            reloj.Start();
        }

        public bool Terminado { get { return pasos.Count == 0; } }

        /// <summary>
        /// Fails the test when a step failed or a dialog was left unanswered.
        /// </summary>
        public void Dispose()
        {
            reloj.Dispose();
            if (error != null) throw new InvalidOperationException("Guion: " + error.Message, error);
        }

        /// <summary>
        /// Clicks the button whose text or name is given.
        /// </summary>
        public static void Pulsar(Form p_formulario, string p_boton)
        {
            Buscar<Button>(p_formulario).First(b => b.Text == p_boton || b.Name == p_boton).PerformClick();
        }

        public static Action<Form> Pulsa(string p_boton)
        {
            return f => Pulsar(f, p_boton);
        }

        /// <summary>
        /// Types into the box and presses Enter, which moves on to the next field (checking this one).
        /// </summary>
        public static void Teclea(Form p_formulario, string p_cuadro, string p_texto)
        {
            Dalrazo.Windows.Forms.CuadroTexto v_cuadro = Buscar<Dalrazo.Windows.Forms.CuadroTexto>(p_formulario).First(c => c.Name == p_cuadro);
            v_cuadro.Focus();
            v_cuadro.Text = p_texto;
            v_cuadro.Siguiente.Focus();
        }

        /// <summary>
        /// Makes current the grid row whose cell in that column shows the value.
        /// </summary>
        public static void Marca(DataGridView p_tabla, int p_columna, string p_valor)
        {
            p_tabla.CurrentCell = p_tabla.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells[p_columna].Value) == p_valor).Cells[0];
        }

        /// <summary>
        /// In a list, chooses the row whose first cell shows the value.
        /// </summary>
        public static Action<Form> Elige(string p_valor)
        {
            return f => { Marca(Buscar<DataGridView>(f).First(), 0, p_valor); Pulsar(f, "Aceptar"); };
        }

        public static IEnumerable<T> Buscar<T>(Control p_control) where T : Control
        {
            foreach (Control v_hijo in p_control.Controls)
            {
                if (v_hijo is T) yield return (T)v_hijo;
                foreach (T v_nieto in Buscar<T>(v_hijo)) yield return v_nieto;
            }
        }

        private static string Textos(Form p_formulario)
        {
            return string.Join(" | ", new[] { p_formulario.Text }.Concat(Buscar<Label>(p_formulario).Select(l => l.Text)));
        }
    }
}
