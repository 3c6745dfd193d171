/*
 * Gathers and holds the shipping details confirmed for an order: carrier and vehicle codes with
 * their descriptions, package count, weight and label count. Obtener reads the order's carrier and
 * vehicle through the database package, sums the weight of the prepared quantities with
 * CalcularPeso, adds a delivery note's packages and weight when one is given, and lets selected
 * packages override the count. Every property setter raises PropertyChanged through
 * NotificarCambios, so listeners see later edits to the values.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Dalrazo.Bd;
using Dalrazo.Bd.ConversionUnidades;
using Dalrazo.Rf.Expedicion.Bd;
using static Dalrazo.Rf.Expedicion.FormularioSeleccionBulto;

namespace Dalrazo.Rf.Expedicion
{
    internal class ConfirmacionDatosEnvio : INotifyPropertyChanged
    {
        /// <summary>
        /// Changing the carrier code clears its description, which no longer matches, and notifies
        /// both names; the vehicle code below does the same.
        /// </summary>
        public string GGMENVIO_COD { get => ggmenvio_cod; set { ggmenvio_cod = value; ggmenvio_descrip = null; NotificarCambios("GGMENVIO_COD"); NotificarCambios("GGMENVIO_DESCRIP"); } }
        public string GGMENVIO_DESCRIP { get => ggmenvio_descrip; set { ggmenvio_descrip = value; NotificarCambios("GGMENVIO_DESCRIP"); } }
        public string GGVEHICULO_COD { get => ggvehiculo_cod; set { ggvehiculo_cod = value; ggvehiculo_descrip = null; NotificarCambios("GGVEHICULO_COD"); NotificarCambios("GGVEHICULO_DESCRIP"); } }
        public string GGVEHICULO_DESCRIP { get => ggvehiculo_descrip; set { ggvehiculo_descrip = value; NotificarCambios("GGVEHICULO_DESCRIP"); } }
        public int Bultos { get => bultos; set { bultos = value; NotificarCambios("Bultos"); } }
        public decimal Peso { get => peso; set { peso = value; NotificarCambios("Peso"); } }
        public int Etiquetas { get => etiquetas; set { etiquetas = value; NotificarCambios("Etiquetas"); } }

        /// <summary>
        /// Fields are assigned directly, so building the object raises no PropertyChanged.
        /// </summary>
        public ConfirmacionDatosEnvio(string p_ggmenvio_cod, string p_ggmenvio_descrip, string p_ggvehiculo_cod, string p_ggvehiculo_descrip, int p_bultos, decimal p_peso, int p_etiquetas)
        {
            ggmenvio_cod = p_ggmenvio_cod;
            ggmenvio_descrip = p_ggmenvio_descrip;
            ggvehiculo_cod = p_ggvehiculo_cod;
            ggvehiculo_descrip = p_ggvehiculo_descrip;
            bultos = p_bultos;
            peso = p_peso;
            etiquetas = p_etiquetas;
        }

        /// <summary>
        /// Only the delivery note type and number may be null; any other null argument throws
        /// before the database is touched.
        /// </summary>
        public static ConfirmacionDatosEnvio Obtener(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, IPedido p_pedido, string p_ggalbtip_cod, int? p_n_albaran, Bulto[] p_bultos)
        {
            if (p_transaccion == null) throw new ArgumentNullException(nameof(p_transaccion));
            if (p_empgrupo_cod == null) throw new ArgumentNullException(nameof(p_empgrupo_cod));
            if (p_emp_cod == null) throw new ArgumentNullException(nameof(p_emp_cod));
            if (p_pedido == null) throw new ArgumentNullException(nameof(p_pedido));
            if (p_bultos == null) throw new ArgumentNullException(nameof(p_bultos));

            // Datos envío del pedido
            Cs_accspy_pkg.DAME_DATOS_ENVIO_PEDIDO(p_transaccion, p_empgrupo_cod, p_emp_cod, "V", p_pedido.Tipo, p_pedido.Numero, out string v_ggmenvio_cod, out string v_ggvehiculo_cod);
            var v_ggmenvio_descrip = Cs_accspy_pkg.DAME_DESCRIP_TRANSPORTISTA(p_transaccion, v_ggmenvio_cod);
            var v_ggvehiculo_descrip = Cs_accspy_pkg.DAME_DESCRIP_GGVEHICULO(p_transaccion, v_ggmenvio_cod, v_ggvehiculo_cod);

            // Peso
            var v_paramSGA_GAUNITIP_VISUAL = Param_pkg.DAME_PARAM_EMP(p_transaccion, p_empgrupo_cod, p_emp_cod, "SGA_GAUNITIP_VISUAL", null);
            // An empty or missing company parameter falls back to the visual unit type UNI1, which
            // CalcularPeso converts quantities into.
            if (string.IsNullOrEmpty(v_paramSGA_GAUNITIP_VISUAL)) v_paramSGA_GAUNITIP_VISUAL = "UNI1";
            var v_peso = CalcularPeso(p_transaccion, p_empgrupo_cod, p_pedido, v_paramSGA_GAUNITIP_VISUAL);

            //Bultos
            int v_bultos = 1;
            // The note is read only when both its type and number are present; otherwise the count
            // stays at 1 and the weight is the order's alone.
            if (!string.IsNullOrEmpty(p_ggalbtip_cod) && p_n_albaran != null)
            {
                Cs_accspy_pkg.GGALBCAB_DAME_BULTOS_PESO(p_transaccion, p_empgrupo_cod, p_emp_cod, "V", p_ggalbtip_cod, p_n_albaran, out long? v_bultos_eb, out decimal? v_peso_eb);
                // The note's packages, one when none are recorded. Any selected packages later
                // replace this count, but the note's weight stays in the total.
                v_bultos = (int)(v_bultos_eb ?? 1);
                v_peso += v_peso_eb ?? 0;
            }

            // Bultos seleccionados
            if (p_bultos.Any())
                v_bultos = p_bultos.Select(p_bulto => p_bulto.N_bulto).Distinct().Count();

            // Labels start equal to the package count; for example, selected packages with N_bulto
            // 1, 1 and 2 give 2 packages and 2 labels.
            return new ConfirmacionDatosEnvio(v_ggmenvio_cod, v_ggmenvio_descrip, v_ggvehiculo_cod, v_ggvehiculo_descrip, v_bultos, v_peso, v_bultos);
        }

        /// <summary>
        /// Sums weight over every location detail of every order line; an order with no lines or
        /// details weighs 0.
        /// </summary>
        private static decimal CalcularPeso(IDbTransaction p_transaccion, string p_empgrupo_cod, IPedido p_pedido, string p_paramSGA_GAUNITIP_VISUAL)
        {
            decimal v_peso = 0;
            foreach (var v_linea in p_pedido.Lineas)
            {
                // Two converters per line turn the prepared quantity into the visual unit from the
                // article's first unit and from its second unit.
                IConversorUnidadesArticulo v_conversor1 = Conversor.Obtener(p_transaccion, p_empgrupo_cod, v_linea.Articulo.Codigo, v_linea.Articulo.PrimeraUnidad, p_paramSGA_GAUNITIP_VISUAL);
                IConversorUnidadesArticulo v_conversor2 = Conversor.Obtener(p_transaccion, p_empgrupo_cod, v_linea.Articulo.Codigo, v_linea.Articulo.SegundaUnidad, p_paramSGA_GAUNITIP_VISUAL);

                foreach (var v_detalle in v_linea.DetalleUbicaciones)
                {
                    decimal? v_unidades = v_conversor1.ConvertirVisual(v_detalle.CantidadPreparada);
                    decimal? v_cajas = v_conversor2.ConvertirVisual(v_detalle.CantidadPreparada);
                    // Both converted amounts go to the weight lookup together with the warehouse,
                    // lot and location of the detail.
                    var v_peso_linea = Cs_accspy_pkg.DAME_PESO_ARTICULO(p_transaccion, p_empgrupo_cod, v_linea.Articulo.Codigo, v_linea.Almacen.Codigo, v_unidades, v_cajas, lote: v_detalle.Lote.Codigo, ubicacion: v_detalle.Ubicacion.Codigo);
                    // A detail whose weight lookup returns null adds nothing rather than voiding
                    // the total.
                    v_peso += v_peso_linea ?? 0;
                }
            }

            return v_peso;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private string ggmenvio_cod;
        private string ggmenvio_descrip;
        private string ggvehiculo_cod;
        private string ggvehiculo_descrip;
        private int bultos;
        private int etiquetas;
        private decimal peso;

        /// <summary>
        /// With no subscribers the null-conditional call skips the event.
        /// </summary>
        private void NotificarCambios(string p_propiedad) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(p_propiedad));
    }
}
