// Stand-in for the framework's package objects of a context (CS_ACCSPY_PKG and RF_SGA_PKG bound to the
// context's transaction) and for its wrappers that take unit converters: quantities come from the
// database in the article's own units and go to the caller in the display unit, through the converters.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dalrazo.Bd.ConversionUnidades;
using Dalrazo.Bd40;
using Dalrazo.Rf.Expedicion.Bd.Tipos;
using Modulo = Dalrazo.Rf.Expedicion.Bd;

namespace Dalrazo.Datos
{
    public class PaqueteCs_accspy_pkg
    {
        internal PaqueteCs_accspy_pkg(IDbTransaction p_transaccion)
        {
            this.Transaccion = p_transaccion;
        }

        internal IDbTransaction Transaccion { get; private set; }

        public string EXISTE_PEDIDO_SN(string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido)
        {
            return Modulo.Cs_accspy_pkg.EXISTE_PEDIDO_SN(this.Transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggpedtip_cod, p_n_pedido);
        }

        public void GGALBCAB_DAME_BULTOS_PESO(string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggalbtip_cod, int? p_n_albaran, out long? p_bultos, out decimal? p_peso)
        {
            Modulo.Cs_accspy_pkg.GGALBCAB_DAME_BULTOS_PESO(this.Transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggalbtip_cod, p_n_albaran, out p_bultos, out p_peso);
        }

        public string DAME_GMENVIO_PEDIDO(string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido, string p_dato1, string p_dato2)
        {
            return Bd40.Funcion.Crear<__DAME_GMENVIO_PEDIDO>(this.Transaccion.Connection, null)(this.Transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggpedtip_cod, p_n_pedido, p_dato1, p_dato2);
        }

        public decimal? DAME_GGPEDLIN_C_SERV1(string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido, int p_n_lin)
        {
            return Bd40.Funcion.Crear<__DAME_GGPEDLIN_C_SERV1>(this.Transaccion.Connection, null)(this.Transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggpedtip_cod, p_n_pedido, p_n_lin);
        }

        public void ACTUALIZA_GGPEDLIN_C_UNI1(string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido, int p_n_lin, decimal p_c_uni1)
        {
            Bd40.Funcion.Crear<__ACTUALIZA_GGPEDLIN_C_UNI1>(this.Transaccion.Connection, null)(this.Transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggpedtip_cod, p_n_pedido, p_n_lin, p_c_uni1);
        }

        [Nombre("CS_ACCSPY_PKG.DAME_GMENVIO_PEDIDO")]
        public delegate string __DAME_GMENVIO_PEDIDO(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido, string p_dato1, string p_dato2);
        [Nombre("CS_ACCSPY_PKG.DAME_GGPEDLIN_C_SERV1")]
        public delegate decimal? __DAME_GGPEDLIN_C_SERV1(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido, int p_n_lin);
        [Nombre("CS_ACCSPY_PKG.ACTUALIZA_GGPEDLIN_C_UNI1")]
        public delegate void __ACTUALIZA_GGPEDLIN_C_UNI1(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido, int p_n_lin, decimal p_c_uni1);
        [Nombre("CS_ACCSPY_PKG.DAME_ARTICULOS_PENDIENTES")]
        public delegate IEnumerable<Cs_accspy_pkg__DAME_ARTICULOS_PENDIENTES_RES> __DAME_ARTICULOS_PENDIENTES(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido, string p_dato1, string p_dato2);
        [Nombre("CS_ACCSPY_PKG.DAME_EXISTENCIAS_ALMACEN")]
        public delegate void __DAME_EXISTENCIAS_ALMACEN(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_gaart_cod, string p_gaalmnom_cod, out decimal? p_cantidad1, out decimal? p_cantidad2);
        [Nombre("CS_ACCSPY_PKG.DAME_UBICACIONES_LOTES")]
        public delegate IEnumerable<Cs_accspy_pkg__DAME_UBICACIONES_LOTES_RES> __DAME_UBICACIONES_LOTES(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_gaart_cod, string p_gaalmnom_cod, string p_filtro);
    }

    public class PaqueteRf_sga_pkg
    {
        internal PaqueteRf_sga_pkg(IDbTransaction p_transaccion)
        {
            this.Transaccion = p_transaccion;
        }

        internal IDbTransaction Transaccion { get; private set; }

        [Nombre("RF_SGA_PKG.DAME_DISPONIBLE_GAALM")]
        public delegate void __DAME_DISPONIBLE_GAALM(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_gaart_cod, string p_gaalm_cod, out decimal? p_disponible1, out decimal? p_disponible2);
    }

    public static class UtilidadesCs_accspy_pkg
    {
        /// <summary>
        /// Pending order lines; the first pending quantity is handed on in the display unit.
        /// </summary>
        public static IEnumerable<Cs_accspy_pkg__DAME_ARTICULOS_PENDIENTES_RES> DAME_ARTICULOS_PENDIENTES(PaqueteCs_accspy_pkg p_paquete, IConversorUnidades p_conversor, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido, string p_dato1, string p_dato2)
        {
            IDbTransaction v_transaccion = p_paquete.Transaccion;
            List<Cs_accspy_pkg__DAME_ARTICULOS_PENDIENTES_RES> v_lineas = Bd40.Funcion.Crear<PaqueteCs_accspy_pkg.__DAME_ARTICULOS_PENDIENTES>(v_transaccion.Connection, null)(v_transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggpedtip_cod, p_n_pedido, p_dato1, p_dato2).ToList();
            foreach (Cs_accspy_pkg__DAME_ARTICULOS_PENDIENTES_RES v_linea in v_lineas)
                v_linea.C_PEND1 = p_conversor.ConvertirAVisual(v_linea.GAART_COD, TipoUnidadArticulo.PrimeraUnidad, v_linea.C_PEND1);
            return v_lineas;
        }

