namespace Draberix.Fiscal.Sat.Application.Model
{
    /// <summary>
    /// One payment read back from a returned CF-e.
    /// </summary>
    public class SatPaymentReturn
    {
        public string Description { get; set; }
        public decimal Value { get; set; }
        public decimal Change { get; set; }
    }
}
