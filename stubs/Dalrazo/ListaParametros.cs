// Stand-in for the framework's parameter lists (Dalrazo.ListaParametros): a list of named values stored
// in the database under a new id for the length of one call, so a package function can read them.
using System;
using System.Data;
using Dalrazo.Bd40;

namespace Dalrazo
{
    public static class ListaParametros
    {
        public delegate void AccionListaParametros(IDbTransaction p_transaccion, decimal? p_id_lisparam);

        /// <summary>
        /// Stores the values under a new list id, runs the action with that id and removes the list
        /// again; when the action fails, the caller's rollback removes it.
        /// </summary>
        public static void Ejecutar(IDbTransaction p_transaccion, AccionListaParametros p_accion, params ParamLista[] p_parametros)
        {
            decimal v_id;
            using (IDbCommand v_comando = Sql.Comando(p_transaccion, "SELECT nextval('erp.lista_parametros_id_seq')"))
                v_id = Convert.ToDecimal(v_comando.ExecuteScalar());
            foreach (ParamLista v_parametro in p_parametros)
                using (IDbCommand v_comando = Sql.Comando(p_transaccion,
                    "INSERT INTO erp.lista_parametros (id, nombre, valor_car, valor_fec) VALUES (@p0, @p1, @p2, @p3)",
                    v_id, v_parametro.Nombre, v_parametro.ValorCaracter, v_parametro.ValorFecha))
                {
                    if (v_parametro.ValorFecha == null) ((IDbDataParameter)v_comando.Parameters[3]).DbType = DbType.DateTime;
                    v_comando.ExecuteNonQuery();
                }
            p_accion(p_transaccion, v_id);
            using (IDbCommand v_comando = Sql.Comando(p_transaccion, "DELETE FROM erp.lista_parametros WHERE id = @p0", v_id))
                v_comando.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// One named value of a parameter list.
    /// </summary>
    public abstract class ParamLista
    {
        protected ParamLista(string p_nombre)
        {
            this.Nombre = p_nombre;
        }

        public string Nombre { get; private set; }
        internal virtual string ValorCaracter { get { return null; } }
        internal virtual DateTime? ValorFecha { get { return null; } }
    }

    public class ParamFec : ParamLista
    {
        private readonly DateTime valor;

        public ParamFec(string p_nombre, DateTime p_valor) : base(p_nombre)
        {
            this.valor = p_valor;
        }

        internal override DateTime? ValorFecha { get { return this.valor; } }
    }

    public class ParamCar : ParamLista
    {
        private readonly string valor;

        public ParamCar(string p_nombre, string p_valor) : base(p_nombre)
        {
            this.valor = p_valor;
        }

        internal override string ValorCaracter { get { return this.valor; } }
    }
}
