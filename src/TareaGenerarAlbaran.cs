/*
 * Wraps AlbaranVenta.GenerarAlbaran as a task. The constructor only stores the arguments, Ejecutar
 * reports progress and then generates the albarán, and the result is exposed through Albaran.
 */
using System;
using Dalrazo.Datos;
using Dalrazo.Datos.Logica;
using Dalrazo.Datos.Entidades;

namespace Dalrazo.Rf.Expedicion
{
    public class TareaGenerarAlbaran : ITareaGenerarAlbaran
    {
        #region Miembros

        private System.Data.IDbTransaction transaccion;
        private string empgrupo_cod;
        private string emp_cod;
        private IPedido pedido;

        private string ggalbtip_cod;
        /// <summary>
        /// A null number, or a null or empty ggalbtip_cod, makes GenerarAlbaran start a new albarán
        /// instead of reusing one.
        /// </summary>
        private int? n_albaran;
        private string gvpalletip_cod;

        private AlbaranVenta albaran;
        private string ggmenvio_cod;
        private string ggvehiculo_cod;
        private int numeroBultos;
        private decimal peso;
        private int etiquetas;
        private FormularioSeleccionBulto.Bulto[] bultos;

        private DateTime f_albaran;

        #endregion

        #region Constructor

        public TareaGenerarAlbaran(System.Data.IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, IPedido p_pedido, string p_ggalbtip_cod, int? p_n_albaran, string p_gvpalletip_cod, string p_ggmenvio_cod, string p_ggvehiculo_cod, int p_numeroBultos, decimal p_peso, int p_etiquetas, FormularioSeleccionBulto.Bulto[] p_bultos, DateTime p_f_albaran)
        {
            transaccion = p_transaccion;
            empgrupo_cod = p_empgrupo_cod;
            emp_cod = p_emp_cod;
            pedido = p_pedido;
            ggalbtip_cod = p_ggalbtip_cod;
            n_albaran = p_n_albaran;
            gvpalletip_cod = p_gvpalletip_cod;
            ggmenvio_cod = p_ggmenvio_cod;
            ggvehiculo_cod = p_ggvehiculo_cod;
            numeroBultos = p_numeroBultos;
            peso = p_peso;
            etiquetas = p_etiquetas;
            bultos = p_bultos;
            f_albaran = p_f_albaran;
        }

        #endregion

        #region Propiedades

        /// <summary>
        /// Null until Ejecutar completes without throwing.
        /// </summary>
        public AlbaranVenta Albaran
        {
            get { return albaran; }
        }

        #endregion

        #region Metodos

        /// <summary>
        /// The progress message is raised synchronously before any database work. An exception from
        /// GenerarAlbaran propagates to the caller and leaves albaran unchanged.
        /// </summary>
        public void Ejecutar()
        {
            if (InformarProgreso != null) InformarProgreso(this, new ArgumentosInformarProgreso("Generando albarán"));
            albaran = AlbaranVenta.GenerarAlbaran(transaccion, empgrupo_cod, emp_cod, pedido, ggalbtip_cod, n_albaran, gvpalletip_cod, ggmenvio_cod, ggvehiculo_cod, numeroBultos, peso, etiquetas, bultos, f_albaran);
        }

        #endregion

        #region Eventos

        /// <summary>
        /// Raised once per Ejecutar call, and only when a handler is attached.
        /// </summary>
        public event DelegadoInformarProgreso InformarProgreso;

        #endregion
    }
}
