// Stand-in for the host's module contract and shared objects (Dalrazo.Rf.Objetos): the module
// interface the menu calls, the parameters a screen declares, common texts and the carrier picker.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dalrazo.Datos;
using Dalrazo.Datos.Entidades;
using Dalrazo.Rf.Lov;

namespace Dalrazo.Rf.Objetos
{
    public interface IModulo
    {
        void Ejecutar(IConector conector, string nombre, Image icono, IEmpresa empresa, object contexto);
    }

    /// <summary>
    /// Company parameters a screen reads.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ParametrosNecesariosAttribute : Attribute
    {
        public ParametrosNecesariosAttribute(params string[] p_parametros)
        {
            this.Parametros = p_parametros;
        }

        public string[] Parametros { get; private set; }
    }

    public static class Recursos
    {
        /// <summary>{0} order type, {1} order number.</summary>
        public static string ErrorPedidoNoEncontrado { get { return "No se ha encontrado el pedido {0}/{1}."; } }

        public static string ErrorPedidoHistorico { get { return "El pedido no tiene líneas pendientes."; } }
    }

    public static class UtilidadesTransportista
    {
        public static Transportista ObtenerTransportista(IContexto p_contexto, string p_ggmenvio_cod)
        {
            return Transportista.Obtener(p_contexto, p_ggmenvio_cod);
        }
    }

    /// <summary>
    /// Carrier picker: the list of values over the carriers given.
    /// </summary>
    public static class FormularioTransportistas
    {
        public static DialogResult Abrir(Transportista[] p_transportistas, out Transportista p_transportista)
        {
            p_transportista = UtilidadesListaDeValores.Mostrar(UtilidadesListaDeValores.ListaDeValores(p_transportistas)
                .Titulo("Seleccione un transportista")
                .Columna(x => x.Selector(p_registro => p_registro.Codigo).Titulo("Código"))
                .Columna(x => x.Selector(p_registro => p_registro.Nombre).Titulo("Nombre").Estilo(EstiloColumna.RestoEspacio)), null);
            return p_transportista != null ? DialogResult.OK : DialogResult.Cancel;
        }
    }
}
