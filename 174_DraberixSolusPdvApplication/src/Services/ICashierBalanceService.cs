/*
 * Saves cashier balancing data: the request model asynchronously, and a cashier closure to a file
 * synchronously.
 */
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface ICashierBalanceService
    {
        Task SaveCashierBalancing(CashierBalancingRequestModel cashierBalancing);

        void SaveCashierBalancingFile(CashierClosureModel cashierClosure);
    }
}
