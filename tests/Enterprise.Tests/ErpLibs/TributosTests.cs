/*
 * Computes the PIS of one sale item with BsPisCofins and the approximate taxes of a two-product
 * coupon with BsIbpt. Each result is checked against figures worked by hand.
 */
using System.Collections.Generic;
using Draberix.Framework.Handling;
using Draberix.Solus.GT;
using Xunit;

namespace Enterprise.Tests.ErpLibs
{
    /// <summary>140: the PDV's tax calculation of a sale item (PIS) and the approximate tax (IBPT) of a coupon.</summary>
    public class TributosTests
    {
        [Fact]
        public void PisOfAnItemAndIbptEstimateOfACoupon()
        {
            var pis = new MdPisCofins();
            pis.CST = new MdCstPisCofins { Codigo = "01", Destaca = true, Tipo_Operacao = "D" };
            pis.NaturezaReceita = new MdNaturezaReceitaPisCofins();
            pis.Tributo.VlrBase = 200m;
            pis.Tributo.Aliquota.PercAliquota = 1.65m;
            string msg;
            // PIS is the base times the rate: 200.00 × 1.65% = 3.30. A null msg means no error was
            // reported.
            MdPisCofins calculado = new BsPisCofins(new ExceptionHandler(), null).Calcular(pis, EnmTributo.Pis, out msg);
            Assert.Null(msg);
            Assert.Equal(3.30m, calculado.Tributo.VlrTributo);

            // A national product (origin 0) of 100.00 and an imported one (origin 1) of 50.00.
            var nacional = new MdProdIbpt(100m, 0, true, false, new List<MdTributoIbpt> {
                new MdTributoIbpt(EnmTributoIbpt.Federal_nacional, 100m, 13.45m, 0),
                new MdTributoIbpt(EnmTributoIbpt.Federal_importado, 100m, 20m, 0),
                new MdTributoIbpt(EnmTributoIbpt.Estadual, 100m, 18m, 0) });
            var importado = new MdProdIbpt(50m, 1, true, false, new List<MdTributoIbpt> {
                new MdTributoIbpt(EnmTributoIbpt.Federal_nacional, 50m, 13.45m, 1),
                new MdTributoIbpt(EnmTributoIbpt.Federal_importado, 50m, 20m, 1) });
            // Each product's origin picks its federal rate: 13.45% of 100.00 = 13.45 for the
            // national one and 20% of 50.00 = 10.00 for the imported one, so federal is 23.45.
            // State is 18% of 100.00 = 18.00, the total is 41.45, and 41.45 / 150.00 = 27.63%.
            var calc = new MdCalcTributosIbpt(new List<MdProdIbpt> { nacional, importado }, 150m, 0, "ABC123");
            Assert.True(new BsIbpt(new ExceptionHandler()).calcularImposto(calc));
            Assert.Equal(23.45m, calc.VlrImpostoFederal);
            Assert.Equal(18m, calc.VlrImpostoEstadual);
            Assert.Equal(41.45m, calc.VlrImpostoTotal);
            Assert.Equal(27.63m, calc.PercImpostoTotal);
        }
    }
}
