/*
 * Same calls as IFiscalBaseService, but it exposes the current FiscalConfiguration and adds an
 * isNetworkService flag, defaulting to false, to both CompleteSale and CancelSale.
 */
using System.Threading.Tasks;

using Draberix.Fiscal.Application.Model;

namespace Draberix.Fiscal.Application.Services
{
    public interface IFiscalService
    {
        FiscalConfiguration FiscalConfiguration { get; }

        Task<FiscalResult> CompleteSale(FiscalConfiguration configuration,FiscalSale sale, bool isNetworkService = false);

        Task<FiscalResult> CancelSale(FiscalCompany company,FiscalConfiguration configuration, string accessKey, string clientCpfCnpj, bool isNetworkService = false);
    }
}
