/*
 * Reports an API connection attempt: whether it connected, whether authorization was refused, and
 * the company data returned.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class ApiConnectReturnModel
    {
        public bool Connected { get; set; }
        public bool Unauthorized { get; set; }
        public CompanyModel CompanyData { get; set; }
    }
}
