using System;
using Dalrazo.Bd.ConversionUnidades;
using Xunit;

namespace Dalrazo.Rf.Expedicion.Tests
{
    public class ConversorTests
    {
        [Fact]
        public void RechazaUnidadVisualDistintaDeUni1oPresen()
        {
            Assert.Throws<ArgumentException>(() => Conversor.Obtener(null, "G1", "XXX"));
        }
    }
}
