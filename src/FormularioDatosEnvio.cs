using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Dalrazo.Datos.Entidades;

namespace Dalrazo.Rf.Expedicion
{
    /// <summary>
    /// Asks for the carrier and vehicle of an order before it is loaded.
    /// </summary>
    public class FormularioDatosEnvio : FormularioBase
    {
        public static DialogResult Abrir(Image p_icono, IDbConnection p_conexion, IEmpresa p_empresa, ref string p_ggmenvio_cod, ref string p_ggvehiculo_cod)
        {
            throw new NotImplementedException("issue 6");
        }
    }
}
