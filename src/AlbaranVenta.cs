/*
 * Builds an albarán for a prepared order through a fixed sequence of Bd.Cs_accspy_pkg calls, all
 * on the caller's transaction, and returns an AlbaranVenta holding the resulting type code and
 * number. GenerarAlbaran either opens a new albarán or reuses the type and number it is given. It
 * then registers each order line that has a nonzero prepared quantity, together with that line's
 * location or lot details, and closes the line. Packages are then created and filled from the
 * selected bultos, or removed from an existing albarán when none are selected, and the albarán is
 * closed last. Each private helper wraps one call and turns an "ERROR" result into an Exception
 * carrying the returned message, which stops the sequence partway.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalrazo.Datos;
using Dalrazo.Datos.Entidades;
using Dalrazo.Datos.Logica;

namespace Dalrazo.Rf.Expedicion
{
    /// <summary>
    /// Adds shipping data (method, vehicle, package count, weight, labels, bultos) to the type and
    /// number held by the base Albaran.
    /// </summary>
    public class AlbaranVenta:Dalrazo.Rf.PreparacionAlbaran.Albaran
    {
        #region Miembros

        private string ggmenvio_cod;
        private string ggvehiculo_cod;
        private int numeroBultos;
        private decimal peso;
        private int etiquetas;
        private FormularioSeleccionBulto.Bulto[] bultos;

        #endregion

        /// <summary>
        /// Only stores its arguments and does no database work; GenerarAlbaran is the path that
        /// writes the albarán before constructing one.
        /// </summary>
        public AlbaranVenta(string p_ggalbtip_cod, int p_n_albaran, string p_ggmenvio_cod, string p_ggvehiculo_cod, int p_numeroBultos, decimal p_peso, int p_etiquetas, FormularioSeleccionBulto.Bulto[] p_bultos)
            :base( p_ggalbtip_cod,  p_n_albaran)
        {
            ggmenvio_cod = p_ggmenvio_cod;
            ggvehiculo_cod = p_ggvehiculo_cod;
            numeroBultos = p_numeroBultos;
            peso = p_peso;
            etiquetas = p_etiquetas;
            bultos = p_bultos;
        }

        public static AlbaranVenta GenerarAlbaran(System.Data.IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, IPedido p_pedido,
            string p_ggalbtip_cod, int? p_n_albaran, string p_gvpalletip_cod,
            string p_ggmenvio_cod, string p_ggvehiculo_cod, int p_numeroBultos, decimal p_peso, int p_etiquetas, FormularioSeleccionBulto.Bulto[] p_bultos, DateTime p_f_albaran)
        {
            string ggalbtip_cod;
            int n_albaran;

            // Both type and number are needed to reuse an albarán; if either is missing,
            // INICIA_ENTREGA assigns new ones, so a type given without a number is ignored.
            if (string.IsNullOrEmpty(p_ggalbtip_cod) || !p_n_albaran.HasValue)
            {
                AlbaranVenta.CS_ACCSPY_PKG_INICIA_ENTREGA(p_transaccion, p_empgrupo_cod, p_emp_cod, p_pedido, p_f_albaran, out ggalbtip_cod, out n_albaran);
            }
            else
            {
                ggalbtip_cod  = p_ggalbtip_cod ;
                n_albaran  = p_n_albaran.Value;
            }

            // Maps each order line Numero to the line number n_lin returned by ENTREGA_LINEA,
            // which LLENA_BULTO needs later; a repeated Numero makes Add throw ArgumentException.
            Dictionary<int, int> lineas=new Dictionary<int,int>();

            foreach (ILineaPedido linea in p_pedido.Lineas)
            {
                // Lines with nothing prepared are skipped and get no n_lin, so a bulto that points
                // at such a line makes lineas[...] below throw KeyNotFoundException.
                if (linea.CantidadPreparada != 0)
                {
                    int n_lin;
                    AlbaranVenta.CS_ACCSPY_PKG_ENTREGA_LINEA(p_transaccion, p_empgrupo_cod, p_emp_cod, p_pedido, linea, ggalbtip_cod, n_albaran, out n_lin);

                    lineas.Add(linea.Numero, n_lin);

                    // Details are sent only for articles under lot or location control, and only
                    // those details with a nonzero prepared quantity.
                    if (linea.Articulo.TieneControlUbicaciones || linea.Articulo.TieneControlLotes)
                    {
                        foreach(IDetalleUbicacion detalle in linea.DetalleUbicaciones)
                        { 
                            if (detalle.CantidadPreparada != 0) AlbaranVenta.CS_ACCSPY_PKG_ENTREGA_LOTE(p_transaccion, p_empgrupo_cod, p_emp_cod, p_pedido, linea, detalle, ggalbtip_cod, n_albaran, n_lin);
                        }
                    }
                    
                    // Closes the line only after all its details are registered, so it must stay
                    // after the ENTREGA_LOTE loop.
                    AlbaranVenta.CS_ACCSPY_PKG_TERMINA_ENTREGA_LINEA(p_transaccion, p_empgrupo_cod, p_emp_cod, p_pedido, linea,ggalbtip_cod, n_albaran, n_lin);
                }
            }

            // A null p_bultos makes Any throw ArgumentNullException, so callers pass an empty
            // array when there are no packages.
            if (p_bultos.Any())
            {
                // The returned value is an offset added to every package number, with null treated
                // as 0; with offset 3, bulto number 1 is created as package 4.
                int? v_inicia_bultos = Bd.Cs_accspy_pkg.INICIA_BULTOS(p_transaccion, p_empgrupo_cod, p_emp_cod, "V", ggalbtip_cod, n_albaran);

                // Groups by both number and pallet type, so two entries with the same N_bulto but
                // different Gvpalletip_cod give two groups and two CREA_BULTO calls with the same
                // number.
                var bultos = from bulto in p_bultos
                             group bulto by new { bulto.N_bulto, bulto.Gvpalletip_cod };
                foreach (var bulto in bultos)
                {
                    Bd.Cs_accspy_pkg.CREA_BULTO(p_transaccion, p_empgrupo_cod, p_emp_cod, "V", ggalbtip_cod, n_albaran, (v_inicia_bultos ?? 0)+bulto.Key.N_bulto, bulto.Key.Gvpalletip_cod);

                    // Each entry in the group adds its C_uni1 quantity to the package under its
                    // line's n_lin, passed as a string.
                    foreach (FormularioSeleccionBulto.Bulto bi in bulto)
                    {
                        int n_lin=lineas[bi.Linea.Numero];
                        Bd.Cs_accspy_pkg.LLENA_BULTO(p_transaccion, p_empgrupo_cod, p_emp_cod, "V", ggalbtip_cod, n_albaran, Convert.ToString(n_lin), (v_inicia_bultos ?? 0) + bulto.Key.N_bulto, bi.C_uni1);
                    }
                }

                Bd.Cs_accspy_pkg.TERMINA_BULTOS(p_transaccion, p_empgrupo_cod, p_emp_cod, "V", ggalbtip_cod, n_albaran);

                string v_result;
                string v_mensaje;

                // The result is checked only after TERMINA_BULTOS has run; an "ERROR" here throws
                // with the returned message.
                Bd.Cs_accspy_pkg.TERMINA_ENTREGA_BULTO_LOTE(p_transaccion, p_empgrupo_cod, p_emp_cod, "V", ggalbtip_cod, n_albaran, p_ggmenvio_cod, p_peso, p_numeroBultos, null, null, null, null, "SIN_BULTOS", out v_result, out v_mensaje);
                if (v_result == "ERROR") throw new Exception(v_mensaje);
            }
            else
            {
                // With no packages, existing packages are removed only when an existing albarán
                // was reused; a newly started one is left alone.
                if (!string.IsNullOrEmpty(p_ggalbtip_cod) && p_n_albaran.HasValue)
                {
                    Bd.Cs_accspy_pkg.ELIMINAR_BULTOS(p_transaccion, p_empgrupo_cod, p_emp_cod, "V", ggalbtip_cod, n_albaran);
                }
            }

            // Runs on both branches, so the albarán is closed whether or not it has packages.
            AlbaranVenta.CS_ACCSPY_PKG_TERMINA_ENTREGA(p_transaccion, p_empgrupo_cod, p_emp_cod, ggalbtip_cod, n_albaran, p_ggmenvio_cod, p_ggvehiculo_cod, p_numeroBultos, p_peso, p_gvpalletip_cod);

            return new AlbaranVenta(ggalbtip_cod, n_albaran, p_ggmenvio_cod, p_ggvehiculo_cod, p_numeroBultos, p_peso, p_etiquetas, p_bultos);
        }

        #region ACCIONES CS_ACCSPY_PKG PARA GENERAR EL ALBARAN

        /// <summary>
        /// Passes the date as a list parameter named P_F_ALBARAN through ListaParametros.Ejecutar;
        /// the lambda uses the captured p_transaccion rather than its own transaccion argument. The
        /// type is read before the error check, and if no error is reported but no number comes
        /// back, v_n_albaran.Value throws InvalidOperationException.
        /// </summary>
        private static void CS_ACCSPY_PKG_INICIA_ENTREGA(System.Data.IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, IPedido p_pedido, DateTime p_f_albaran, out string p_ggalbtip_cod, out int p_n_albaran)
        {
            string v_tipo_mensaje = null;
            string v_mensaje = null;
            string v_rowid;
            int? v_n_albaran = null;
            string v_tipoAlbaran = null;

            ParamFec[] v_parametros = new ParamFec[] 
            {
                new ParamFec("P_F_ALBARAN", p_f_albaran),
            };

            ListaParametros.AccionListaParametros v_accion = new ListaParametros.AccionListaParametros((transaccion, p_lista) => Dalrazo.Rf.Expedicion.Bd.Cs_accspy_pkg.INICIA_ENTREGA(p_transaccion, p_empgrupo_cod, p_emp_cod, "V", p_pedido.Tipo, p_pedido.Numero, "F_ALBARAN", p_lista, out v_tipo_mensaje, out v_mensaje, out v_rowid, out v_tipoAlbaran, out v_n_albaran));
            Dalrazo.ListaParametros.Ejecutar(p_transaccion, v_accion, v_parametros);

            p_ggalbtip_cod = v_tipoAlbaran;

            if (v_tipo_mensaje == "ERROR") throw new Exception(v_mensaje);
            p_n_albaran = v_n_albaran.Value;
        }

        /// <summary>
        /// The line number comes back as a string and is parsed with Convert.ToInt32, which returns
        /// 0 for null and throws FormatException for non-numeric text.
        /// </summary>
        private static void CS_ACCSPY_PKG_ENTREGA_LINEA(System.Data.IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, IPedido p_pedido, ILineaPedido p_linea, string p_ggalbtip_cod, int p_n_albaran, out int p_n_lin)
        {
            string v_tipo_mensaje;
            string v_mensaje;
            string v_tipo_expedicion;
            string v_n_lin_str;

            Dalrazo.Rf.Expedicion.Bd.Cs_accspy_pkg.ENTREGA_LINEA(p_transaccion, p_empgrupo_cod, p_emp_cod, "V", p_pedido.Tipo, p_pedido.Numero, p_linea.Numero, p_ggalbtip_cod, p_n_albaran, p_linea.CantidadPreparada, p_linea.CantidadPreparada2, null, null, out v_tipo_mensaje, out v_mensaje, out v_tipo_expedicion, out v_n_lin_str);
            if (v_tipo_mensaje == "ERROR") throw new Exception(v_mensaje);
            p_n_lin = Convert.ToInt32(v_n_lin_str);
        }

        /// <summary>
        /// Sends the article, warehouse, location and lot codes together with both prepared
        /// quantities of the detail.
        /// </summary>
        private static void CS_ACCSPY_PKG_ENTREGA_LOTE(System.Data.IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, IPedido p_pedido, ILineaPedido p_linea, IDetalleUbicacion p_detalle, string p_ggalbtip_cod, int p_n_albaran, int p_n_lin)
        {
            string v_tipo_mensaje = null;
            string v_mensaje = null;
            string v_tipo_expedicion = null;

            Dalrazo.Rf.Expedicion.Bd.Cs_accspy_pkg.ENTREGA_LOTE(p_transaccion, p_empgrupo_cod, p_emp_cod,  "V", p_pedido.Tipo, p_pedido.Numero, p_linea.Numero, p_ggalbtip_cod, p_n_albaran, Convert.ToString(p_n_lin), p_linea.Articulo.Codigo, p_linea.Almacen.Codigo, p_detalle.Ubicacion.Codigo,
                p_detalle.Lote.Codigo, p_detalle.CantidadPreparada, p_detalle.CantidadPreparada2, null, null, out v_tipo_mensaje, out v_mensaje, out v_tipo_expedicion);
            if (v_tipo_mensaje == "ERROR") throw new Exception(v_mensaje);
        }

        /// <summary>
        /// Passes the line number as text, the same form ENTREGA_LOTE and LLENA_BULTO receive.
        /// </summary>
        private static void CS_ACCSPY_PKG_TERMINA_ENTREGA_LINEA(System.Data.IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, IPedido p_pedido, ILineaPedido p_linea, string p_ggalbtip_cod, int p_n_albaran, int p_n_lin)
         {
             string v_tipo_mensaje = null;
             string v_mensaje = null;

             Dalrazo.Rf.Expedicion.Bd.Cs_accspy_pkg.TERMINA_ENTREGA_LINEA(p_transaccion, p_empgrupo_cod, p_emp_cod,"V", p_pedido.Tipo, p_pedido.Numero, p_linea.Numero, p_ggalbtip_cod, p_n_albaran, Convert.ToString(p_n_lin), null, null, out v_tipo_mensaje, out v_mensaje);
             if (v_tipo_mensaje == "ERROR") throw new Exception(v_mensaje);
        }

        /// <summary>
        /// The vehicle code goes as a list parameter named P_GGVEHICULO_COD, whose list id reaches
        /// the delegate as p_id_lisparam. The error check reads results set inside the delegate, so
        /// it must come after ListaParametros.Ejecutar returns.
        /// </summary>
        private static void CS_ACCSPY_PKG_TERMINA_ENTREGA(System.Data.IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_ggalbtip_cod, int p_n_albaran, string p_ggmenvio_cod, string p_ggvehiculo_cod, int p_bultos , decimal p_peso, 
           string p_gvpalletip_cod)
       {
           string v_tipo_mensaje = null;
           string v_mensaje = null;

           ListaParametros.Ejecutar(p_transaccion, delegate(System.Data.IDbTransaction p_transaccion2, decimal? p_id_lisparam)
           {
               Dalrazo.Rf.Expedicion.Bd.Cs_accspy_pkg.TERMINA_ENTREGA(p_transaccion2, p_empgrupo_cod, p_emp_cod,"V", p_ggalbtip_cod, p_n_albaran, p_ggmenvio_cod, p_peso, p_bultos, p_gvpalletip_cod,
                   null, p_id_lisparam, null, out v_tipo_mensaje, out v_mensaje);
           }, new ParamCar("P_GGVEHICULO_COD", p_ggvehiculo_cod));

           if (v_tipo_mensaje == "ERROR") throw new Exception(v_mensaje);
       }

        #endregion
    }
}
