using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Draberix.Automacao.Dual;
using Draberix.Automacao.Dual.Enumerados;
using Draberix.Automacao.Dual.Epson88V;
using Draberix.Automacao.Dual.EscPos;
using Draberix.Automacao.Dual.Simulador;
using Xunit;

namespace Enterprise.Tests.Peripherals
{
    [Collection("Peripherals serial")]
    public class DualTests
    {
        [Fact]
        public void SimulatorPrintsAReceiptOnTheEmulatorRoll()
        {
            IDUAL dual = new SIMUDUAL();

            Assert.Equal(1, dual.ImprimeTexto(new TextoDual { Texto = "CUPOM NAO FISCAL\nARROZ 5KG   21,00" }).Retorno.Codigo);
            Assert.Equal(1, dual.ImprimeCodigoBarras(new CodigoBarraDual { Texto = "789123456789", Tipo = TipoCodigoBarraDual.EAN13 }).Retorno.Codigo);
            Assert.Equal(1, dual.ImprimeQrCode(new QRCodeDual { Texto = "https://127.0.0.1/nfce?p=1" }).Retorno.Codigo);
            Assert.Equal(1, dual.AcionaGuilhotina().Retorno.Codigo);
            Assert.Equal(1, dual.AcionaGaveta().Retorno.Codigo);

            Form rolo = Application.OpenForms["FrmEmulador"];
            Assert.NotNull(rolo);
            Assert.True(rolo.Visible);
            string papel = rolo.Controls["papel"].Text;
            Assert.Contains("ARROZ 5KG   21,00", papel);
            Assert.Contains("Cód. Barra: 789123456789", papel);
            Assert.Contains("https://127.0.0.1/nfce?p=1", papel);
        }

        [Fact]
        public void SimulatorRejectsAnEan13OfTheWrongLength()
        {
            var ret = new SIMUDUAL().ImprimeCodigoBarras(new CodigoBarraDual { Texto = "7891234567895", Tipo = TipoCodigoBarraDual.EAN13 });

            Assert.Equal(0, ret.Retorno.Codigo);
            Assert.Equal((int)TipoRetornoDual.Ex_codigo_barra_ean13_invalido, Assert.Single(ret.Erros).Codigo);
        }

        [Fact]
        public void EscPosDriverSendsTheReceiptCommandsToThePrinterPort()
        {
            string porta = Path.Combine(Path.GetTempPath(), "d1dual" + Guid.NewGuid().ToString("N") + ".prn");
            ImpressaoDireta.PortaImpressora = porta;
            IDUAL dual = new ESCPOS();

            Assert.Equal(1, dual.ImprimeTexto(new TextoDual { Texto = "CUPOM NAO FISCAL\n", Tamanho = TamanhoTextoDual.Normal, EstiloFonte = EstiloFonteTextoDual.Negrito }).Retorno.Codigo);
            Assert.Equal(1, dual.ImprimeCodigoBarras(new CodigoBarraDual { Texto = "12345", Tipo = TipoCodigoBarraDual.CODE128 }).Retorno.Codigo);
            Assert.Equal(1, dual.ImprimeQrCode(new QRCodeDual { Texto = "NFCE123", Tamanho = QRCodeTamanhoTextoDual.M }).Retorno.Codigo);
            Assert.Equal(1, dual.AcionaGuilhotina().Retorno.Codigo);
            Assert.Equal(1, dual.AcionaGaveta().Retorno.Codigo);

            string enviado = Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(porta));
            Assert.Contains("\u001b!\u0008CUPOM NAO FISCAL\n\u001b!\u0000", enviado);
            Assert.Contains("\u001dk\u0049\u0007{B12345", enviado);
            Assert.Contains("\u001d(k\u0003\u00001C\u0005", enviado);
            Assert.Contains("1P0NFCE123", enviado);
            Assert.EndsWith("\u001bm\u0010\u0014\u0001\u0000\u0004", enviado);
        }

        [Fact]
        public void EscPosDriverSendsTextOneBytePerCharacter()
        {
            string porta = Path.Combine(Path.GetTempPath(), "d1dual" + Guid.NewGuid().ToString("N") + ".prn");
            ImpressaoDireta.PortaImpressora = porta;

            Assert.Equal(1, new ESCPOS().ImprimeTexto(new TextoDual { Texto = "CUPOM Nº 12\n", Tamanho = TamanhoTextoDual.Normal, EstiloFonte = EstiloFonteTextoDual.Normal }).Retorno.Codigo);

            Assert.Contains("CUPOM Nº 12\n", Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(porta)));
        }

        [Fact]
        public void Epson88VDrawerSendsBothPulsesWithTheirTimes()
        {
            string porta = Path.Combine(Path.GetTempPath(), "d1dual" + Guid.NewGuid().ToString("N") + ".prn");
            ImpressaoDireta.PortaImpressora = porta;

            Assert.Equal(1, new EP88V().AcionaGaveta().Retorno.Codigo);

            Assert.Equal("\u001bp\u0000\u0019\u00fa\u001bp\u0001\u0019\u00fa", Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(porta)));
        }

        [Fact]
        public void SimulatorReportsSuccessForAPrintedTextFile()
        {
            string arquivo = Path.Combine(Path.GetTempPath(), "d1dual" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(arquivo, "CUPOM NAO FISCAL\nARROZ 5KG   21,00\n");

            Assert.Equal(1, new SIMUDUAL().ImprimeArquivoTxt(new ArquivoTextoDual { CaminhoCompleto = arquivo }).Retorno.Codigo);
        }
    }
}
