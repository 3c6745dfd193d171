// Stand-in for the framework's quantity type (Dalrazo.Rf.Cantidad): a decimal quantity that converts to
// and from decimal, so it compares, adds and sums as one.
using System.Globalization;

namespace Dalrazo.Rf
{
    public struct Cantidad
    {
        private readonly decimal valor;

        public Cantidad(decimal p_valor)
        {
            this.valor = p_valor;
        }

        public static implicit operator Cantidad(decimal p_valor)
        {
            return new Cantidad(p_valor);
        }

        public static implicit operator decimal(Cantidad p_cantidad)
        {
            return p_cantidad.valor;
        }

        public override string ToString()
        {
            return this.valor.ToString("0.###", CultureInfo.CurrentCulture);
        }
    }
}
