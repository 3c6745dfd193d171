// Stand-in for the printers (Dalrazo.Impresion): nothing is rendered; each print job is written as one
// line (kind, document option, printer, note type and number) to the spool file named by DALRAZO_SPOOL
// (default: dalrazo-spool.txt in the temp folder).
using System;
using System.Data;
using System.IO;

namespace Dalrazo.Impresion
{
    public class DestinoImpresora
    {
        public DestinoImpresora(string p_impresora)
        {
            this.Impresora = p_impresora;
        }

        public string Impresora { get; private set; }
    }

    /// <summary>
    /// The print spooler: here the spool file, one line per job.
    /// </summary>
    public class ControladorImpresion
    {
        private readonly string cola;

        private ControladorImpresion(string p_cola)
        {
            this.cola = p_cola;
        }

        public static ControladorImpresion Predeterminado(IDbTransaction p_transaccion)
        {
            return new ControladorImpresion(Environment.GetEnvironmentVariable("DALRAZO_SPOOL") ?? Path.Combine(Path.GetTempPath(), "dalrazo-spool.txt"));
        }

        /// <summary>
        /// Appends the job as a tab-separated line: kind, document option, printer, note type, note number.
        /// </summary>
        internal void Imprimir(string p_clase, string p_opcion, DestinoImpresora p_destino, string p_ggalbtip_cod, int p_n_albaran)
        {
            File.AppendAllText(this.cola, string.Join("\t", p_clase, p_opcion, p_destino.Impresora, p_ggalbtip_cod, p_n_albaran) + Environment.NewLine);
        }
    }

    public static class UtilidadesImpresion
    {
        public static void ImprimirAlbaran(ControladorImpresion p_controlador, IDbTransaction p_transaccion, string p_opcion, string p_empgrupo_cod, string p_emp_cod, string p_ggalbtip_cod, int p_n_albaran, DestinoImpresora p_destino)
        {
            p_controlador.Imprimir("ALBARAN", p_opcion, p_destino, p_ggalbtip_cod, p_n_albaran);
        }

        public static void ImprimirEtiqueta(ControladorImpresion p_controlador, IDbTransaction p_transaccion, string p_opcion, string p_empgrupo_cod, string p_emp_cod, string p_ggalbtip_cod, int p_n_albaran, DestinoImpresora p_destino)
        {
            p_controlador.Imprimir("ETIQUETA", p_opcion, p_destino, p_ggalbtip_cod, p_n_albaran);
        }
    }
}
