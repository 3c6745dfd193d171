// Stand-in helper of the framework's data layer: a command on the transaction's connection with its
// values bound as parameters (@p0, @p1, ...).
using System;
using System.Data;

namespace Dalrazo.Bd40
{
    internal static class Sql
    {
        public static IDbCommand Comando(IDbTransaction p_transaccion, string p_sql, params object[] p_valores)
        {
            IDbCommand v_comando = p_transaccion.Connection.CreateCommand();
            v_comando.Transaction = p_transaccion;
            v_comando.CommandText = p_sql;
            for (int i = 0; i < p_valores.Length; i++)
            {
                IDbDataParameter v_parametro = v_comando.CreateParameter();
                v_parametro.ParameterName = "p" + i;
                v_parametro.Value = p_valores[i] ?? DBNull.Value;
                if (p_valores[i] == null) v_parametro.DbType = DbType.String;
                v_comando.Parameters.Add(v_parametro);
            }
            return v_comando;
        }
    }
}
