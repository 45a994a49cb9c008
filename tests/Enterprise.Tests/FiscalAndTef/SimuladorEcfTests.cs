/*
 * Runs SIMUECF through a whole fiscal day: a coupon with two items, an item discount and payment
 * with change, a cancelled coupon, cash withdrawal and supply, an X reading and a Z reduction. The
 * simulator keeps its state in files in the current directory, CUPOMABERTO.LOG holding S or N for
 * an open coupon and NRCUPOM.log the counter, so the test moves into an empty temporary folder to
 * make COO start at 1.
 */
using System;
using System.IO;
using Draberix.Automacao.ECF;
using Draberix.Automacao.ECF.Simulador;
using Xunit;

namespace Enterprise.Tests.FiscalAndTef
{
    public class SimuladorEcfTests
    {
        [Fact]
        public void CupomCancelamentoSangriaSuprimentoLeituraXReducaoZ()
        {
            string pasta = Path.Combine(Path.GetTempPath(), "simuecf-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            string anterior = Directory.GetCurrentDirectory();
            // The current directory belongs to the whole process, so the finally block must put it
            // back for any later test.
            Directory.SetCurrentDirectory(pasta);
            try
            {
                IECF ecf = new SIMUECF(false);
                int ccf, coo;
                Assert.Equal(1, ecf.AbreCupomFiscal(new ConsumidorIF { RazaoSocial = "CLIENTE", CpfCnpj = "12345678909" }, out ccf, out coo).Retorno.Codigo);
                Assert.Equal(1, coo);
                Assert.Equal("S", File.ReadAllText("CUPOMABERTO.LOG").Trim());
                Assert.Equal(1, ecf.VendeItemCupomFiscal("789100000001", "REFRIGERANTE", "UN", "FF", 2, 4.5m).Retorno.Codigo);
                Assert.Equal(1, ecf.VendeItemCupomFiscal("789100000002", "PAO DE QUEIJO", "UN", "T18", 1, 3.25m).Retorno.Codigo);
                Assert.Equal(1, ecf.LancaDescAcresItemCupomFiscal(2, IAD_IF.DESCONTO_VLR, 0.25m).Retorno.Codigo);
                Assert.Equal(1, ecf.TotalizaCupomFiscal().Retorno.Codigo);
                Assert.Equal(1, ecf.EfetuaPagamentoCupomFiscal(1, 20m).Retorno.Codigo);
                // Same figures as the SAT test: 9.00 + 3.25 − 0.25 = 12.00, paid with 20.00,
                // leaving 8.00 change.
                Assert.Equal(8.00m, ((SIMUECF)ecf).xVenda.VlrTroco);
                Assert.Equal(1, ecf.EncerraCupomFiscal().Retorno.Codigo);
                Assert.Equal("N", File.ReadAllText("CUPOMABERTO.LOG").Trim());

                Assert.Equal(1, ecf.AbreCupomFiscal(out ccf, out coo).Retorno.Codigo);
                Assert.Equal(2, coo);
                Assert.Equal(1, ecf.CancelaCupomFiscal().Retorno.Codigo);
                // The counter file reads 3 once COOs 1 and 2 have been used and the second coupon
                // cancelled.
                Assert.Equal("3", File.ReadAllText("NRCUPOM.log").Trim());
                Assert.Equal("N", File.ReadAllText("CUPOMABERTO.LOG").Trim());

                Assert.Equal(1, ecf.ImprimeSangria(50m).Retorno.Codigo);
                Assert.Equal(1, ecf.ImprimeSuprimento(100m, 1).Retorno.Codigo);
                Assert.Equal(1, ecf.ImprimeLeituraX().Retorno.Codigo);
                MapaResumoIF mapa;
                Assert.Equal(1, ecf.ImprimeReducaoZ(DateTime.Now, out mapa).Retorno.Codigo);

                // A new instance keeps numbering from the counter file.
                Assert.Equal(1, new SIMUECF(false).AbreCupomFiscal(out ccf, out coo).Retorno.Codigo);
                // The 4 is read from the counter file, not carried in memory, which is why a fresh
                // SIMUECF continues the sequence.
                Assert.Equal(4, coo);
            }
            finally
            {
                Directory.SetCurrentDirectory(anterior);
            }
        }
    }
}
