namespace Dalrazo.Rf.Expedicion
{
	partial class FormularioSeleccionBulto
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this.botonDetalle = new Dalrazo.Windows.Forms.Boton();
			this.botonSeleccionar = new Dalrazo.Windows.Forms.Boton();
			this.botonNuevo = new Dalrazo.Windows.Forms.Boton();
			this.tabla1 = new Dalrazo.Windows.Forms.Tabla();
			this.nbultoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.gvpalletipcodDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.gaartcodDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cuni1DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.bultoBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.botonNinguno = new Dalrazo.Windows.Forms.Boton();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.marco1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tabla1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bultoBindingSource)).BeginInit();
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// marco1
			// 
			this.marco1.Controls.Add(this.tabla1);
			this.marco1.Text = "Seleccione un bulto";
			this.marco1.Controls.SetChildIndex(this.tabla1, 0);
			// 
			// botonDetalle
			// 
			this.botonDetalle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.botonDetalle.Location = new System.Drawing.Point(4, 0);
			this.botonDetalle.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.botonDetalle.Name = "botonDetalle";
			this.botonDetalle.Size = new System.Drawing.Size(45, 23);
			this.botonDetalle.TabIndex = 7;
			this.botonDetalle.Text = "Detalle";
			this.botonDetalle.Click += new System.EventHandler(this.botonDetalle_Click);
			// 
			// botonSeleccionar
			// 
			this.botonSeleccionar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.botonSeleccionar.Location = new System.Drawing.Point(148, 0);
			this.botonSeleccionar.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.botonSeleccionar.Name = "botonSeleccionar";
			this.botonSeleccionar.Size = new System.Drawing.Size(45, 23);
			this.botonSeleccionar.TabIndex = 6;
			this.botonSeleccionar.Text = "Selec.";
			this.botonSeleccionar.Click += new System.EventHandler(this.botonSeleccionar_Click);
			// 
			// botonNuevo
			// 
			this.botonNuevo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.botonNuevo.Location = new System.Drawing.Point(52, 0);
			this.botonNuevo.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.botonNuevo.Name = "botonNuevo";
			this.botonNuevo.Size = new System.Drawing.Size(45, 23);
			this.botonNuevo.TabIndex = 5;
			this.botonNuevo.Text = "Nuevo";
			this.botonNuevo.Click += new System.EventHandler(this.botonNuevo_Click);
			// 
			// tabla1
			// 
			this.tabla1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tabla1.AutoGenerateColumns = false;
			this.tabla1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tabla1.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
			this.tabla1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.tabla1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.nbultoDataGridViewTextBoxColumn,
			this.gvpalletipcodDataGridViewTextBoxColumn,
			this.gaartcodDataGridViewTextBoxColumn,
			this.cuni1DataGridViewTextBoxColumn});
			this.tabla1.DataSource = this.bultoBindingSource;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(223)))));
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Blue;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.tabla1.DefaultCellStyle = dataGridViewCellStyle1;
			this.tabla1.GridColor = System.Drawing.Color.LightGray;
			this.tabla1.Location = new System.Drawing.Point(7, 42);
			this.tabla1.MultiSelect = false;
			this.tabla1.Name = "tabla1";
			this.tabla1.RowHeadersVisible = false;
			this.tabla1.RowTemplate.Height = 18;
			this.tabla1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.tabla1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.tabla1.Size = new System.Drawing.Size(216, 233);
			this.tabla1.TabIndex = 3;
			// 
			// nbultoDataGridViewTextBoxColumn
			// 
			this.nbultoDataGridViewTextBoxColumn.DataPropertyName = "N_bulto";
			this.nbultoDataGridViewTextBoxColumn.HeaderText = "Nº";
			this.nbultoDataGridViewTextBoxColumn.Name = "nbultoDataGridViewTextBoxColumn";
			this.nbultoDataGridViewTextBoxColumn.ReadOnly = true;
			this.nbultoDataGridViewTextBoxColumn.Width = 25;
			// 
			// gvpalletipcodDataGridViewTextBoxColumn
			// 
			this.gvpalletipcodDataGridViewTextBoxColumn.DataPropertyName = "Gvpalletip_cod";
			this.gvpalletipcodDataGridViewTextBoxColumn.HeaderText = "Tipo";
			this.gvpalletipcodDataGridViewTextBoxColumn.Name = "gvpalletipcodDataGridViewTextBoxColumn";
			this.gvpalletipcodDataGridViewTextBoxColumn.ReadOnly = true;
			this.gvpalletipcodDataGridViewTextBoxColumn.Width = 50;
			// 
			// gaartcodDataGridViewTextBoxColumn
			// 
			this.gaartcodDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.gaartcodDataGridViewTextBoxColumn.DataPropertyName = "Gaart_cod";
			this.gaartcodDataGridViewTextBoxColumn.HeaderText = "Artículo";
			this.gaartcodDataGridViewTextBoxColumn.Name = "gaartcodDataGridViewTextBoxColumn";
			this.gaartcodDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// cuni1DataGridViewTextBoxColumn
			// 
			this.cuni1DataGridViewTextBoxColumn.DataPropertyName = "C_uni1";
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.cuni1DataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle2;
			this.cuni1DataGridViewTextBoxColumn.HeaderText = "Cant.";
			this.cuni1DataGridViewTextBoxColumn.Name = "cuni1DataGridViewTextBoxColumn";
			this.cuni1DataGridViewTextBoxColumn.ReadOnly = true;
			this.cuni1DataGridViewTextBoxColumn.Width = 50;
			// 
			// bultoBindingSource
			// 
			this.bultoBindingSource.DataSource = typeof(Dalrazo.Rf.Expedicion.FormularioSeleccionBulto.Bulto);
			// 
			// botonNinguno
			// 
			this.botonNinguno.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.botonNinguno.Location = new System.Drawing.Point(100, 0);
			this.botonNinguno.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.botonNinguno.Name = "botonNinguno";
			this.botonNinguno.Size = new System.Drawing.Size(45, 23);
			this.botonNinguno.TabIndex = 8;
			this.botonNinguno.Text = "Ninguno";
			this.botonNinguno.Click += new System.EventHandler(this.botonNinguno_Click);
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Controls.Add(this.botonSeleccionar);
			this.flowLayoutPanel1.Controls.Add(this.botonNinguno);
			this.flowLayoutPanel1.Controls.Add(this.botonNuevo);
			this.flowLayoutPanel1.Controls.Add(this.botonDetalle);
			this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(40, 293);
			this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(196, 27);
			this.flowLayoutPanel1.TabIndex = 9;
			// 
			// FormularioSeleccionBulto
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.Controls.Add(this.flowLayoutPanel1);
			this.Name = "FormularioSeleccionBulto";
			this.Text = "Seleccione un bulto";
			this.Controls.SetChildIndex(this.flowLayoutPanel1, 0);
			this.Controls.SetChildIndex(this.marco1, 0);
			this.marco1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tabla1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bultoBindingSource)).EndInit();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private Dalrazo.Windows.Forms.Boton botonDetalle;
		private Dalrazo.Windows.Forms.Boton botonSeleccionar;
		private Dalrazo.Windows.Forms.Boton botonNuevo;
		private Dalrazo.Windows.Forms.Tabla tabla1;
		private System.Windows.Forms.DataGridViewTextBoxColumn nbultoDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn gvpalletipcodDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn gaartcodDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn cuni1DataGridViewTextBoxColumn;
		private System.Windows.Forms.BindingSource bultoBindingSource;
		private Dalrazo.Windows.Forms.Boton botonNinguno;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
	}
}
