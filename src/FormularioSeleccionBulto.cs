/*
 * Shows a modal dialog for picking a package (bulto) for an order line, with options to choose
 * none or to start a new one by picking a pallet type. The static Abrir builds the form, shows it,
 * and copies the chosen pallet type code and package number back through its ref and out
 * parameters. The constructor reads two company parameters in a single database call, then binds
 * the grid to one row per package number, in reverse order. Each closing button sets
 * gvpalletip_cod and n_bulto before setting DialogResult, and Abrir reads both once ShowDialog
 * returns.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Dalrazo.Windows.Forms;
using UtilidadesBd = Dalrazo.Datos.Dac.UtilidadesBd;
using Dalrazo.Rf.Lov;
using Dalrazo.Rf.Expedicion.Bd;

#endregion

namespace Dalrazo.Rf.Expedicion
{
	public partial class FormularioSeleccionBulto : FormularioBase
	{
		/// <summary>
		/// One article line of a package; several instances can share N_bulto, one per article, and
		/// the grid shows only one of them per number.
		/// </summary>
		public class Bulto
		{
			public Int32? N_bulto { get; private set; }
			public String Gvpalletip_cod { get; private set; }
			public String Gaart_cod { get; private set; }
			public String Gaart_descrip { get; private set; }
			public Decimal C_uni1 { get; set; }
			public ILineaPedido Linea { get; private set; }

			public Bulto(Int32? p_n_bulto, String p_gvpalletip_cod, String p_gaart_cod, String p_gaart_descrip, Decimal p_c_uni1, ILineaPedido p_linea)
			{
				this.N_bulto = p_n_bulto;
				this.Gvpalletip_cod = p_gvpalletip_cod;
				this.Gaart_cod = p_gaart_cod;
				this.Gaart_descrip = p_gaart_descrip;
				this.C_uni1 = p_c_uni1;
				this.Linea = p_linea;
			}
		}

		/// <summary>
		/// Treats packages as equal when their N_bulto values are equal. Lines with a null N_bulto
		/// are all equal to each other (null hashes to 0), so they collapse into a single grid row.
		/// </summary>
		private class ComparadorBultos : IEqualityComparer<Bulto>
		{
			public static readonly ComparadorBultos Predeterminado = new ComparadorBultos();

			public Boolean Equals(Bulto x, Bulto y)
			{
				return Object.Equals(x.N_bulto, y.N_bulto);
			}

			public Int32 GetHashCode(Bulto obj)
			{
				return obj.N_bulto.GetHashCode();
			}
		}

		private IDbConnection conexion;
		private String empgrupo_cod;
		private String emp_cod;
		/// <summary>
		/// Keeps every line, duplicates included, so the detail view can list all articles of a
		/// package.
		/// </summary>
		private Bulto[] bultos;
		private IPedido pedido;
		private ILineaPedido lineaPedido;
		private String gvpalletip_cod;
		private Int32? n_bulto;
		private String paramEMP_CODIGO_EAN;
		private String paramSGA_GAUNITIP_VISUAL;

		public FormularioSeleccionBulto(System.Drawing.Image p_icono, IDbConnection p_conexion, String p_empgrupo_cod, String p_emp_cod, Bulto[] p_bultos, IPedido p_pedido, ILineaPedido p_linea, String p_gvpalletip_cod)
			: base(null, p_icono)
		{
			InitializeComponent();

			this.conexion = p_conexion;
			this.empgrupo_cod = p_empgrupo_cod;
			this.emp_cod = p_emp_cod;
			this.bultos = p_bultos;
			this.pedido = p_pedido;
			this.lineaPedido = p_linea;
			this.gvpalletip_cod = p_gvpalletip_cod;
			this.n_bulto = null;

			// Both parameters are read inside the one delegate that UtilidadesBd.Ejecutar runs
			// with its transaction.
			var v_parametros = UtilidadesBd.Ejecutar(p_conexion, delegate(IDbTransaction p_transaccion)
			{
				return new
				{
					EMP_CODIGO_EAN = Param_pkg.DAME_PARAM_EMP(p_transaccion, this.empgrupo_cod, this.emp_cod, "EMP_CODIGO_EAN"),
					SGA_GAUNITIP_VISUAL = Param_pkg.DAME_PARAM_EMP(p_transaccion, p_empgrupo_cod, p_emp_cod, "SGA_GAUNITIP_VISUAL")
				};
			});

			this.paramEMP_CODIGO_EAN = v_parametros.EMP_CODIGO_EAN;
			this.paramSGA_GAUNITIP_VISUAL = v_parametros.SGA_GAUNITIP_VISUAL;

			// An empty or missing setting falls back to "UNI1".
			if (String.IsNullOrEmpty(this.paramSGA_GAUNITIP_VISUAL)) this.paramSGA_GAUNITIP_VISUAL = "UNI1";

			// Distinct keeps the first line of each package number. For example, lines (1,A),
			// (1,B), (2,C) become (1,A), (2,C), and after the reverse the grid shows (2,C) then
			// (1,A), with article A and its quantity for package 1.
			var v_bultos = p_bultos.Distinct(ComparadorBultos.Predeterminado).ToArray();

			this.bultoBindingSource.DataSource = v_bultos.Reverse().ToArray();
		}

		public static System.Windows.Forms.DialogResult Abrir(System.Drawing.Image p_icono, IDbConnection p_conexion, String p_empgrupo_cod, String p_emp_cod, Bulto[] p_bultos, IPedido p_pedido, ILineaPedido p_linea, ref String p_gvpalletip_cod, out Int32? p_n_bulto)
		{
			using (FormularioSeleccionBulto v_formulario = new FormularioSeleccionBulto(p_icono, p_conexion, p_empgrupo_cod, p_emp_cod, p_bultos, p_pedido, p_linea, p_gvpalletip_cod))
			{
				// The form's fields are read before the using block disposes it.
				DialogResult v_resultado = v_formulario.ShowDialog();

				if (v_resultado == System.Windows.Forms.DialogResult.OK)
				{
					p_gvpalletip_cod = v_formulario.gvpalletip_cod;
					p_n_bulto = v_formulario.n_bulto;
				}
				else
				{
					// Cancel returns the same nulls as Ninguno, so callers must check the returned
					// DialogResult to tell the two apart.
					p_gvpalletip_cod = null;
					p_n_bulto = null;
				}

				return v_resultado;
			}
		}

		#region Eventos

		private void botonNuevo_Click(object sender, EventArgs e)
		{
			Dalrazo.Rf.Expedicion.Bd.Cs_accspy_pkg.IDAME_GVPALLETIPS v_tipo = UtilidadesListaDeValores.Mostrar(
				UtilidadesListaDeValores.Columna(
					UtilidadesListaDeValores.Columna(
						UtilidadesListaDeValores.Titulo(
							UtilidadesListaDeValores.ListaDeValores(
								UtilidadesBd.Ejecutar(
									this.conexion
									, delegate(IDbTransaction p_transaccion)
									{
										// The form's current pallet type gets sort key 0 and every
										// other type gets 1, then ties sort by code. With current
										// "EUR" and codes AMER, EUR, MED, the order is EUR, AMER,
										// MED. With no current type, the list is in plain code
										// order.
										return Dalrazo.Rf.Expedicion.Bd.Cs_accspy_pkg.DAME_GVPALLETIPS(p_transaccion)
												.OrderBy(delegate(Dalrazo.Rf.Expedicion.Bd.Cs_accspy_pkg.IDAME_GVPALLETIPS p_registro) { return String.IsNullOrEmpty(this.gvpalletip_cod) || p_registro.COD != this.gvpalletip_cod ? 1 : 0; })
												.ThenBy(delegate(Dalrazo.Rf.Expedicion.Bd.Cs_accspy_pkg.IDAME_GVPALLETIPS p_registro) { return p_registro.COD; })
												.ToArray();
									})), "Seleccione un tipo de palé"),
						x => x.Selector(delegate(Dalrazo.Rf.Expedicion.Bd.Cs_accspy_pkg.IDAME_GVPALLETIPS p_tipo) { return p_tipo.COD; }).Titulo("Código")),
					x => x.Selector(delegate(Dalrazo.Rf.Expedicion.Bd.Cs_accspy_pkg.IDAME_GVPALLETIPS p_tipo) { return p_tipo.DESCRIP; }).Titulo("Descripción").Estilo(EstiloColumna.DesplazamientoHorizontal)
					)
					, this.conexion);

			// A null result means no type was picked, and the dialog stays open.
			if (v_tipo != null)
			{
				this.gvpalletip_cod = v_tipo.COD;
				// A new package is returned as a pallet type with a null number.
				this.n_bulto = null;
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.Close();
			}
		}

		private void botonSeleccionar_Click(object sender, EventArgs e)
		{
			// Current is null when the grid has no rows.
			Bulto v_bulto = this.bultoBindingSource.Current as Bulto;

			if (v_bulto == null)
			{
				CuadroMensaje.Abrir(this, "Debe seleccionar un bulto primero.", BotonCuadroMensaje.Aceptar);
				return;
			}

			this.gvpalletip_cod = v_bulto.Gvpalletip_cod;
			this.n_bulto = v_bulto.N_bulto;
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}

		private void botonDetalle_Click(object sender, EventArgs e)
		{
			Bulto v_bulto = this.bultoBindingSource.Current as Bulto;

			if (v_bulto == null)
			{
				CuadroMensaje.Abrir(this, "Debe seleccionar un bulto primero.", BotonCuadroMensaje.Aceptar);
				return;
			}

			// Filters the full line array, not the grid's single row, so every article of the
			// package appears. The lifted == on Int32? also matches null to null.
			FormularioDetalleBulto.DetalleBulto[] v_detalleBulto = this.bultos
				.Where(delegate(Bulto p_bulto) { return p_bulto.N_bulto == v_bulto.N_bulto; })
				.Select(delegate(Bulto p_bulto) { return new FormularioDetalleBulto.DetalleBulto(p_bulto.Gaart_cod, p_bulto.Gaart_descrip, p_bulto.C_uni1); })
				.ToArray();

			FormularioDetalleBulto.Abrir(this.Icono, v_detalleBulto);
		}

		private void botonNinguno_Click(object sender, EventArgs e)
		{
			// Returns OK with both values null.
			this.gvpalletip_cod = null;
			this.n_bulto = null;
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}

		#endregion Eventos
	}
}