        /// <summary>
        /// Stock of the article in the warehouse; the first quantity in the display unit, the second
        /// in the article's second unit.
        /// </summary>
        public static void DAME_EXISTENCIAS_ALMACEN(PaqueteCs_accspy_pkg p_paquete, IConversorUnidadesArticulo p_conversorCentral, IConversorUnidadesArticulo p_conversorAlternativa, string p_empgrupo_cod, string p_gaart_cod, string p_gaalmnom_cod, out decimal? p_cantidad1, out decimal? p_cantidad2)
        {
            IDbTransaction v_transaccion = p_paquete.Transaccion;
            decimal? v_cantidad1;
            Bd40.Funcion.Crear<PaqueteCs_accspy_pkg.__DAME_EXISTENCIAS_ALMACEN>(v_transaccion.Connection, null)(v_transaccion, p_empgrupo_cod, p_gaart_cod, p_gaalmnom_cod, out v_cantidad1, out p_cantidad2);
            p_cantidad1 = p_conversorCentral.ConvertirAVisual(v_cantidad1);
        }

        public static IEnumerable<Cs_accspy_pkg__DAME_UBICACIONES_LOTES_RES> DAME_UBICACIONES_LOTES(PaqueteCs_accspy_pkg p_paquete, IConversorUnidadesArticulo p_conversorCentral, IConversorUnidadesArticulo p_conversorAlternativa, string p_empgrupo_cod, string p_gaart_cod, string p_gaalmnom_cod, string p_filtro)
        {
            IDbTransaction v_transaccion = p_paquete.Transaccion;
            List<Cs_accspy_pkg__DAME_UBICACIONES_LOTES_RES> v_existencias = Bd40.Funcion.Crear<PaqueteCs_accspy_pkg.__DAME_UBICACIONES_LOTES>(v_transaccion.Connection, null)(v_transaccion, p_empgrupo_cod, p_gaart_cod, p_gaalmnom_cod, p_filtro).ToList();
            foreach (Cs_accspy_pkg__DAME_UBICACIONES_LOTES_RES v_existencia in v_existencias)
                v_existencia.CANTIDAD1 = p_conversorCentral.ConvertirAVisual(v_existencia.CANTIDAD1);
            return v_existencias;
        }

        /// <summary>
        /// Weight of a quantity given in the display unit: it is converted to the article's first
        /// and second units for the module's wrapper.
        /// </summary>
        public static decimal? DAME_PESO_ARTICULO(PaqueteCs_accspy_pkg p_paquete, IConversorUnidadesArticulo p_conversorCentral, IConversorUnidadesArticulo p_conversorAlternativa, string p_empgrupo_cod, string p_gaart_cod, string p_gaalm_cod, decimal p_cantidad, string p_dato1, string p_dato2, string p_dato3, string p_lote, string p_ubicacion, string p_dato4, string p_dato5)
        {
            return Modulo.Cs_accspy_pkg.DAME_PESO_ARTICULO(p_paquete.Transaccion, p_empgrupo_cod, p_gaart_cod, p_gaalm_cod, p_conversorCentral.ConvertirVisual(p_cantidad), p_conversorAlternativa.ConvertirVisual(p_cantidad), lote: p_lote, ubicacion: p_ubicacion);
        }
    }

    public static class UtilidadesRf_sga_pkg
    {
        public static void DAME_DISPONIBLE_GAALM(PaqueteRf_sga_pkg p_paquete, IConversorUnidadesArticulo p_conversorCentral, IConversorUnidadesArticulo p_conversorAlternativa, string p_empgrupo_cod, string p_emp_cod, string p_gaart_cod, string p_gaalm_cod, out decimal? p_disponible1, out decimal? p_disponible2)
        {
            IDbTransaction v_transaccion = p_paquete.Transaccion;
            decimal? v_disponible1;
            Bd40.Funcion.Crear<PaqueteRf_sga_pkg.__DAME_DISPONIBLE_GAALM>(v_transaccion.Connection, null)(v_transaccion, p_empgrupo_cod, p_emp_cod, p_gaart_cod, p_gaalm_cod, out v_disponible1, out p_disponible2);
            p_disponible1 = p_conversorCentral.ConvertirAVisual(v_disponible1);
        }
    }

    public static class UtilidadesContexto
    {
        public static IConversorUnidades ObtenerConversor(IContexto p_contexto, Entidades.IGrupoEmpresa p_grupo, string p_codigoModeloUnidad)
        {
            return Conversor.Obtener(p_contexto.Transaccion, p_grupo.Codigo, p_codigoModeloUnidad);
        }

        public static IConversorUnidadesArticulo ObtenerConversor(IContexto p_contexto, Entidades.IGrupoEmpresa p_grupo, Entidades.Articulo p_articulo, string p_unidad, string p_codigoModeloUnidad)
        {
            return Conversor.Obtener(p_contexto.Transaccion, p_grupo.Codigo, p_articulo.Codigo, p_unidad, p_codigoModeloUnidad);
        }
    }
}
