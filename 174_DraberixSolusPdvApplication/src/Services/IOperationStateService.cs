/*
 * Declares asynchronous save and load of an OperationStateModel, plus a synchronous fill of that
 * state from sales and movement types.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IOperationStateService
    {
        Task SaveOperationState(OperationStateModel operationState);

        /// <summary>
        /// The state is passed by ref, so the method can replace the caller's reference as well as
        /// change its fields.
        /// </summary>
        void FillOperationStateRecovery(List<SaleModel> sales, List<MovementTypeModel> movements, ref OperationStateModel operationState);

        Task<OperationStateModel> LoadOperationState();
    }
}
