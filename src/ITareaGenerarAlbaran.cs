using Dalrazo.Datos.Logica;

namespace Dalrazo.Rf.Expedicion
{
    /// <summary>
    /// A task that generates a delivery note; Albaran holds the note once Ejecutar has finished.
    /// </summary>
    public interface ITareaGenerarAlbaran : ITarea
    {
        AlbaranVenta Albaran { get; }
    }
}
