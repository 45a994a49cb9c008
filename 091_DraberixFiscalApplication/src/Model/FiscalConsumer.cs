/*
 * Buyer data on a FiscalSale: a CpfCnpj string and a name.
 */
namespace Draberix.Fiscal.Application.Model
{
    public class FiscalConsumer
    {
        public string CpfCnpj { get; set; }

        public string Name { get; set; }
    }
}
