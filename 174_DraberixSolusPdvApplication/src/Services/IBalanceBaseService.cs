/*
 * Reads a weight from the balance set up for a point of sale.
 */
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IBalanceBaseService
    {
        Task<BalanceResultModel> CatchWeight(PosModel pos);
    }
}
