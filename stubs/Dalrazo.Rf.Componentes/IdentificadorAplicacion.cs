// Stand-in for the framework's GS1 application identifier (Dalrazo.Rf.Componentes): one "(AI)value"
// element of a scanned code.
namespace Dalrazo.Rf.Componentes
{
    public class IdentificadorAplicacion
    {
        public IdentificadorAplicacion(string p_clave, string p_valor)
        {
            this.Clave = p_clave;
            this.Valor = p_valor;
        }

        public string Clave { get; private set; }
        public string Valor { get; private set; }
    }
}
