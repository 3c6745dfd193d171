/*
 * Module entry point: Ejecutar opens FormularioExpedicion as a modal dialog with the given name,
 * icon, connector and company, and disposes it when it closes; MarshalByRefObject lets callers
 * reach it through a proxy.
 */
using System;
using System.Windows.Forms;
using Dalrazo.Datos;
using Dalrazo.Rf.Objetos;

namespace Dalrazo.Rf.Expedicion
{
    [Serializable]
    public class ModuloExpedicion
        : MarshalByRefObject
        , IModulo
    {
      #region METODOS PUBLICOS

      public void Ejecutar(Dalrazo.Datos.IConector conector, string nombre, System.Drawing.Image icono, Dalrazo.Datos.Entidades.IEmpresa empresa, object contexto)
      {
        using (FormularioExpedicion expedicion = new FormularioExpedicion(nombre, icono, conector, empresa))
        {
            expedicion.ShowDialog();
        }
      }

      #endregion
    }
}
