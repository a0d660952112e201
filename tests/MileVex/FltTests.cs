using Selriro.MileVex.BrDc;
using Selriro.MileVex.UiBr;
using Xunit;

namespace Selriro.Tests.MileVex
{
    public class FltTests
    {
        [Fact]
        public void EachFilterSendsTheAgreedWireCode()
        {
            Assert.Equal(eTipoDcFlt.NumIgual, new FltNumero("peso", "Peso", ePopularidadFlt.Alta).ioDcFlt.ieTipoDcFlt);
        }
    }
}
