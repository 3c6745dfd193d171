/*
 * Shows a list of DetalleBulto rows (article code, description and quantity) in a read-only grid
 * inside a modal dialog. Abrir builds the form around the given array, shows it modally and
 * disposes it once it closes. The protected constructor puts the array into
 * detalleBultoBindingSource, and that binding source feeds the grid's three columns. The public
 * parameterless constructor only builds the controls and binds no data.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Dalrazo.Rf.Objetos;
using Dalrazo.Windows.Forms;

namespace Dalrazo.Rf.Expedicion
{
    public class FormularioDetalleBulto : FormularioBase
    {
        private Tabla tabla1;
        private BindingSource detalleBultoBindingSource;
        private DataGridViewTextBoxColumn gaartcodDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn Gaart_descrip;
        private DataGridViewTextBoxColumn cuni1DataGridViewTextBoxColumn;
        private System.ComponentModel.IContainer components = null;

        public FormularioDetalleBulto()
        {
            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent must run first because it creates detalleBultoBindingSource and sets
        /// its DataSource to typeof(DetalleBulto). Assigning the array afterwards replaces that
        /// design-time schema with the real rows.
        /// </summary>
        protected FormularioDetalleBulto(Image p_icono, DetalleBulto[] p_detalles)
            : base(null, p_icono)
        {
            InitializeComponent();
            detalleBultoBindingSource.DataSource = p_detalles;
        }

        public static void Abrir(Image p_icono, DetalleBulto[] p_detalles)
        {
            using (var formulario = new FormularioDetalleBulto(p_icono, p_detalles))
            {
                formulario.ShowDialog();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle estiloCeldas = new DataGridViewCellStyle();
            this.tabla1 = new Tabla();
            this.detalleBultoBindingSource = new BindingSource(this.components);
            this.gaartcodDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.Gaart_descrip = new DataGridViewTextBoxColumn();
            this.cuni1DataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.tabla1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.detalleBultoBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // marco1
            // 
            this.marco1.Text = "Detalle de bulto";
            // 
            // tabla1
            // 
            this.tabla1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabla1.AutoGenerateColumns = false;
            this.tabla1.BorderStyle = BorderStyle.None;
            this.tabla1.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.tabla1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tabla1.Columns.AddRange(new DataGridViewColumn[] {
                this.gaartcodDataGridViewTextBoxColumn,
                this.Gaart_descrip,
                this.cuni1DataGridViewTextBoxColumn});
            this.tabla1.DataSource = this.detalleBultoBindingSource;
            estiloCeldas.Alignment = DataGridViewContentAlignment.MiddleLeft;
            estiloCeldas.BackColor = Color.White;
            estiloCeldas.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            estiloCeldas.ForeColor = SystemColors.ControlText;
            estiloCeldas.SelectionBackColor = Color.FromArgb(234, 234, 223);
            estiloCeldas.SelectionForeColor = Color.Blue;
            estiloCeldas.WrapMode = DataGridViewTriState.False;
            this.tabla1.DefaultCellStyle = estiloCeldas;
            this.tabla1.GridColor = Color.LightGray;
            this.tabla1.Location = new Point(12, 44);
            this.tabla1.MultiSelect = false;
            this.tabla1.Name = "tabla1";
            this.tabla1.RowHeadersVisible = false;
            this.tabla1.RowTemplate.Height = 18;
            this.tabla1.RowTemplate.Resizable = DataGridViewTriState.False;
            this.tabla1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.tabla1.Size = new Size(216, 233);
            this.tabla1.TabIndex = 4;
            // 
            // detalleBultoBindingSource
            // 
            this.detalleBultoBindingSource.DataSource = typeof(DetalleBulto);
            // 
            // gaartcodDataGridViewTextBoxColumn
            // 
            this.gaartcodDataGridViewTextBoxColumn.DataPropertyName = "Gaart_cod";
            this.gaartcodDataGridViewTextBoxColumn.HeaderText = "Artículo";
            this.gaartcodDataGridViewTextBoxColumn.Name = "gaartcodDataGridViewTextBoxColumn";
            this.gaartcodDataGridViewTextBoxColumn.ReadOnly = true;
            this.gaartcodDataGridViewTextBoxColumn.Width = 75;
            // 
            // Gaart_descrip
            // 
            this.Gaart_descrip.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Gaart_descrip.DataPropertyName = "Gaart_descrip";
            this.Gaart_descrip.HeaderText = "Descripción";
            this.Gaart_descrip.Name = "Gaart_descrip";
            this.Gaart_descrip.ReadOnly = true;
            // 
            // cuni1DataGridViewTextBoxColumn
            // 
            this.cuni1DataGridViewTextBoxColumn.DataPropertyName = "C_uni1";
            this.cuni1DataGridViewTextBoxColumn.HeaderText = "Cant.";
            this.cuni1DataGridViewTextBoxColumn.Name = "cuni1DataGridViewTextBoxColumn";
            this.cuni1DataGridViewTextBoxColumn.ReadOnly = true;
            this.cuni1DataGridViewTextBoxColumn.Width = 50;
            // 
            // FormularioDetalleBulto
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(240, 320);
            this.Controls.Add(this.tabla1);
            this.Name = "FormularioDetalleBulto";
            this.Text = "Detalle de bulto";
            this.Controls.SetChildIndex(this.marco1, 0);
            this.Controls.SetChildIndex(this.tabla1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.tabla1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.detalleBultoBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// One immutable grid row. Because tabla1 has AutoGenerateColumns set to false, each column
        /// finds its value through its DataPropertyName, which must match one of these property
        /// names exactly. Renaming a property would leave its column unbound.
        /// </summary>
        public class DetalleBulto
        {
            public string Gaart_cod
            {
                get;
                private set;
            }

            public string Gaart_descrip
            {
                get;
                private set;
            }

            /// <summary>
            /// Shown in the "Cant." column.
            /// </summary>
            public decimal C_uni1
            {
                get;
                private set;
            }

            public DetalleBulto(string p_gaart_cod, string p_gaart_descrip, decimal p_c_uni1)
            {
                Gaart_cod = p_gaart_cod;
                Gaart_descrip = p_gaart_descrip;
                C_uni1 = p_c_uni1;
            }
        }
    }
}
