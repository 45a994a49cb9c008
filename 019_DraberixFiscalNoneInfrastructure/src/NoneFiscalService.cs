/*
 * Satisfies the fiscal service contract without doing fiscal work: sale completion and
 * cancellation both ignore their inputs and return success in an already-completed task.
 */
using Draberix.Fiscal.Application.Model;
using Draberix.Fiscal.Application.Services;
using System.Threading.Tasks;

namespace Draberix.Fiscal.None.Infrastructure
{
    public class NoneFiscalService : IFiscalService
    {
        public NoneFiscalService(FiscalConfiguration fiscalConfiguration)
        {
            FiscalConfiguration = fiscalConfiguration;
        }

        public FiscalConfiguration FiscalConfiguration { get; }

        /// <summary>
        /// Returns Code 1 with Completed true; no argument is read, so even a null sale succeeds.
        /// </summary>
        public Task<FiscalResult> CompleteSale(FiscalConfiguration configuration, FiscalSale sale, bool isNetworkService = false)
        {

            var ret = new FiscalResult()
            {
                Code = 1,
                Completed = true
            };

            return Task.FromResult(ret);
        }

        /// <summary>
        /// Likewise ignores every argument, so a null or empty access key still succeeds.
        /// </summary>
        public Task<FiscalResult> CancelSale(FiscalCompany company, FiscalConfiguration configuration, string accessKey, string clientCpfCnpj, bool isNetworkService = false)
        {
            var ret = new FiscalResult()
            {
                Code = 1,
                Completed = true
            };

            return Task.FromResult(ret);
        }
    }
}
