using System;
using System.Collections.Generic;
using System.Data;
using Dalrazo.Bd40;
using Dalrazo.Rf.Expedicion.Bd.Tipos;

namespace Dalrazo.Rf.Expedicion.Bd {
  /// <summary>
  /// Paquete CS_ACCSPY_PKG: pedidos, envío, bultos y generación de albaranes de venta
  /// </summary>
  public static class Cs_accspy_pkg {
    /// <summary>
    /// Registro de DAME_GVPALLETIPS
    /// </summary>
    public interface IDAME_GVPALLETIPS {
      string COD { get; }
      string DESCRIP { get; }
    }

    // The connection is taken from the transaction, so every function sees the transaction's
    // uncommitted changes.
    private static T Crear<T>(IDbTransaction p_transaccion, string p_nombre) where T : class {
      // A null transaction also fails inside this try, so it reaches the caller as a
      // DalrazoException carrying p_nombre rather than as a bare NullReferenceException.
      try {
        // Only the delegate type and the connection reach Bd40.Funcion.Crear. p_nombre is used for
        // the error text alone.
        return Bd40.Funcion.Crear<T>(p_transaccion.Connection, null);
      } catch( Exception e ) {
        // Only the message survives. The new exception adds the function name so the caller can
        // tell which database call failed.
        throw new DalrazoException(e.Message, p_nombre);
      }
    }

    #region DAME_FECHA_ALBARAN
    /// <summary>
    /// Fecha del albarán
    /// </summary>
    public static DateTime? DAME_FECHA_ALBARAN(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggalbtip_cod, int? p_n_albaran) {
      // Creation stays outside the try below because Crear already wraps its own failures under
      // the same name, so they are not wrapped twice. Every wrapper in this class has this shape.
      __DAME_FECHA_ALBARAN funcion = Crear<__DAME_FECHA_ALBARAN>(p_transaccion, "CS_ACCSPY_PKG.DAME_FECHA_ALBARAN");
      try {
        // Only this call and GGALBCAB_DAME_BULTOS_PESO take a nullable albarán number. A null is
        // handed to the database function unchanged.
        return funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggalbtip_cod, p_n_albaran);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.DAME_FECHA_ALBARAN");
      }
    }

    /// <summary>
    /// This matches the name the wrapper above puts in its errors. Renaming the function means
    /// changing all three places in the region.
    /// </summary>
    [Nombre("CS_ACCSPY_PKG.DAME_FECHA_ALBARAN")]
    public delegate DateTime? __DAME_FECHA_ALBARAN(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggalbtip_cod, int? p_n_albaran);
    #endregion

    #region CONTROL_EXISTENCIAS_SN
    /// <summary>
    /// Indica si la referencia controla existencias (S/N)
    /// </summary>
    public static string CONTROL_EXISTENCIAS_SN(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_referencia) {
      __CONTROL_EXISTENCIAS_SN funcion = Crear<__CONTROL_EXISTENCIAS_SN>(p_transaccion, "CS_ACCSPY_PKG.CONTROL_EXISTENCIAS_SN");
      try {
        // The result is an S/N string, not a bool. It is passed on exactly as returned, null
        // included.
        return funcion(p_transaccion, p_empgrupo_cod, p_referencia);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.CONTROL_EXISTENCIAS_SN");
      }
    }

    [Nombre("CS_ACCSPY_PKG.CONTROL_EXISTENCIAS_SN")]
    public delegate string __CONTROL_EXISTENCIAS_SN(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_referencia);
    #endregion

