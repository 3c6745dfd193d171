// Stand-in for the framework's list-of-values dialog (Dalrazo.Rf.Lov) and its fluent builder: a modal
// grid of records, one column per defined column, that answers the record chosen.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Dalrazo.Rf.Lov
{
    public enum EstiloColumna
    {
        Normal,
        DesplazamientoHorizontal,
        RestoEspacio
    }

    public enum UnidadAncho
    {
        Pixeles,
        PorcentajeEspacio
    }

    /// <summary>
    /// The records to choose from, the title and the columns shown.
    /// </summary>
    public class ListaDeValores<T>
    {
        internal ListaDeValores(T[] p_datos)
        {
            this.Datos = p_datos;
        }

        internal T[] Datos { get; private set; }
        internal string Cabecera { get; set; }
        internal readonly List<ColumnaListaDeValores<T>> Columnas = new List<ColumnaListaDeValores<T>>();
    }

    public class ColumnaListaDeValores<T>
    {
        internal Func<T, object> Valor { get; private set; }
        internal string Cabecera { get; private set; }
        internal EstiloColumna Forma { get; private set; }
        internal int? Anchura { get; private set; }
        internal UnidadAncho Unidad { get; private set; }

        public ColumnaListaDeValores<T> Selector<V>(Func<T, V> p_selector)
        {
            this.Valor = p_registro => p_selector(p_registro);
            return this;
        }

        public ColumnaListaDeValores<T> Titulo(string p_titulo)
        {
            this.Cabecera = p_titulo;
            return this;
        }

        public ColumnaListaDeValores<T> Estilo(EstiloColumna p_estilo)
        {
            this.Forma = p_estilo;
            return this;
        }

        public ColumnaListaDeValores<T> Ancho(int p_ancho, UnidadAncho p_unidad)
        {
            this.Anchura = p_ancho;
            this.Unidad = p_unidad;
            return this;
        }
    }

    public static class UtilidadesListaDeValores
    {
        public static ListaDeValores<T> ListaDeValores<T>(T[] p_datos)
        {
            return new ListaDeValores<T>(p_datos);
        }

        public static ListaDeValores<T> Titulo<T>(this ListaDeValores<T> p_lista, string p_titulo)
        {
            p_lista.Cabecera = p_titulo;
            return p_lista;
        }

        public static ListaDeValores<T> Columna<T>(this ListaDeValores<T> p_lista, Func<ColumnaListaDeValores<T>, ColumnaListaDeValores<T>> p_definicion)
        {
            p_lista.Columnas.Add(p_definicion(new ColumnaListaDeValores<T>()));
            return p_lista;
        }

        /// <summary>
        /// Shows the list modally and answers the record chosen (double-click, Enter, or Aceptar on
        /// the current row), or null when it is closed without a choice. The records are already
        /// read, so the connection is not used.
        /// </summary>
        public static T Mostrar<T>(ListaDeValores<T> p_lista, IDbConnection p_conexion) where T : class
        {
            using (FormularioListaDeValores v_formulario = new FormularioListaDeValores(p_lista.Cabecera))
            {
                // Percentages are of the grid's width; a RestoEspacio column takes what they leave.
                int v_resto = Math.Max(100 - p_lista.Columnas.Where(c => c.Anchura.HasValue && c.Unidad == UnidadAncho.PorcentajeEspacio).Sum(c => c.Anchura.Value), 10);
                foreach (ColumnaListaDeValores<T> v_columna in p_lista.Columnas)
                {
                    DataGridViewColumn v_celdas = new DataGridViewTextBoxColumn { HeaderText = v_columna.Cabecera, SortMode = DataGridViewColumnSortMode.NotSortable };
                    if (v_columna.Anchura.HasValue && v_columna.Unidad == UnidadAncho.Pixeles)
                        v_celdas.Width = v_columna.Anchura.Value;
                    else if (v_columna.Anchura.HasValue || v_columna.Forma == EstiloColumna.RestoEspacio)
                    {
                        v_celdas.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        v_celdas.FillWeight = v_columna.Anchura ?? v_resto;
                    }
                    else if (v_columna.Forma == EstiloColumna.DesplazamientoHorizontal)
                        v_celdas.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    v_formulario.Tabla.Columns.Add(v_celdas);
                }
                foreach (T v_registro in p_lista.Datos)
                {
                    int v_fila = v_formulario.Tabla.Rows.Add(p_lista.Columnas.Select(c => c.Valor(v_registro)).ToArray());
                    v_formulario.Tabla.Rows[v_fila].Tag = v_registro;
                }
                return v_formulario.ShowDialog() == DialogResult.OK ? (T)v_formulario.Tabla.CurrentRow.Tag : null;
            }
        }

        private class FormularioListaDeValores : Form
        {
            public readonly DataGridView Tabla = new DataGridView
            {
                Dock = DockStyle.Fill, ReadOnly = true, MultiSelect = false, RowHeadersVisible = false,
                AllowUserToAddRows = false, AllowUserToDeleteRows = false, AllowUserToResizeRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect
            };

            public FormularioListaDeValores(string p_titulo)
            {
                this.Text = p_titulo;
                this.ClientSize = new System.Drawing.Size(240, 280);
                this.StartPosition = FormStartPosition.CenterParent;
                FlowLayoutPanel v_botones = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
                Button v_cancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel };
                Button v_aceptar = new Button { Text = "Aceptar" };
                v_aceptar.Click += (s, e) => this.Elegir();
                v_botones.Controls.AddRange(new Control[] { v_cancelar, v_aceptar });
                this.CancelButton = v_cancelar;
                this.Tabla.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) this.Elegir(); };
                this.Controls.Add(this.Tabla);
                this.Controls.Add(v_botones);
            }

            // Enter chooses the current row (the grid would otherwise move to the next one).
            protected override bool ProcessCmdKey(ref Message p_mensaje, Keys p_tecla)
            {
                if (p_tecla != Keys.Enter) return base.ProcessCmdKey(ref p_mensaje, p_tecla);
                this.Elegir();
                return true;
            }

            private void Elegir()
            {
                if (this.Tabla.CurrentRow != null) this.DialogResult = DialogResult.OK;
            }
        }
    }
}
