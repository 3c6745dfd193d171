/*
 * Builds converters between the unit a quantity is stored in and the visual unit, which the SGA
 * parameter sets to the article's first unit (UNI1) or its presentation unit (PRESEN). The Obtener
 * overloads validate arguments and return one of two private classes: ConversorUnidadesArticulo,
 * tied to one article with both unit codes fixed at construction, and ConversorUnidades, tied only
 * to the group code, which looks up each article's units on every call. Both keep the caller's
 * transaction and leave the conversion to Global.GAUNITIP_C_CONVER_GAART, skipping that call when
 * the two units match.
 */
using System;
using System.Data;
using Dalrazo.Funcion;

namespace Dalrazo.Bd.ConversionUnidades
{
    public static class Conversor
    {
        /// <summary>
        /// The stored unit is given directly as p_gaunitip_ori, while the visual unit is looked up
        /// once through Gaart_pkg.DAME_UNIDADES_ARTICULO, so the returned object keeps those codes
        /// even if they later change in the database.
        /// </summary>
        public static IConversorUnidadesArticulo Obtener(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_gaart_cod, string p_gaunitip_ori, string p_paramSGA_GAUNITIP_VISUAL)
        {
            if (p_empgrupo_cod == null)
                throw new ArgumentNullException("p_empgrupo_cod");

            if (p_gaart_cod == null)
                throw new ArgumentNullException("p_gaart_cod");

            // The comparison is ordinal and case-sensitive, so null or "uni1" also throws, and it
            // runs before any database lookup.
            if (p_paramSGA_GAUNITIP_VISUAL != "UNI1" && p_paramSGA_GAUNITIP_VISUAL != "PRESEN")
                throw new ArgumentException("Solo se permite 'UNI1' o 'PRESEN'", "p_paramSGA_GAUNITIP_VISUAL");

            string gaunitip_uni1, gaunitip_presen;

            Gaart_pkg.DAME_UNIDADES_ARTICULO(p_transaccion, p_empgrupo_cod, p_gaart_cod, out gaunitip_uni1, out gaunitip_presen);

            string unidadDestino;

            // Any value that gets past the check and is not UNI1 is PRESEN, so the presentation
            // unit becomes the target.
            if (p_paramSGA_GAUNITIP_VISUAL == "UNI1")
                unidadDestino = gaunitip_uni1;
            else
                unidadDestino = gaunitip_presen;

            return new ConversorUnidadesArticulo(p_transaccion, p_empgrupo_cod, p_gaart_cod, p_gaunitip_ori, unidadDestino);
        }

        /// <summary>
        /// The stored unit is not passed in but picked from the looked-up pair: PrimeraUnidad takes
        /// the first unit, any other value the presentation unit. Example: with UNI1 and
        /// PrimeraUnidad, source and target are the same code, so the converter returns every
        /// quantity unchanged.
        /// </summary>
        public static IConversorUnidadesArticulo Obtener(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_gaart_cod, TipoUnidadArticulo p_tipoUnidadArticulo, string p_paramSGA_GAUNITIP_VISUAL)
        {
            if (p_empgrupo_cod == null)
                throw new ArgumentNullException("p_empgrupo_cod");

            if (p_gaart_cod == null)
                throw new ArgumentNullException("p_gaart_cod");

            if (p_paramSGA_GAUNITIP_VISUAL != "UNI1" && p_paramSGA_GAUNITIP_VISUAL != "PRESEN")
                throw new ArgumentException("Solo se permite 'UNI1' o 'PRESEN'", "p_paramSGA_GAUNITIP_VISUAL");

            string gaunitip_uni1, gaunitip_presen;

            Gaart_pkg.DAME_UNIDADES_ARTICULO(p_transaccion, p_empgrupo_cod, p_gaart_cod, out gaunitip_uni1, out gaunitip_presen);

            string unidadDestino;

            if (p_paramSGA_GAUNITIP_VISUAL == "UNI1")
                unidadDestino = gaunitip_uni1;
            else
                unidadDestino = gaunitip_presen;

            if (p_tipoUnidadArticulo == ConversionUnidades.TipoUnidadArticulo.PrimeraUnidad)
                return new ConversorUnidadesArticulo(p_transaccion, p_empgrupo_cod, p_gaart_cod, gaunitip_uni1, unidadDestino);
            else
                return new ConversorUnidadesArticulo(p_transaccion, p_empgrupo_cod, p_gaart_cod, gaunitip_presen, unidadDestino);
        }

