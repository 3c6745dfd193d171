// Stand-in for the framework's data access (Dalrazo.Datos): the connector the host hands to a module,
// and the context a callback gets: one transaction plus the package objects bound to it.
using System;
using System.Data;

namespace Dalrazo.Datos
{
    public interface IConector
    {
        IDbConnection Conexion { get; }
        T Ejecutar<T>(Func<IContexto, T> p_accion);
        void Ejecutar(Action<IContexto> p_accion);
    }

    public interface IContexto
    {
        IDbTransaction Transaccion { get; }
        PaqueteCs_accspy_pkg Cs_accspy_pkg { get; }
        PaqueteRf_sga_pkg Rf_sga_pkg { get; }
    }

    /// <summary>
    /// Runs each callback in its own transaction: committed when the callback returns, rolled back
    /// when it throws (the exception goes on to the caller).
    /// </summary>
    public class Conector : IConector
    {
        public Conector(IDbConnection p_conexion)
        {
            this.Conexion = p_conexion;
        }

        public IDbConnection Conexion { get; private set; }

        public T Ejecutar<T>(Func<IContexto, T> p_accion)
        {
            return Dac.UtilidadesBd.Ejecutar(this.Conexion, p_transaccion => p_accion(new Contexto(p_transaccion)));
        }

        public void Ejecutar(Action<IContexto> p_accion)
        {
            Dac.UtilidadesBd.Ejecutar(this.Conexion, p_transaccion => p_accion(new Contexto(p_transaccion)));
        }

        private class Contexto : IContexto
        {
            public Contexto(IDbTransaction p_transaccion)
            {
                this.Transaccion = p_transaccion;
                this.Cs_accspy_pkg = new PaqueteCs_accspy_pkg(p_transaccion);
                this.Rf_sga_pkg = new PaqueteRf_sga_pkg(p_transaccion);
            }

            public IDbTransaction Transaccion { get; private set; }
            public PaqueteCs_accspy_pkg Cs_accspy_pkg { get; private set; }
            public PaqueteRf_sga_pkg Rf_sga_pkg { get; private set; }
        }
    }
}
