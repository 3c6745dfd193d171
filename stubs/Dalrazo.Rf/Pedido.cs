// Stand-in for the framework's order model interfaces (an order and its lines as the preparation
// screens see them).
using System.Collections.Generic;
using Dalrazo.Datos.Entidades;

namespace Dalrazo.Rf
{
    public interface IPedido
    {
        string Tipo { get; }
        int Numero { get; }
        Transportista Transportista { get; }
        IEnumerable<ILineaPedido> Lineas { get; }
    }

    public interface ILineaPedido
    {
        int Numero { get; }
        Articulo Articulo { get; }
        string Descripcion { get; }
        Almacen Almacen { get; }
        Cantidad CantidadPendiente { get; }
        Cantidad? CantidadPendiente2 { get; }
        Cantidad CantidadPreparada { get; }
        Cantidad? CantidadPreparada2 { get; }
        DetalleUbicaciones DetalleUbicaciones { get; }
    }
}