    #region TIENE_LINEAS_PENDIENTES_SN
    /// <summary>
    /// Indica si el pedido tiene líneas pendientes (S/N)
    /// </summary>
    public static string TIENE_LINEAS_PENDIENTES_SN(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido) {
      __TIENE_LINEAS_PENDIENTES_SN funcion = Crear<__TIENE_LINEAS_PENDIENTES_SN>(p_transaccion, "CS_ACCSPY_PKG.TIENE_LINEAS_PENDIENTES_SN");
      try {
        return funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggpedtip_cod, p_n_pedido);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.TIENE_LINEAS_PENDIENTES_SN");
      }
    }

    [Nombre("CS_ACCSPY_PKG.TIENE_LINEAS_PENDIENTES_SN")]
    public delegate string __TIENE_LINEAS_PENDIENTES_SN(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido);
    #endregion

    #region PON_GGPEDCAB_HIST_S
    /// <summary>
    /// Deja el pedido histórico
    /// </summary>
    public static void PON_GGPEDCAB_HIST_S(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido) {
      __PON_GGPEDCAB_HIST_S funcion = Crear<__PON_GGPEDCAB_HIST_S>(p_transaccion, "CS_ACCSPY_PKG.PON_GGPEDCAB_HIST_S");
      try {
        funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggpedtip_cod, p_n_pedido);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.PON_GGPEDCAB_HIST_S");
      }
    }

    [Nombre("CS_ACCSPY_PKG.PON_GGPEDCAB_HIST_S")]
    public delegate void __PON_GGPEDCAB_HIST_S(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido);
    #endregion

    #region DAME_ALBARANES_PED
    /// <summary>
    /// Albaranes del pedido
    /// </summary>
    public static IEnumerable<Cs_accspy_pkg__DAME_ALBARANES_PED_RES> DAME_ALBARANES_PED(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido) {
      __DAME_ALBARANES_PED funcion = Crear<__DAME_ALBARANES_PED>(p_transaccion, "CS_ACCSPY_PKG.DAME_ALBARANES_PED");
      try {
        // The try covers only the call. If the sequence is produced lazily, errors raised while
        // the caller enumerates it are not turned into DalrazoException here. The same holds for
        // the other functions that return a sequence.
        return funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggpedtip_cod, p_n_pedido);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.DAME_ALBARANES_PED");
      }
    }

    [Nombre("CS_ACCSPY_PKG.DAME_ALBARANES_PED")]
    public delegate IEnumerable<Cs_accspy_pkg__DAME_ALBARANES_PED_RES> __DAME_ALBARANES_PED(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido);
    #endregion

    #region EXISTE_PEDIDO_SN
    /// <summary>
    /// Indica si existe el pedido (S/N)
    /// </summary>
    public static string EXISTE_PEDIDO_SN(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido) {
      __EXISTE_PEDIDO_SN funcion = Crear<__EXISTE_PEDIDO_SN>(p_transaccion, "CS_ACCSPY_PKG.EXISTE_PEDIDO_SN");
      try {
        return funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggpedtip_cod, p_n_pedido);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.EXISTE_PEDIDO_SN");
      }
    }

    [Nombre("CS_ACCSPY_PKG.EXISTE_PEDIDO_SN")]
    public delegate string __EXISTE_PEDIDO_SN(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido);
    #endregion

    #region DAME_OBSER_PEDIDO
    /// <summary>
    /// Observaciones del pedido del tipo indicado
    /// </summary>
    public static string DAME_OBSER_PEDIDO(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido, string p_obstip) {
      __DAME_OBSER_PEDIDO funcion = Crear<__DAME_OBSER_PEDIDO>(p_transaccion, "CS_ACCSPY_PKG.DAME_OBSER_PEDIDO");
      try {
        return funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggpedtip_cod, p_n_pedido, p_obstip);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.DAME_OBSER_PEDIDO");
      }
    }

    [Nombre("CS_ACCSPY_PKG.DAME_OBSER_PEDIDO")]
    public delegate string __DAME_OBSER_PEDIDO(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido, string p_obstip);
    #endregion

    #region DAME_DATOS_ENVIO_PEDIDO
    /// <summary>
    /// Transportista y vehículo del pedido
    /// </summary>
    public static void DAME_DATOS_ENVIO_PEDIDO(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido, out string p_ggmenvio_cod, out string p_ggvehiculo_cod) {
      __DAME_DATOS_ENVIO_PEDIDO funcion = Crear<__DAME_DATOS_ENVIO_PEDIDO>(p_transaccion, "CS_ACCSPY_PKG.DAME_DATOS_ENVIO_PEDIDO");
      try {
        // Both out values come only from the database function. When it throws, the caller gets
        // the exception and never sees them.
        funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggpedtip_cod, p_n_pedido, out p_ggmenvio_cod, out p_ggvehiculo_cod);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.DAME_DATOS_ENVIO_PEDIDO");
      }
    }

    [Nombre("CS_ACCSPY_PKG.DAME_DATOS_ENVIO_PEDIDO")]
    public delegate void __DAME_DATOS_ENVIO_PEDIDO(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido, out string p_ggmenvio_cod, out string p_ggvehiculo_cod);
    #endregion

    #region ACTUALIZA_DATOS_ENVIO_PEDIDO
    /// <summary>
    /// Guarda transportista y vehículo en el pedido
    /// </summary>
    public static void ACTUALIZA_DATOS_ENVIO_PEDIDO(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido, string p_ggmenvio_cod, string p_ggvehiculo_cod) {
      __ACTUALIZA_DATOS_ENVIO_PEDIDO funcion = Crear<__ACTUALIZA_DATOS_ENVIO_PEDIDO>(p_transaccion, "CS_ACCSPY_PKG.ACTUALIZA_DATOS_ENVIO_PEDIDO");
      try {
        funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggpedtip_cod, p_n_pedido, p_ggmenvio_cod, p_ggvehiculo_cod);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.ACTUALIZA_DATOS_ENVIO_PEDIDO");
      }
    }

    [Nombre("CS_ACCSPY_PKG.ACTUALIZA_DATOS_ENVIO_PEDIDO")]
    public delegate void __ACTUALIZA_DATOS_ENVIO_PEDIDO(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido, string p_ggmenvio_cod, string p_ggvehiculo_cod);
    #endregion

    #region DAME_DESCRIP_TRANSPORTISTA
    /// <summary>
    /// Nombre del transportista
    /// </summary>
    public static string DAME_DESCRIP_TRANSPORTISTA(IDbTransaction p_transaccion, string p_ggmenvio_cod) {
      __DAME_DESCRIP_TRANSPORTISTA funcion = Crear<__DAME_DESCRIP_TRANSPORTISTA>(p_transaccion, "CS_ACCSPY_PKG.DAME_DESCRIP_TRANSPORTISTA");
      try {
        return funcion(p_transaccion, p_ggmenvio_cod);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.DAME_DESCRIP_TRANSPORTISTA");
      }
    }

    [Nombre("CS_ACCSPY_PKG.DAME_DESCRIP_TRANSPORTISTA")]
    public delegate string __DAME_DESCRIP_TRANSPORTISTA(IDbTransaction p_transaccion, string p_ggmenvio_cod);
    #endregion

    #region DAME_DESCRIP_GGVEHICULO
    /// <summary>
    /// Descripción del vehículo
    /// </summary>
    public static string DAME_DESCRIP_GGVEHICULO(IDbTransaction p_transaccion, string p_ggmenvio_cod, string p_ggvehiculo_cod) {
      __DAME_DESCRIP_GGVEHICULO funcion = Crear<__DAME_DESCRIP_GGVEHICULO>(p_transaccion, "CS_ACCSPY_PKG.DAME_DESCRIP_GGVEHICULO");
      try {
        return funcion(p_transaccion, p_ggmenvio_cod, p_ggvehiculo_cod);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.DAME_DESCRIP_GGVEHICULO");
      }
    }

    [Nombre("CS_ACCSPY_PKG.DAME_DESCRIP_GGVEHICULO")]
    public delegate string __DAME_DESCRIP_GGVEHICULO(IDbTransaction p_transaccion, string p_ggmenvio_cod, string p_ggvehiculo_cod);
    #endregion

    #region GGALBCAB_DAME_BULTOS_PESO
    /// <summary>
    /// Bultos y peso del albarán
    /// </summary>
    public static void GGALBCAB_DAME_BULTOS_PESO(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggalbtip_cod, int? p_n_albaran, out long? p_bultos, out decimal? p_peso) {
      __GGALBCAB_DAME_BULTOS_PESO funcion = Crear<__GGALBCAB_DAME_BULTOS_PESO>(p_transaccion, "CS_ACCSPY_PKG.GGALBCAB_DAME_BULTOS_PESO");
      try {
        // Bultos come back as long? and peso as decimal?, while TERMINA_ENTREGA and
        // TERMINA_ENTREGA_BULTO_LOTE take int and decimal. A caller feeding those must handle null
        // and narrow the long. An unchecked cast wraps, e.g. 2147483648 becomes -2147483648.
        funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggalbtip_cod, p_n_albaran, out p_bultos, out p_peso);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.GGALBCAB_DAME_BULTOS_PESO");
      }
    }

    [Nombre("CS_ACCSPY_PKG.GGALBCAB_DAME_BULTOS_PESO")]
    public delegate void __GGALBCAB_DAME_BULTOS_PESO(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggalbtip_cod, int? p_n_albaran, out long? p_bultos, out decimal? p_peso);
    #endregion

    #region DAME_PESO_ARTICULO
    /// <summary>
    /// Peso de una cantidad del artículo
    /// </summary>
    public static decimal? DAME_PESO_ARTICULO(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_gaart_cod, string p_gaalm_cod, decimal? p_unidades, decimal? p_cajas, string lote = null, string ubicacion = null) {
      __DAME_PESO_ARTICULO funcion = Crear<__DAME_PESO_ARTICULO>(p_transaccion, "CS_ACCSPY_PKG.DAME_PESO_ARTICULO");
      try {
        // lote and ubicacion default to null only in this wrapper. The delegate has no defaults,
        // so callers that omit them send null explicitly.
        return funcion(p_transaccion, p_empgrupo_cod, p_gaart_cod, p_gaalm_cod, p_unidades, p_cajas, lote, ubicacion);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.DAME_PESO_ARTICULO");
      }
    }

    [Nombre("CS_ACCSPY_PKG.DAME_PESO_ARTICULO")]
    public delegate decimal? __DAME_PESO_ARTICULO(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_gaart_cod, string p_gaalm_cod, decimal? p_unidades, decimal? p_cajas, string lote, string ubicacion);
    #endregion

    #region DAME_TRANSPORTISTAS
    /// <summary>
    /// Transportistas de la empresa
    /// </summary>
    public static IEnumerable<Cs_accspy_pkg__DAME_TRANSPORTISTAS_RES> DAME_TRANSPORTISTAS(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_filtro, decimal? p_limite) {
      __DAME_TRANSPORTISTAS funcion = Crear<__DAME_TRANSPORTISTAS>(p_transaccion, "CS_ACCSPY_PKG.DAME_TRANSPORTISTAS");
      try {
        return funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_filtro, p_limite);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.DAME_TRANSPORTISTAS");
      }
    }

    [Nombre("CS_ACCSPY_PKG.DAME_TRANSPORTISTAS")]
    public delegate IEnumerable<Cs_accspy_pkg__DAME_TRANSPORTISTAS_RES> __DAME_TRANSPORTISTAS(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_filtro, decimal? p_limite);
    #endregion

    #region DAME_GGVEHICULOS
    /// <summary>
    /// Vehículos del transportista (todos si no se indica)
    /// </summary>
    public static IEnumerable<Cs_accspy_pkg__DAME_GGVEHICULOS_RES> DAME_GGVEHICULOS(IDbTransaction p_transaccion, string p_ggmenvio_cod) {
      __DAME_GGVEHICULOS funcion = Crear<__DAME_GGVEHICULOS>(p_transaccion, "CS_ACCSPY_PKG.DAME_GGVEHICULOS");
      try {
        return funcion(p_transaccion, p_ggmenvio_cod);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.DAME_GGVEHICULOS");
      }
    }

    [Nombre("CS_ACCSPY_PKG.DAME_GGVEHICULOS")]
    public delegate IEnumerable<Cs_accspy_pkg__DAME_GGVEHICULOS_RES> __DAME_GGVEHICULOS(IDbTransaction p_transaccion, string p_ggmenvio_cod);
    #endregion

    #region EXISTE_GGMENVIO_SN
    /// <summary>
    /// Indica si existe el transportista (S/N)
    /// </summary>
    public static string EXISTE_GGMENVIO_SN(IDbTransaction p_transaccion, string p_ggmenvio_cod) {
      __EXISTE_GGMENVIO_SN funcion = Crear<__EXISTE_GGMENVIO_SN>(p_transaccion, "CS_ACCSPY_PKG.EXISTE_GGMENVIO_SN");
      try {
        return funcion(p_transaccion, p_ggmenvio_cod);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.EXISTE_GGMENVIO_SN");
      }
    }

    [Nombre("CS_ACCSPY_PKG.EXISTE_GGMENVIO_SN")]
    public delegate string __EXISTE_GGMENVIO_SN(IDbTransaction p_transaccion, string p_ggmenvio_cod);
    #endregion

    #region EXISTE_GGVEHICULO_SN
    /// <summary>
    /// Indica si existe el vehículo del transportista (S/N)
    /// </summary>
    public static string EXISTE_GGVEHICULO_SN(IDbTransaction p_transaccion, string p_ggmenvio_cod, string p_ggvehiculo_cod) {
      __EXISTE_GGVEHICULO_SN funcion = Crear<__EXISTE_GGVEHICULO_SN>(p_transaccion, "CS_ACCSPY_PKG.EXISTE_GGVEHICULO_SN");
      try {
        return funcion(p_transaccion, p_ggmenvio_cod, p_ggvehiculo_cod);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.EXISTE_GGVEHICULO_SN");
      }
    }

    [Nombre("CS_ACCSPY_PKG.EXISTE_GGVEHICULO_SN")]
    public delegate string __EXISTE_GGVEHICULO_SN(IDbTransaction p_transaccion, string p_ggmenvio_cod, string p_ggvehiculo_cod);
    #endregion

    #region DAME_GVPALLETIPS
    /// <summary>
    /// Tipos de palé
    /// </summary>
    public static IEnumerable<IDAME_GVPALLETIPS> DAME_GVPALLETIPS(IDbTransaction p_transaccion) {
      __DAME_GVPALLETIPS funcion = Crear<__DAME_GVPALLETIPS>(p_transaccion, "CS_ACCSPY_PKG.DAME_GVPALLETIPS");
      try {
        // The delegate yields Cs_accspy_pkg__DAME_GVPALLETIPS_RES. Returning that as
        // IEnumerable<IDAME_GVPALLETIPS> relies on IEnumerable covariance, which holds only while
        // that type is a class implementing IDAME_GVPALLETIPS.
        return funcion(p_transaccion);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.DAME_GVPALLETIPS");
      }
    }

    [Nombre("CS_ACCSPY_PKG.DAME_GVPALLETIPS")]
    public delegate IEnumerable<Cs_accspy_pkg__DAME_GVPALLETIPS_RES> __DAME_GVPALLETIPS(IDbTransaction p_transaccion);
    #endregion

    #region INICIA_BULTOS
    /// <summary>
    /// Inicia los bultos del albarán; devuelve el último número de bulto
    /// </summary>
    public static int? INICIA_BULTOS(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggalbtip_cod, int p_n_albaran) {
      __INICIA_BULTOS funcion = Crear<__INICIA_BULTOS>(p_transaccion, "CS_ACCSPY_PKG.INICIA_BULTOS");
      try {
        // The int? result has the same type as the bulto number CREA_BULTO and LLENA_BULTO take,
        // so it can be passed on without a cast. Nothing here checks it for null.
        return funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggalbtip_cod, p_n_albaran);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.INICIA_BULTOS");
      }
    }

    [Nombre("CS_ACCSPY_PKG.INICIA_BULTOS")]
    public delegate int? __INICIA_BULTOS(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggalbtip_cod, int p_n_albaran);
    #endregion

    #region CREA_BULTO
    /// <summary>
    /// Crea un bulto en el albarán
    /// </summary>
    public static void CREA_BULTO(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggalbtip_cod, int p_n_albaran, int? p_n_bulto, string p_gvpalletip_cod) {
      __CREA_BULTO funcion = Crear<__CREA_BULTO>(p_transaccion, "CS_ACCSPY_PKG.CREA_BULTO");
      try {
        funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggalbtip_cod, p_n_albaran, p_n_bulto, p_gvpalletip_cod);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.CREA_BULTO");
      }
    }

    [Nombre("CS_ACCSPY_PKG.CREA_BULTO")]
    public delegate void __CREA_BULTO(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggalbtip_cod, int p_n_albaran, int? p_n_bulto, string p_gvpalletip_cod);
    #endregion

    #region LLENA_BULTO
    /// <summary>
    /// Añade una línea del albarán al bulto
    /// </summary>
    public static void LLENA_BULTO(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggalbtip_cod, int p_n_albaran, string p_n_lin, int? p_n_bulto, decimal p_c_uni1) {
      __LLENA_BULTO funcion = Crear<__LLENA_BULTO>(p_transaccion, "CS_ACCSPY_PKG.LLENA_BULTO");
      try {
        // p_n_lin is the albarán line number as a string, the same type ENTREGA_LINEA returns it
        // in. The order line number elsewhere is an int.
        funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggalbtip_cod, p_n_albaran, p_n_lin, p_n_bulto, p_c_uni1);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.LLENA_BULTO");
      }
    }

    [Nombre("CS_ACCSPY_PKG.LLENA_BULTO")]
    public delegate void __LLENA_BULTO(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggalbtip_cod, int p_n_albaran, string p_n_lin, int? p_n_bulto, decimal p_c_uni1);
    #endregion

    #region TERMINA_BULTOS
    /// <summary>
    /// Termina los bultos del albarán
    /// </summary>
    public static void TERMINA_BULTOS(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggalbtip_cod, int p_n_albaran) {
      __TERMINA_BULTOS funcion = Crear<__TERMINA_BULTOS>(p_transaccion, "CS_ACCSPY_PKG.TERMINA_BULTOS");
      try {
        funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggalbtip_cod, p_n_albaran);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.TERMINA_BULTOS");
      }
    }

    [Nombre("CS_ACCSPY_PKG.TERMINA_BULTOS")]
    public delegate void __TERMINA_BULTOS(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggalbtip_cod, int p_n_albaran);
    #endregion

    #region TERMINA_ENTREGA_BULTO_LOTE
    /// <summary>
    /// Guarda transportista, peso y bultos del albarán
    /// </summary>
    public static void TERMINA_ENTREGA_BULTO_LOTE(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggalbtip_cod, int p_n_albaran, string p_ggmenvio_cod, decimal p_peso, int p_bultos, string p_dato1, string p_dato2, string p_dato3, string p_dato4, string p_modo, out string p_resultado, out string p_mensaje) {
      __TERMINA_ENTREGA_BULTO_LOTE funcion = Crear<__TERMINA_ENTREGA_BULTO_LOTE>(p_transaccion, "CS_ACCSPY_PKG.TERMINA_ENTREGA_BULTO_LOTE");
      try {
        // p_resultado and p_mensaje are not inspected here. A condition the database reports
        // through them never becomes an exception, so the caller has to check them.
        funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggalbtip_cod, p_n_albaran, p_ggmenvio_cod, p_peso, p_bultos, p_dato1, p_dato2, p_dato3, p_dato4, p_modo, out p_resultado, out p_mensaje);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.TERMINA_ENTREGA_BULTO_LOTE");
      }
    }

    [Nombre("CS_ACCSPY_PKG.TERMINA_ENTREGA_BULTO_LOTE")]
    public delegate void __TERMINA_ENTREGA_BULTO_LOTE(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggalbtip_cod, int p_n_albaran, string p_ggmenvio_cod, decimal p_peso, int p_bultos, string p_dato1, string p_dato2, string p_dato3, string p_dato4, string p_modo, out string p_resultado, out string p_mensaje);
    #endregion

    #region ELIMINAR_BULTOS
    /// <summary>
    /// Elimina los bultos del albarán
    /// </summary>
    public static void ELIMINAR_BULTOS(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggalbtip_cod, int p_n_albaran) {
      __ELIMINAR_BULTOS funcion = Crear<__ELIMINAR_BULTOS>(p_transaccion, "CS_ACCSPY_PKG.ELIMINAR_BULTOS");
      try {
        funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggalbtip_cod, p_n_albaran);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.ELIMINAR_BULTOS");
      }
    }

    [Nombre("CS_ACCSPY_PKG.ELIMINAR_BULTOS")]
    public delegate void __ELIMINAR_BULTOS(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggalbtip_cod, int p_n_albaran);
    #endregion

    #region INICIA_ENTREGA
    /// <summary>
    /// Crea la cabecera de un albarán nuevo del pedido
    /// </summary>
    public static void INICIA_ENTREGA(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido, string p_campos, decimal? p_id_lisparam, out string p_tipo_mensaje, out string p_mensaje, out string p_rowid, out string p_ggalbtip_cod, out int? p_n_albaran) {
      __INICIA_ENTREGA funcion = Crear<__INICIA_ENTREGA>(p_transaccion, "CS_ACCSPY_PKG.INICIA_ENTREGA");
      try {
        // p_n_albaran comes back nullable, but ENTREGA_LINEA, ENTREGA_LOTE, TERMINA_ENTREGA_LINEA
        // and TERMINA_ENTREGA need an int. Reading .Value on a null number throws
        // InvalidOperationException in the caller. p_tipo_mensaje and p_mensaje are likewise left
        // for the caller to check.
        funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggpedtip_cod, p_n_pedido, p_campos, p_id_lisparam, out p_tipo_mensaje, out p_mensaje, out p_rowid, out p_ggalbtip_cod, out p_n_albaran);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.INICIA_ENTREGA");
      }
    }

    [Nombre("CS_ACCSPY_PKG.INICIA_ENTREGA")]
    public delegate void __INICIA_ENTREGA(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido, string p_campos, decimal? p_id_lisparam, out string p_tipo_mensaje, out string p_mensaje, out string p_rowid, out string p_ggalbtip_cod, out int? p_n_albaran);
    #endregion

    #region ENTREGA_LINEA
    /// <summary>
    /// Entrega una línea del pedido en el albarán
    /// </summary>
    public static void ENTREGA_LINEA(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido, int p_n_lin_pedido, string p_ggalbtip_cod, int p_n_albaran, decimal? p_c_prep1, decimal? p_c_prep2, string p_dato1, string p_dato2, out string p_tipo_mensaje, out string p_mensaje, out string p_tipo_expedicion, out string p_n_lin) {
      __ENTREGA_LINEA funcion = Crear<__ENTREGA_LINEA>(p_transaccion, "CS_ACCSPY_PKG.ENTREGA_LINEA");
      try {
        // The returned p_n_lin has the same name and string type as the p_n_lin that ENTREGA_LOTE,
        // TERMINA_ENTREGA_LINEA and LLENA_BULTO take.
        funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggpedtip_cod, p_n_pedido, p_n_lin_pedido, p_ggalbtip_cod, p_n_albaran, p_c_prep1, p_c_prep2, p_dato1, p_dato2, out p_tipo_mensaje, out p_mensaje, out p_tipo_expedicion, out p_n_lin);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.ENTREGA_LINEA");
      }
    }

    [Nombre("CS_ACCSPY_PKG.ENTREGA_LINEA")]
    public delegate void __ENTREGA_LINEA(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido, int p_n_lin_pedido, string p_ggalbtip_cod, int p_n_albaran, decimal? p_c_prep1, decimal? p_c_prep2, string p_dato1, string p_dato2, out string p_tipo_mensaje, out string p_mensaje, out string p_tipo_expedicion, out string p_n_lin);
    #endregion

    #region ENTREGA_LOTE
    /// <summary>
    /// Entrega una ubicación y lote de la línea
    /// </summary>
    public static void ENTREGA_LOTE(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido, int p_n_lin_pedido, string p_ggalbtip_cod, int p_n_albaran, string p_n_lin, string p_gaart_cod, string p_gaalm_cod, string p_gaubic_cod, string p_lote, decimal? p_c_prep1, decimal? p_c_prep2, string p_dato1, string p_dato2, out string p_tipo_mensaje, out string p_mensaje, out string p_tipo_expedicion) {
      __ENTREGA_LOTE funcion = Crear<__ENTREGA_LOTE>(p_transaccion, "CS_ACCSPY_PKG.ENTREGA_LOTE");
      try {
        // Unlike ENTREGA_LINEA, this returns no line number. It takes an existing p_n_lin as
        // input.
        funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggpedtip_cod, p_n_pedido, p_n_lin_pedido, p_ggalbtip_cod, p_n_albaran, p_n_lin, p_gaart_cod, p_gaalm_cod, p_gaubic_cod, p_lote, p_c_prep1, p_c_prep2, p_dato1, p_dato2, out p_tipo_mensaje, out p_mensaje, out p_tipo_expedicion);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.ENTREGA_LOTE");
      }
    }

    [Nombre("CS_ACCSPY_PKG.ENTREGA_LOTE")]
    public delegate void __ENTREGA_LOTE(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido, int p_n_lin_pedido, string p_ggalbtip_cod, int p_n_albaran, string p_n_lin, string p_gaart_cod, string p_gaalm_cod, string p_gaubic_cod, string p_lote, decimal? p_c_prep1, decimal? p_c_prep2, string p_dato1, string p_dato2, out string p_tipo_mensaje, out string p_mensaje, out string p_tipo_expedicion);
    #endregion

    #region TERMINA_ENTREGA_LINEA
    /// <summary>
    /// Termina la entrega de la línea
    /// </summary>
    public static void TERMINA_ENTREGA_LINEA(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido, int p_n_lin_pedido, string p_ggalbtip_cod, int p_n_albaran, string p_n_lin, string p_dato1, string p_dato2, out string p_tipo_mensaje, out string p_mensaje) {
      __TERMINA_ENTREGA_LINEA funcion = Crear<__TERMINA_ENTREGA_LINEA>(p_transaccion, "CS_ACCSPY_PKG.TERMINA_ENTREGA_LINEA");
      try {
        funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggpedtip_cod, p_n_pedido, p_n_lin_pedido, p_ggalbtip_cod, p_n_albaran, p_n_lin, p_dato1, p_dato2, out p_tipo_mensaje, out p_mensaje);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.TERMINA_ENTREGA_LINEA");
      }
    }

    [Nombre("CS_ACCSPY_PKG.TERMINA_ENTREGA_LINEA")]
    public delegate void __TERMINA_ENTREGA_LINEA(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggpedtip_cod, int p_n_pedido, int p_n_lin_pedido, string p_ggalbtip_cod, int p_n_albaran, string p_n_lin, string p_dato1, string p_dato2, out string p_tipo_mensaje, out string p_mensaje);
    #endregion

    #region TERMINA_ENTREGA
    /// <summary>
    /// Cierra el albarán con transportista, vehículo, peso y bultos
    /// </summary>
    public static void TERMINA_ENTREGA(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggalbtip_cod, int p_n_albaran, string p_ggmenvio_cod, decimal p_peso, int p_bultos, string p_gvpalletip_cod, string p_dato1, decimal? p_id_lisparam, string p_dato2, out string p_tipo_mensaje, out string p_mensaje) {
      __TERMINA_ENTREGA funcion = Crear<__TERMINA_ENTREGA>(p_transaccion, "CS_ACCSPY_PKG.TERMINA_ENTREGA");
      try {
        // As in INICIA_ENTREGA, the outcome reported in p_tipo_mensaje and p_mensaje is not
        // inspected here. Only a failed call raises DalrazoException.
        funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_tipo_doc, p_ggalbtip_cod, p_n_albaran, p_ggmenvio_cod, p_peso, p_bultos, p_gvpalletip_cod, p_dato1, p_id_lisparam, p_dato2, out p_tipo_mensaje, out p_mensaje);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "CS_ACCSPY_PKG.TERMINA_ENTREGA");
      }
    }

    [Nombre("CS_ACCSPY_PKG.TERMINA_ENTREGA")]
    public delegate void __TERMINA_ENTREGA(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tipo_doc, string p_ggalbtip_cod, int p_n_albaran, string p_ggmenvio_cod, decimal p_peso, int p_bultos, string p_gvpalletip_cod, string p_dato1, decimal? p_id_lisparam, string p_dato2, out string p_tipo_mensaje, out string p_mensaje);
    #endregion
  }
}
