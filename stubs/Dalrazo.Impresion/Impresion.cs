// Stand-in for the printers (Dalrazo.Impresion): nothing is rendered; each print job is written as one
// line (document option, printer, note type and number) to the spool file named by DALRAZO_SPOOL.
using System;
using System.Data;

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

    public class ControladorImpresion
    {
        public static ControladorImpresion Predeterminado(IDbTransaction p_transaccion)
        {
            throw new NotImplementedException("issue 5");
        }
    }

    public static class UtilidadesImpresion
    {
        public static void ImprimirAlbaran(ControladorImpresion p_controlador, IDbTransaction p_transaccion, string p_opcion, string p_empgrupo_cod, string p_emp_cod, string p_ggalbtip_cod, int p_n_albaran, DestinoImpresora p_destino)
        {
            throw new NotImplementedException("issue 5");
        }

        public static void ImprimirEtiqueta(ControladorImpresion p_controlador, IDbTransaction p_transaccion, string p_opcion, string p_empgrupo_cod, string p_emp_cod, string p_ggalbtip_cod, int p_n_albaran, DestinoImpresora p_destino)
        {
            throw new NotImplementedException("issue 5");
        }
    }
}
