/*
 * Identification data and ISSQN settings of the company issuing a SAT sale. Everything is held as
 * plain text, and the class checks none of the values.
 */
namespace Draberix.Fiscal.Sat.Application.Model
{
    /// <summary>
    /// Issuing company of a SAT sale.
    /// </summary>
    public class SatCompany
    {
        public string Cnpj { get; set; }
        public string Ie { get; set; }
        public string Im { get; set; }
        public string BusinessName { get; set; }
        public string FantasyName { get; set; }
        public string Address { get; set; }
        public string TaxationIssqnCode { get; set; }
        public string IssqnApportionmentIndicator { get; set; }
    }
}
