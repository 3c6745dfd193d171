/*
 * Contract for converting article quantities to and from the visual unit, with the article code
 * passed per call and the other unit given by type or code.
 */
using Dalrazo.Funcion;

namespace Dalrazo.Bd.ConversionUnidades
{
    public interface IConversorUnidades
    {
        decimal? ConvertirVisual(string p_gaart_cod, TipoUnidadArticulo p_tipoUnidadArticulo, decimal? p_cantidadVisual);

        decimal? ConvertirAVisual(string p_gaart_cod, TipoUnidadArticulo p_tipoUnidadArticulo, decimal? p_cantidad);

        decimal? ConvertirVisual(string p_gaart_cod, string p_gaunitip_cod, decimal? p_cantidadVisual);

        decimal? ConvertirAVisual(string p_gaart_cod, string p_gaunitip_cod, decimal? p_cantidad);
    }
}
