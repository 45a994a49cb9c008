/*
 * Forwards sale completion and cancellation to the fiscal service that matches the configuration's
 * fiscal type, passing false as each call's final argument.
 */
using Draberix.Fiscal.Application.Model;
using Draberix.Fiscal.Application.Services;
using System.Threading.Tasks;

namespace Draberix.Fiscal.Infrastructure.Services
{
    public class FiscalBaseService : IFiscalBaseService
    {
        private IFiscalService _fiscalService;

        public async Task<FiscalResult> CompleteSale(FiscalConfiguration configuration, FiscalSale sale)
        {
            // The service is chosen again on every call, so the field holds only the one built for
            // the latest request and is set before it is used.
            _fiscalService = FiscalTypeInjection.ConfigureFiscalBase(configuration);
            var result = await _fiscalService.CompleteSale(configuration, sale, false);
            return result;
        }

        public async Task<FiscalResult> CancelSale(FiscalCompany company, FiscalConfiguration configuration, string accessKey, string clientCpfCnpj)
        {
            _fiscalService = FiscalTypeInjection.ConfigureFiscalBase(configuration);
            return await _fiscalService.CancelSale(company, configuration, accessKey, clientCpfCnpj, false);
        } 
    }
}
