/*
 * Completes or cancels a sale asynchronously, each returning a FiscalResult; cancellation
 * identifies the sale by access key and client CpfCnpj.
 */
using Draberix.Fiscal.Application.Model;
using System.Threading.Tasks;

namespace Draberix.Fiscal.Application.Services
{
    public interface IFiscalBaseService
    {
        Task<FiscalResult> CompleteSale(FiscalConfiguration configuration, FiscalSale sale);
        Task<FiscalResult> CancelSale(FiscalCompany company, FiscalConfiguration configuration, string accessKey, string clientCpfCnpj);
    }
}
