using System;
using System.Data;
using Dalrazo.Bd40;

namespace Dalrazo.Rf.Expedicion.Bd {
  /// <summary>
  /// Paquete de modenvio
  /// </summary>
  public static class Ggmenvio_pkg {
    #region DESCRIP
    /// <summary>
    /// Función que devuelve la descripción del código de módenvio
    /// </summary>
    /// <param name="p_transaccion">Transacción en curso</param>
    /// <param name="p_ggmenvio_cod">Código del módenvio</param>
    /// <returns>La descripción de la forma de envío</returns>
    public static string DESCRIP(
                               IDbTransaction p_transaccion,
                               string p_ggmenvio_cod) {
      // The connection is taken from the transaction so the function runs on the same connection
      // and sees uncommitted changes of the current transaction.
      IDbConnection conexion = p_transaccion.Connection;
      __DESCRIP funcion;
      string resultado;
      try {
        // Creation and invocation are wrapped separately, yet both rethrow with the same source,
        // so callers cannot tell a build failure from a database error except by message.
        funcion = Bd40.Funcion.Crear<__DESCRIP>(conexion, null);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "GGMENVIO_PKG.DESCRIP");
      }
      try {
        // The code is sent as VARCHAR2(4) and the result comes back as VARCHAR2(4000), as declared
        // on the delegate.
        resultado = funcion(p_transaccion, p_ggmenvio_cod);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "GGMENVIO_PKG.DESCRIP");
      }
      return resultado;
    }

    /// <summary>
    /// Delegado que muestra la definición de la función DESCRIP.
    /// </summary>
    /// <param name="p_transaccion">Transacción en curso</param>
    /// <param name="p_ggmenvio_cod">Código del módenvio</param>
    [Nombre("GGMENVIO_PKG.DESCRIP")]
    [return: VARCHAR2(4000)]
    public delegate string __DESCRIP(
                                   IDbTransaction p_transaccion,
                                   [VARCHAR2(4)] string p_ggmenvio_cod);
    #endregion
  }
}
