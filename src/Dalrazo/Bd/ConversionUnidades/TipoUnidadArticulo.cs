namespace Dalrazo.Bd.ConversionUnidades
{
    /// <summary>
    /// Which of an article's units a quantity is in: its first unit or its presentation.
    /// </summary>
    public enum TipoUnidadArticulo
    {
        PrimeraUnidad,
        Presentacion
    }
}
