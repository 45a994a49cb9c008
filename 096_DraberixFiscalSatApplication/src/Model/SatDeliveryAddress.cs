namespace Draberix.Fiscal.Sat.Application.Model
{
    /// <summary>
    /// Delivery address of a SAT sale.
    /// </summary>
    public class SatDeliveryAddress
    {
        public string Street { get; set; }
        public string Number { get; set; }
        public string Complement { get; set; }
        public string Neighborhood { get; set; }
        public string Country { get; set; }
        public string State { get; set; }
    }
}
