namespace Dalrazo.Bd.ConversionUnidades
{
    /// <summary>
    /// Converts quantities of one article between a fixed unit and the unit shown to operators.
    /// </summary>
    public interface IConversorUnidadesArticulo
    {
        decimal? ConvertirVisual(decimal? p_cantidadVisual);

        decimal? ConvertirAVisual(decimal? p_cantidad);
    }
}
