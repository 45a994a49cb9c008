using Draberix.Fiscal.Sat.Application.Enums;

namespace Draberix.Fiscal.Sat.Application.Model
{
    /// <summary>
    /// One payment of a SAT sale.
    /// </summary>
    public class SatPayment
    {
        public SatPaymentMethod Method { get; set; }
        public decimal Value { get; set; }
        public string CardAdmininistratorCode { get; set; }
    }
}
