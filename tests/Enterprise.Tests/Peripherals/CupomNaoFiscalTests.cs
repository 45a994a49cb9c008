/*
 * Drives the IT_PRTNF coupon printer through a full coupon and reads the lines it queued in the
 * static DLL_NF.ListDual. Because that list is shared by the whole process, the test clears it
 * before and after use.
 */
using System.Linq;
using Xunit;
using ZENNETOR;

namespace Enterprise.Tests.Peripherals
{
    public class CupomNaoFiscalTests
    {
        // The PrintCenter dual (018) with its lines kept in the DLL_NF queue instead of sent at once.
        private class CupomEmFila : IT_PRTNF.IT_PRTNF
        {
            public CupomEmFila()
            {
                // Set before any print call, so every line of the coupon goes through the same
                // queue.
                ImprimeLinhasAssincrono = false;
            }
        }

        [Fact]
        public void ACouponIsQueuedLineByLineEndingWithTheCutterCode()
        {
            // Drops anything another test left in the shared static list, so the assertions see
            // only this coupon.
            DLL_NF.ListDual.Clear();
            var cupom = new CupomEmFila();

            // The calls follow coupon order: open, item, total, payment, close. Each call returns
            // true on success.
            Assert.True(cupom.AbrirCupom("CUPOM", 42, "LOJA TESTE", false));
            Assert.True(cupom.VenderItem(1, "7891234567895", "ARROZ 5KG", "UN", 2, 10.5M, 21M, "", false));
            Assert.True(cupom.Totaliza(21M, false));
            Assert.True(cupom.Pagando("Dinheiro", 50M, false));
            // The change passed here is worked out from the payment: 50 paid − 21 total = 29. It
            // should appear on a line starting with "Troco".
            Assert.True(cupom.FecharCupom(29M, null, "OBRIGADO", false));

            var textos = DLL_NF.ListDual.Select(i => i.Texto).ToList();
            Assert.Contains(textos, t => t.Contains("CUPOM:000042"));
            Assert.Contains(textos, t => t.Contains("ARROZ 5KG"));
            Assert.Contains(textos, t => t.StartsWith("Troco") && t.Contains("R$ 29"));
            // The last queued entry must be the cutter code, so nothing may be queued after the
            // coupon is closed.
            Assert.Equal("\u001bm", textos.Last());
            DLL_NF.ListDual.Clear();
        }
    }
}