        /// <summary>
        /// Only the group code and the visual setting are checked; article codes come with each
        /// call, so one instance can serve many articles within the same transaction.
        /// </summary>
        public static IConversorUnidades Obtener(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_paramSGA_GAUNITIP_VISUAL)
        {
            if (p_empgrupo_cod == null)
                throw new ArgumentNullException("p_empgrupo_cod");

            if (p_paramSGA_GAUNITIP_VISUAL != "UNI1" && p_paramSGA_GAUNITIP_VISUAL != "PRESEN")
                throw new ArgumentException("Solo se permite 'UNI1' o 'PRESEN'", "p_paramSGA_GAUNITIP_VISUAL");

            return new ConversorUnidades(p_transaccion, p_empgrupo_cod, p_paramSGA_GAUNITIP_VISUAL);
        }

        /// <summary>
        /// Fixed-pair converter: gaunitip_ori is the unit quantities are stored in and gaunitip_des
        /// the visual unit, both set once by Obtener.
        /// </summary>
        class ConversorUnidadesArticulo : IConversorUnidadesArticulo
        {
            IDbTransaction transaccion;
            string empgrupo_cod;
            string gaart_cod;
            string gaunitip_ori;
            string gaunitip_des;

            public ConversorUnidadesArticulo(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_gaart_cod, string p_gaunitip_cod, string p_gaunitip_des)
            {
                transaccion = p_transaccion;
                empgrupo_cod = p_empgrupo_cod;
                gaart_cod = p_gaart_cod;
                gaunitip_ori = p_gaunitip_cod;
                gaunitip_des = p_gaunitip_des;
            }

            /// <summary>
            /// Visual to stored: equal codes return the input as is, null included; otherwise the
            /// two codes go to the global routine in the reverse order from ConvertirAVisual.
            /// </summary>
            public decimal? ConvertirVisual(decimal? p_cantidadVisual)
            {
                if (gaunitip_ori == gaunitip_des)
                    return p_cantidadVisual;

                return Global.GAUNITIP_C_CONVER_GAART(transaccion, empgrupo_cod, gaart_cod, DateTime.Now, gaunitip_des, null, gaunitip_ori, p_cantidadVisual);
            }

            /// <summary>
            /// Stored to visual, passing origin and destination in the opposite order to
            /// ConvertirVisual.
            /// </summary>
            public decimal? ConvertirAVisual(decimal? p_cantidad)
            {
                if (gaunitip_ori == gaunitip_des)
                    return p_cantidad;

                return Global.GAUNITIP_C_CONVER_GAART(transaccion, empgrupo_cod, gaart_cod, DateTime.Now, gaunitip_ori, null, gaunitip_des, p_cantidad);
            }
        }

        /// <summary>
        /// Resolves units from the article code on each call, so every conversion costs at least
        /// one lookup before the conversion routine.
        /// </summary>
        class ConversorUnidades : IConversorUnidades
        {
            IDbTransaction transaccion;
            string empgrupo_cod;
            string paramSGA_GAUNITIP_VISUAL;

            public ConversorUnidades(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_paramSGA_GAUNITIP_VISUAL)
            {
                transaccion = p_transaccion;
                empgrupo_cod = p_empgrupo_cod;
                paramSGA_GAUNITIP_VISUAL = p_paramSGA_GAUNITIP_VISUAL;
            }

            /// <summary>
            /// Turns the TipoUnidadArticulo into a concrete code through
            /// Gaart_pkg.DAME_UNIDADES_ARTICULO, then delegates to the string-code overload, which
            /// makes its own lookup for the visual unit.
            /// </summary>
            public decimal? ConvertirVisual(string p_gaart_cod, TipoUnidadArticulo p_tipoUnidadArticulo, decimal? p_cantidadVisual)
            {
                string gaunitip_uni1, gaunitip_presen;

                Gaart_pkg.DAME_UNIDADES_ARTICULO(transaccion, empgrupo_cod, p_gaart_cod, out gaunitip_uni1, out gaunitip_presen);

                if (p_tipoUnidadArticulo == TipoUnidadArticulo.PrimeraUnidad)
                    return this.ConvertirVisual(p_gaart_cod, gaunitip_uni1, p_cantidadVisual);
                else
                    return this.ConvertirVisual(p_gaart_cod, gaunitip_presen, p_cantidadVisual);
            }

