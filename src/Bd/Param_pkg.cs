using System;
using System.Data;
using Dalrazo.Bd40;

namespace Dalrazo.Rf.Expedicion.Bd {
  /// <summary>
  /// Paquete de parámetros de empresa
  /// </summary>
  public static class Param_pkg {
    #region DAME_PARAM_EMP
    /// <summary>
    /// Función que devuelve el valor de un parámetro de la empresa
    /// </summary>
    /// <param name="p_transaccion">Transacción en curso</param>
    /// <param name="p_empgrupo_cod">Código del grupo de empresas</param>
    /// <param name="p_emp_cod">Código de la empresa</param>
    /// <param name="p_nombre">Nombre del parámetro</param>
    /// <param name="p_defecto">Valor cuando el parámetro no está definido</param>
    /// <returns>El valor del parámetro</returns>
    public static string DAME_PARAM_EMP(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_nombre, string p_defecto = null) {
      __DAME_PARAM_EMP funcion;
      try {
        funcion = Bd40.Funcion.Crear<__DAME_PARAM_EMP>(p_transaccion.Connection, null);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "PARAM_PKG.DAME_PARAM_EMP");
      }
      try {
        return funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_nombre, p_defecto);
      } catch( Exception e ) {
        throw new DalrazoException(e.Message, "PARAM_PKG.DAME_PARAM_EMP");
      }
    }

    [Nombre("PARAM_PKG.DAME_PARAM_EMP")]
    public delegate string __DAME_PARAM_EMP(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_nombre, string p_defecto);
    #endregion
  }
}
