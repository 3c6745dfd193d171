// Stand-in for the framework's database-function binder (Dalrazo.Bd40): binds a delegate marked with
// [Nombre("PKG.FUNCION")] to the database function of that name through the connection's ADO.NET
// provider. On the PostgreSQL stand-in each package is a schema and each function a function in it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Dalrazo.Bd40
{
    /// <summary>
    /// Builds callable delegates for database functions. IN arguments are always sent as parameters,
    /// positionally; out arguments are read from the columns of the single result row, in order; a
    /// list result (IEnumerable or array) maps each row's columns to properties of the same name.
    /// </summary>
    public static class Funcion
    {
        private static readonly MethodInfo metodoInvocar = typeof(Funcion).GetMethod("Invocar", BindingFlags.NonPublic | BindingFlags.Static);

        public static T Crear<T>(IDbConnection p_conexion, string p_esquema) where T : class
        {
            Type v_tipo = typeof(T);
            NombreAttribute v_nombre = v_tipo.GetCustomAttribute<NombreAttribute>();
            if (v_nombre == null || !typeof(Delegate).IsAssignableFrom(v_tipo))
                throw new ArgumentException("El delegado no indica la función de base de datos: " + v_tipo.Name);
            string v_funcion = (p_esquema == null ? "" : p_esquema + ".") + v_nombre.Nombre.ToLowerInvariant();

            MethodInfo v_firma = v_tipo.GetMethod("Invoke");
            ParameterInfo[] v_parametros = v_firma.GetParameters();
            ParameterExpression[] v_argumentos = v_parametros.Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            ParameterExpression v_valores = Expression.Variable(typeof(object[]), "valores");
            ParameterExpression v_resultado = Expression.Variable(typeof(object), "resultado");
            List<Expression> v_cuerpo = new List<Expression>();
            v_cuerpo.Add(Expression.Assign(v_valores, Expression.NewArrayInit(typeof(object), v_argumentos.Select(a =>
                a.IsByRef ? (Expression)Expression.Constant(null) : Expression.Convert(a, typeof(object))))));
            v_cuerpo.Add(Expression.Assign(v_resultado, Expression.Call(metodoInvocar, Expression.Constant(v_funcion), Expression.Constant(v_firma), v_valores)));
            for (int i = 0; i < v_argumentos.Length; i++)
                if (v_argumentos[i].IsByRef)
                    v_cuerpo.Add(Expression.Assign(v_argumentos[i], Expression.Convert(Expression.ArrayIndex(v_valores, Expression.Constant(i)), v_parametros[i].ParameterType.GetElementType())));
            if (v_firma.ReturnType != typeof(void))
                v_cuerpo.Add(Expression.Convert(v_resultado, v_firma.ReturnType));
            else
                v_cuerpo.Add(Expression.Empty());
            return Expression.Lambda<T>(Expression.Block(v_firma.ReturnType, new[] { v_valores, v_resultado }, v_cuerpo), v_argumentos).Compile();
        }

        private static object Invocar(string p_funcion, MethodInfo p_firma, object[] p_valores)
        {
            IDbTransaction v_transaccion = (IDbTransaction)p_valores[0];
            ParameterInfo[] v_parametros = p_firma.GetParameters();
            Type v_elemento = TipoElemento(p_firma.ReturnType);
            using (IDbCommand v_comando = v_transaccion.Connection.CreateCommand())
            {
                v_comando.Transaction = v_transaccion;
                List<string> v_marcas = new List<string>();
                for (int i = 1; i < v_parametros.Length; i++)
                {
                    if (v_parametros[i].ParameterType.IsByRef) continue;
                    IDbDataParameter v_parametro = v_comando.CreateParameter();
                    v_parametro.ParameterName = "p" + i;
                    v_parametro.DbType = TipoBd(v_parametros[i].ParameterType);
                    v_parametro.Value = p_valores[i] ?? DBNull.Value;
                    v_comando.Parameters.Add(v_parametro);
                    v_marcas.Add("@p" + i);
                }
                string v_llamada = p_funcion + "(" + string.Join(", ", v_marcas) + ")";
                bool v_conSalidas = v_parametros.Any(p => p.ParameterType.IsByRef);
                v_comando.CommandText = (v_conSalidas || v_elemento != null ? "SELECT * FROM " : "SELECT ") + v_llamada;
                if (!v_conSalidas && p_firma.ReturnType == typeof(void))
                {
                    v_comando.ExecuteNonQuery();
                    return null;
                }
                using (IDataReader v_lector = v_comando.ExecuteReader())
                {
                    if (v_elemento != null)
                    {
                        IList v_lista = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(v_elemento));
                        while (v_lector.Read())
                            v_lista.Add(Registro(v_lector, v_elemento));
                        if (!p_firma.ReturnType.IsArray) return v_lista;
                        Array v_array = Array.CreateInstance(v_elemento, v_lista.Count);
                        v_lista.CopyTo(v_array, 0);
                        return v_array;
                    }
                    bool v_hayFila = v_lector.Read();
                    if (!v_conSalidas)
                        return v_hayFila ? Valor(v_lector.GetValue(0), p_firma.ReturnType) : Valor(DBNull.Value, p_firma.ReturnType);
                    int v_columna = 0;
                    for (int i = 1; i < v_parametros.Length; i++)
                        if (v_parametros[i].ParameterType.IsByRef)
                        {
                            Type v_tipoSalida = v_parametros[i].ParameterType.GetElementType();
                            p_valores[i] = Valor(v_hayFila ? v_lector.GetValue(v_columna++) : DBNull.Value, v_tipoSalida);
                        }
                    return null;
                }
            }
        }

        private static Type TipoElemento(Type p_tipo)
        {
            if (p_tipo == typeof(string) || p_tipo == typeof(void)) return null;
            if (p_tipo.IsArray) return p_tipo.GetElementType();
            if (p_tipo.IsGenericType && p_tipo.GetGenericTypeDefinition() == typeof(IEnumerable<>)) return p_tipo.GetGenericArguments()[0];
            return null;
        }

        private static object Registro(IDataReader p_lector, Type p_tipo)
        {
            object v_registro = Activator.CreateInstance(p_tipo, true);
            for (int c = 0; c < p_lector.FieldCount; c++)
            {
                PropertyInfo v_propiedad = p_tipo.GetProperty(p_lector.GetName(c), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (v_propiedad != null)
                    v_propiedad.SetValue(v_registro, Valor(p_lector.GetValue(c), v_propiedad.PropertyType));
            }
            return v_registro;
        }

        private static object Valor(object p_valor, Type p_tipo)
        {
            Type v_base = Nullable.GetUnderlyingType(p_tipo) ?? p_tipo;
            if (p_valor == null || p_valor is DBNull)
                return v_base == p_tipo && p_tipo.IsValueType ? Activator.CreateInstance(p_tipo) : null;
            return Convert.ChangeType(p_valor, v_base);
        }

        private static DbType TipoBd(Type p_tipo)
        {
            Type v_base = Nullable.GetUnderlyingType(p_tipo) ?? p_tipo;
            if (v_base == typeof(int)) return DbType.Int32;
            if (v_base == typeof(long)) return DbType.Int64;
            if (v_base == typeof(decimal)) return DbType.Decimal;
            if (v_base == typeof(DateTime)) return DbType.DateTime;
            return DbType.String;
        }
    }

    /// <summary>
    /// Error raised by a package wrapper; Source names the database function.
    /// </summary>
    public class DalrazoException : Exception
    {
        public DalrazoException(string p_mensaje, string p_origen)
            : base(p_mensaje)
        {
            this.Source = p_origen;
        }
    }

    /// <summary>
    /// Names the database function ("PKG.FUNCION") that a delegate stands for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Delegate)]
    public sealed class NombreAttribute : Attribute
    {
        public NombreAttribute(string p_nombre)
        {
            this.Nombre = p_nombre;
        }

        public string Nombre { get; private set; }
    }

    /// <summary>
    /// Declares the length of a character argument or result of a database function.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class VARCHAR2Attribute : Attribute
    {
        public VARCHAR2Attribute(int p_longitud)
        {
            this.Longitud = p_longitud;
        }

        public int Longitud { get; private set; }
    }
}
