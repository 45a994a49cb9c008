/*
 * Checks that two peripheral drivers report failure through their return objects rather than by
 * throwing. The display driver's ExibeTexto must yield exactly one error with code 3, and the
 * scanner opening COM9 must fail with a single invalid-port error.
 */
using Draberix.Automacao.Leitor.Enumerados;
using Draberix.Automacao.Leitor.Metrologic;
using Draberix.Automacao.Teclado.Gertec;
using Xunit;

namespace Enterprise.Tests.Peripherals
{
    public class TecladoLeitorTests
    {
        [Fact]
        public void GertecDisplayWithoutItsPortDriverReportsTheMissingDll()
        {
            var teclado = new GT44TEC();

            var ret = teclado.ExibeTexto("CAIXA LIVRE", 1, 0);

            Assert.Equal(3, Assert.Single(ret.Erros).Codigo);
        }

        [Fact]
        public void MetrologicScannerOnAPortTheMachineLacksIsRefused()
        {
            var leitor = new MLMS7320LTR();

            var ret = leitor.AbreComunicacao("COM9");

            Assert.Equal((int)MsgLTR.Falha, ret.Retorno.Codigo);
            Assert.Equal((int)MsgLTR.ErroPortaCOMInvalida, Assert.Single(ret.Erros).Codigo);
            // A refused open leaves no port object behind.
            Assert.Null(leitor.PortaSerial);
        }
    }
}
