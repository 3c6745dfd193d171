// Stand-in for the framework's transaction helper (Dalrazo.Datos.Dac.UtilidadesBd).
using System;
using System.Data;

namespace Dalrazo.Datos.Dac
{
    public static class UtilidadesBd
    {
        /// <summary>
        /// Runs the callback in a new transaction on the connection (opened if closed): commit when
        /// it returns, rollback and rethrow when it throws.
        /// </summary>
        public static T Ejecutar<T>(IDbConnection p_conexion, Func<IDbTransaction, T> p_accion)
        {
            if (p_conexion.State != ConnectionState.Open) p_conexion.Open();
            using (IDbTransaction v_transaccion = p_conexion.BeginTransaction())
            {
                T v_resultado;
                try
                {
                    v_resultado = p_accion(v_transaccion);
                }
                catch
                {
                    v_transaccion.Rollback();
                    throw;
                }
                v_transaccion.Commit();
                return v_resultado;
            }
        }

        public static void Ejecutar(IDbConnection p_conexion, Action<IDbTransaction> p_accion)
        {
            Ejecutar<object>(p_conexion, p_transaccion => { p_accion(p_transaccion); return null; });
        }
    }
}
