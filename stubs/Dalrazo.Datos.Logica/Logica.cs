// Stand-in for the framework's order logic (Dalrazo.Datos.Logica): the order of a document type with
// its lines, the location/lot detail of a sales line, and the task contract with its progress notices.
using System;
using System.Collections.Generic;
using System.Linq;
using Dalrazo.Datos.Entidades;
using Dalrazo.Rf;

namespace Dalrazo.Datos.Logica
{
    public class Pedido<T> : IPedido where T : ILineaPedido
    {
        public Pedido(string p_tipo, int p_numero, Transportista p_transportista, T[] p_lineas)
        {
            this.Tipo = p_tipo;
            this.Numero = p_numero;
            this.Transportista = p_transportista;
            this.Lineas = p_lineas;
        }

        public string Tipo { get; private set; }
        public int Numero { get; private set; }
        public Transportista Transportista { get; private set; }
        public T[] Lineas { get; private set; }

        IEnumerable<ILineaPedido> IPedido.Lineas { get { return this.Lineas.Cast<ILineaPedido>(); } }
    }

    public class DetalleUbicacionVentas : IDetalleUbicacion
    {
        public DetalleUbicacionVentas(Ubicacion p_ubicacion, Lote p_lote, Cantidad p_cantidad, Cantidad? p_cantidad2)
        {
            this.Ubicacion = p_ubicacion;
            this.Lote = p_lote;
            this.Cantidad = p_cantidad;
            this.Cantidad2 = p_cantidad2;
        }

        public Ubicacion Ubicacion { get; private set; }
        public Lote Lote { get; private set; }
        public Cantidad Cantidad { get; private set; }
        public Cantidad? Cantidad2 { get; private set; }
        public Cantidad CantidadPreparada { get; set; }
        public Cantidad? CantidadPreparada2 { get; set; }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }

    /// <summary>
    /// A unit of work that a progress dialog runs and whose notices it shows.
    /// </summary>
    public interface ITarea
    {
        void Ejecutar();
        event DelegadoInformarProgreso InformarProgreso;
    }

    public delegate void DelegadoInformarProgreso(object p_emisor, ArgumentosInformarProgreso p_argumentos);

    public class ArgumentosInformarProgreso : EventArgs
    {
        public ArgumentosInformarProgreso(string p_mensaje)
        {
            this.Mensaje = p_mensaje;
        }

        public string Mensaje { get; private set; }
    }
}
