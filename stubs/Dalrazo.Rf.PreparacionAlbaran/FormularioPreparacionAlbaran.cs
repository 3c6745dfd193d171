// Stand-in for the framework's delivery-note preparation screen (Dalrazo.Rf.PreparacionAlbaran): order
// entry, lines grid, line preparation and confirmation, with the hooks a module overrides.
using System;
using System.Drawing;
using System.Windows.Forms;
using Dalrazo.Datos;
using Dalrazo.Datos.Entidades;
using Dalrazo.Rf.Componentes;

namespace Dalrazo.Rf.PreparacionAlbaran
{
    public class FormularioPreparacionAlbaran : Form
    {
        protected TableLayoutPanel panelPedido;
        protected TextBox textoReferencia;
        protected Panel panel2;
        protected Panel panelCantidadPreparada;
        protected Dalrazo.Windows.Forms.Marco marco1;

        public FormularioPreparacionAlbaran()
        {
            throw new NotImplementedException("issue 6");
        }

        public FormularioPreparacionAlbaran(string p_nombre, Image p_icono, IConector p_conector, IEmpresa p_empresa)
        {
            throw new NotImplementedException("issue 6");
        }

        public IConector Conector { get; private set; }
        public IEmpresa Empresa { get; private set; }
        public IPedido Pedido { get; private set; }
        public Image Icono { get; private set; }
        public string Ggalbtip_cod { get; private set; }
        public int? N_albaran { get; private set; }

        protected virtual IPedido ObtenerPedido(string p_ggpedtip_cod, int p_n_pedido) { throw new NotImplementedException("issue 6"); }
        protected virtual void CambiarAlbaran(string p_ggalbtip_cod, int? p_n_albaran) { throw new NotImplementedException("issue 6"); }
        protected virtual void TrasCambiarPedido() { throw new NotImplementedException("issue 6"); }
        protected virtual Color ObtenerColorLinea(ILineaPedido p_linea) { throw new NotImplementedException("issue 6"); }
        protected virtual bool PrepararLinea(ILineaPedido p_linea) { throw new NotImplementedException("issue 6"); }
        protected virtual bool PrepararLinea(ILineaPedido p_linea, IdentificadorAplicacion[] p_identificadores) { throw new NotImplementedException("issue 6"); }
        protected virtual bool ValidarCantidadPreparada(Cantidad p_cantidadPreparada, Cantidad p_cantidadDisponible, string p_unidad, out string p_mensaje) { throw new NotImplementedException("issue 6"); }
        protected virtual bool TrasPrepararLinea(ILineaPedido p_linea, decimal p_cantidadPreparada) { throw new NotImplementedException("issue 6"); }
        protected virtual bool Confirmar() { throw new NotImplementedException("issue 6"); }
        protected virtual AlbaranPed[] ObtenerAlbaranesPedido(IPedido p_pedido) { throw new NotImplementedException("issue 6"); }
        protected virtual bool ValidarPedido(string p_ggpedtip_cod, int p_n_pedido, out string p_mensaje) { throw new NotImplementedException("issue 6"); }
        protected virtual decimal ObtenerCantidadServida(IContexto p_contexto, IEmpresa p_empresa, IPedido p_pedido, ILineaPedido p_linea) { throw new NotImplementedException("issue 6"); }
        protected virtual void ModificarLinea(IContexto p_contexto, IEmpresa p_empresa, IPedido p_pedido, ILineaPedido p_linea, decimal p_nuevaCantidad) { throw new NotImplementedException("issue 6"); }
        protected virtual bool AntesCargarPedido(string p_ggpedtip_cod, int p_n_pedido) { throw new NotImplementedException("issue 6"); }
    }
}
