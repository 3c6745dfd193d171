// Stand-in for the framework's package wrappers of namespace Dalrazo.Funcion (GAART_PKG, GLOBAL and the
// CS_ACCSPY_PKG function that only the unit converters call), bound with Dalrazo.Bd40.Funcion.
using System;
using System.Data;
using Dalrazo.Bd40;

namespace Dalrazo.Funcion
{
    internal static class Paquete
    {
        /// <summary>
        /// Binds the delegate on the transaction's connection; errors carry the function's name.
        /// </summary>
        public static T Crear<T>(IDbTransaction p_transaccion) where T : class
        {
            try
            {
                return Bd40.Funcion.Crear<T>(p_transaccion.Connection, null);
            }
            catch (Exception e)
            {
                throw new DalrazoException(e.Message, typeof(T).Name.TrimStart('_'));
            }
        }
    }

    public static class Gaart_pkg
    {
        public static void DAME_UNIDADES_ARTICULO(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_gaart_cod, out string p_gaunitip_uni1, out string p_gaunitip_presen)
        {
            Paquete.Crear<__DAME_UNIDADES_ARTICULO>(p_transaccion)(p_transaccion, p_empgrupo_cod, p_gaart_cod, out p_gaunitip_uni1, out p_gaunitip_presen);
        }

        [Nombre("GAART_PKG.DAME_UNIDADES_ARTICULO")]
        public delegate void __DAME_UNIDADES_ARTICULO(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_gaart_cod, out string p_gaunitip_uni1, out string p_gaunitip_presen);
    }

    public static class Global
    {
        public static decimal? GAUNITIP_C_CONVER_GAART(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_gaart_cod, DateTime p_fecha, string p_gaunitip_origen, string p_dato, string p_gaunitip_destino, decimal? p_cantidad)
        {
            return Paquete.Crear<__GAUNITIP_C_CONVER_GAART>(p_transaccion)(p_transaccion, p_empgrupo_cod, p_gaart_cod, p_fecha, p_gaunitip_origen, p_dato, p_gaunitip_destino, p_cantidad);
        }

        [Nombre("GLOBAL.GAUNITIP_C_CONVER_GAART")]
        public delegate decimal? __GAUNITIP_C_CONVER_GAART(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_gaart_cod, DateTime p_fecha, string p_gaunitip_origen, string p_dato, string p_gaunitip_destino, decimal? p_cantidad);
    }

    public static class Cs_accspy_pkg
    {
        public static void DAME_ARTICULO_PRESEN(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_gaart_cod, out string p_gaart_descrip, out string p_uni1_descrip, out string p_presen_descrip, out string p_gaunitip_uni1, out string p_gaunitip_presen, out string p_gaunitip_presen_visual)
        {
            Paquete.Crear<__DAME_ARTICULO_PRESEN>(p_transaccion)(p_transaccion, p_empgrupo_cod, p_gaart_cod, out p_gaart_descrip, out p_uni1_descrip, out p_presen_descrip, out p_gaunitip_uni1, out p_gaunitip_presen, out p_gaunitip_presen_visual);
        }

        [Nombre("CS_ACCSPY_PKG.DAME_ARTICULO_PRESEN")]
        public delegate void __DAME_ARTICULO_PRESEN(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_gaart_cod, out string p_gaart_descrip, out string p_uni1_descrip, out string p_presen_descrip, out string p_gaunitip_uni1, out string p_gaunitip_presen, out string p_gaunitip_presen_visual);
    }
}
