/*
 * Loads a sales order and its pending lines through a single conector.Ejecutar call. If
 * EXISTE_PEDIDO_SN does not answer "S", the result is null. Each pending article becomes a
 * LineaPedidoVenta with its stock details and available quantity. These quantities are converted
 * to the unit named by the SGA_GAUNITIP_VISUAL parameter. The carrier is read last, and the lines
 * keep the order in which DAME_ARTICULOS_PENDIENTES returns them.
 */
using System.Collections.Generic;
using System.Linq;
using Dalrazo.Datos;
using Dalrazo.Datos.Entidades;
using Dalrazo.Datos.Logica;
using Dalrazo.Rf.Expedicion.Bd.Tipos;
using Dalrazo.Bd.ConversionUnidades;

namespace Dalrazo.Rf.Expedicion
{
    internal class PedidoVenta
        : Pedido<LineaPedidoVenta>
    {
      #region constructor

      public PedidoVenta(string tipo, int numero, Transportista transportista, LineaPedidoVenta[] lineas)
        : base(tipo, numero, transportista, lineas)
      {
      }

      #endregion

        #region Métodos Estáticos

        /// <summary>
        /// Returns null when the order does not exist, so callers must check for null before using
        /// the result.
        /// </summary>
        public static PedidoVenta Obtener(IConector conector, IEmpresa empresa, string tipo, int numero)
      {
        return conector.Ejecutar<PedidoVenta>(delegate(IContexto contexto)
        {
          if (contexto.Cs_accspy_pkg.EXISTE_PEDIDO_SN(empresa.Grupo.Codigo, empresa.Codigo, "V", tipo, numero) == "S")
          {
            #region precarga de datos

            // This unit code is shared by the order-level converter and every per-article
            // converter, so all quantities on the order use one unit.
            string codigo_modelo_unidad = UtilidadesParametroDalrazo.ObtenerParametroDalrazo(contexto, "SGA_GAUNITIP_VISUAL", empresa, "UNI1").Valor;

            Transportista transp = null;

            List<LineaPedidoVenta> lineas = new System.Collections.Generic.List<LineaPedidoVenta>();

            IConversorUnidades conversorModelo = UtilidadesContexto.ObtenerConversor(contexto, empresa.Grupo, codigo_modelo_unidad);

            #endregion

            #region información del pedido

            #region lineas

            // Each pending-article row becomes exactly one line, with pending quantities converted
            // through conversorModelo.
            foreach (Cs_accspy_pkg__DAME_ARTICULOS_PENDIENTES_RES pendiente in UtilidadesCs_accspy_pkg.DAME_ARTICULOS_PENDIENTES(
                contexto.Cs_accspy_pkg,
                conversorModelo,
                empresa.Grupo.Codigo,
                empresa.Codigo,
                "V",
                tipo,
                numero,
                null,
                null))
            {
              Dalrazo.Datos.Entidades.Articulo articulo = UtilidadesArticulo.ObtenerArticulo(contexto, empresa.Grupo, pendiente.GAART_COD);

              Almacen almacen = UtilidadesAlmacen.ObtenerAlmacen(contexto, empresa.Grupo, pendiente.GAALMNOM_COD);
              DetalleUbicaciones ubicaciones = new DetalleUbicaciones();

              // One converter per article unit, each targeting the shared unit code; both are
              // passed to the stock, location and availability queries below.
              IConversorUnidadesArticulo conversor_central = UtilidadesContexto.ObtenerConversor(contexto, empresa.Grupo, articulo, articulo.PrimeraUnidad, codigo_modelo_unidad);
              IConversorUnidadesArticulo conversor_alternativa = UtilidadesContexto.ObtenerConversor(contexto, empresa.Grupo, articulo, articulo.SegundaUnidad, codigo_modelo_unidad);

              // Articles without lot or location control get a single wildcard detail carrying the
              // whole warehouse stock; a null stock (no stock record) becomes 0.
              if (!articulo.TieneControlLotes && !articulo.TieneControlUbicaciones)
              {
                decimal? cantidad1;
                decimal? cantidad2;

                UtilidadesCs_accspy_pkg.DAME_EXISTENCIAS_ALMACEN(
                    contexto.Cs_accspy_pkg,
                    conversor_central,
                    conversor_alternativa,
                    empresa.Grupo.Codigo,
                    pendiente.GAART_COD,
                    pendiente.GAALMNOM_COD,
                    out cantidad1,
                    out cantidad2);

                // Only the first quantity is defaulted to 0; the second is passed on as a nullable
                // value.
                DetalleUbicacionVentas detalle = new DetalleUbicacionVentas(
                    Dalrazo.Datos.Entidades.Ubicacion.Asterisco,
                    Dalrazo.Datos.Entidades.Lote.Asterisco,
                    cantidad1 ?? 0,
                    cantidad2);
                ubicaciones.Add(detalle);
              }
              else
              {
                // One detail per location and lot row returned for the article and warehouse, with
                // "NH" passed through as it stands.
                foreach (Cs_accspy_pkg__DAME_UBICACIONES_LOTES_RES existencias in UtilidadesCs_accspy_pkg.DAME_UBICACIONES_LOTES(
                    contexto.Cs_accspy_pkg,
                    conversor_central,
                    conversor_alternativa,
                    empresa.Grupo.Codigo,
                    pendiente.GAART_COD,
                    pendiente.GAALMNOM_COD,
                    "NH"))
                {
                  Ubicacion ubic = Ubicacion.Crear(existencias.GAUBIC_COD);
                  Lote lote = Lote.Crear(existencias.LOTE);

                  // Unlike the single-detail case above, both quantities are defaulted to 0 here.
                  DetalleUbicacionVentas detalle = new DetalleUbicacionVentas(ubic, lote, existencias.CANTIDAD1 ?? 0, existencias.CANTIDAD2 ?? 0);
                  ubicaciones.Add(detalle);
                }
              }

              decimal? disponible1;
              decimal? disponible2;

              // Available quantity is looked up per article and warehouse, separately from the
              // detail stock.
              UtilidadesRf_sga_pkg.DAME_DISPONIBLE_GAALM(
                  contexto.Rf_sga_pkg,
                  conversor_central,
                  conversor_alternativa,
                  empresa.Grupo.Codigo,
                  empresa.Codigo,
                  articulo.Codigo,
                  almacen.Codigo,
                  out disponible1,
                  out disponible2);

              // N_LIN.Value throws InvalidOperationException if a row has no line number; C_PEND1
              // and disponible1 default to 0, while the second quantities stay nullable.
              LineaPedidoVenta linea = new LineaPedidoVenta(
                  pendiente.N_LIN.Value,
                  articulo,
                  pendiente.DESCRIP_LIN,
                  pendiente.C_PEND1 ?? 0,
                  pendiente.C_PEND2,
                  almacen,
                  ubicaciones,
                  disponible1 ?? 0,
                  disponible2);

              lineas.Add(linea);
            }

            #endregion

            // The carrier code is resolved after the lines are built and is passed as it comes to
            // Transportista.Obtener.
            string transportista_cod = contexto.Cs_accspy_pkg.DAME_GMENVIO_PEDIDO(empresa.Grupo.Codigo, empresa.Codigo, "V", tipo, numero, null, null);
            transp = Transportista.Obtener(contexto, transportista_cod);
            #endregion

            return new PedidoVenta(tipo, numero, transp, lineas.ToArray());
          }
          else return null;
        });
      }

      #endregion
    }
}