            public decimal? ConvertirAVisual(string p_gaart_cod, TipoUnidadArticulo p_tipoUnidadArticulo, decimal? p_cantidad)
            {
                string dato1, dato2, dato3, gaunitip_uni1, gaunitip_presen, gaunitip_presen_visual;

                // Only the first-unit, presentation and visual presentation codes are used; dato1
                // to dato3 are discarded.
                Cs_accspy_pkg.DAME_ARTICULO_PRESEN(transaccion, empgrupo_cod, p_gaart_cod, out dato1, out dato2, out dato3, out gaunitip_uni1, out gaunitip_presen, out gaunitip_presen_visual);

                string gaunitip_ori;

                if (p_tipoUnidadArticulo == TipoUnidadArticulo.PrimeraUnidad)
                    gaunitip_ori = gaunitip_uni1;
                else
                    gaunitip_ori = gaunitip_presen;

                string gaunitip_visual;

                // With PRESEN the visual unit is the visual presentation code from this lookup,
                // not the plain presentation code.
                if (paramSGA_GAUNITIP_VISUAL == "UNI1")
                    gaunitip_visual = gaunitip_uni1;
                else
                    gaunitip_visual = gaunitip_presen_visual;

                // Unlike the string-code overloads there is no empty-code test, so conversion is
                // skipped only when the two codes are equal.
                if (gaunitip_ori == gaunitip_visual)
                    return p_cantidad;

                return Global.GAUNITIP_C_CONVER_GAART(transaccion, empgrupo_cod, p_gaart_cod, DateTime.Now, gaunitip_ori, null, gaunitip_visual, p_cantidad);
            }

            public decimal? ConvertirVisual(string p_gaart_cod, string p_gaunitip_cod, decimal? p_cantidadVisual)
            {
                string dato1, dato2, dato3, gaunitip_uni1, gaunitip_presen, gaunitip_presen_visual;

                Cs_accspy_pkg.DAME_ARTICULO_PRESEN(transaccion, empgrupo_cod, p_gaart_cod, out dato1, out dato2, out dato3, out gaunitip_uni1, out gaunitip_presen, out gaunitip_presen_visual);

                string gaunitip_visual;

                if (paramSGA_GAUNITIP_VISUAL == "UNI1")
                    gaunitip_visual = gaunitip_uni1;
                else
                    gaunitip_visual = gaunitip_presen_visual;

                // Returns the input as is when the codes match or either one is null or empty, so
                // an article with no visual unit configured passes quantities through.
                if (p_gaunitip_cod == gaunitip_visual || String.IsNullOrEmpty(p_gaunitip_cod) || String.IsNullOrEmpty(gaunitip_visual))
                    return p_cantidadVisual;

                return Global.GAUNITIP_C_CONVER_GAART(transaccion, empgrupo_cod, p_gaart_cod, DateTime.Now, gaunitip_visual, null, p_gaunitip_cod, p_cantidadVisual);
            }

            public decimal? ConvertirAVisual(string p_gaart_cod, string p_gaunitip_cod, decimal? p_cantidad)
            {
                string dato1, dato2, dato3, gaunitip_uni1, gaunitip_presen, gaunitip_presen_visual;

                Cs_accspy_pkg.DAME_ARTICULO_PRESEN(transaccion, empgrupo_cod, p_gaart_cod, out dato1, out dato2, out dato3, out gaunitip_uni1, out gaunitip_presen, out gaunitip_presen_visual);

                string gaunitip_visual;

                if (paramSGA_GAUNITIP_VISUAL == "UNI1")
                    gaunitip_visual = gaunitip_uni1;
                else
                    gaunitip_visual = gaunitip_presen_visual;

                if (p_gaunitip_cod == gaunitip_visual || String.IsNullOrEmpty(p_gaunitip_cod) || String.IsNullOrEmpty(gaunitip_visual))
                    return p_cantidad;

                // Mirror of ConvertirVisual: the caller's code is the origin and the visual unit
                // the destination.
                return Global.GAUNITIP_C_CONVER_GAART(transaccion, empgrupo_cod, p_gaart_cod, DateTime.Now, p_gaunitip_cod, null, gaunitip_visual, p_cantidad);
            }
        }
    }
}
