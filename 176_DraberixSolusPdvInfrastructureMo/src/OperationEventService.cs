/*
 * Forwards an operation event to the API through its user-initiated client. It sends a new model
 * built from the given one rather than the instance itself, and awaits the send so any failure
 * reaches the caller.
 */
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class OperationEventService : IOperationEventService
    {
        private readonly IApiService _apiService;

        public OperationEventService(IApiService apiService)
        {
            _apiService = apiService;
        }

        /// <summary>
        /// A null model throws NullReferenceException at the first property read, before any
        /// request is made. Properties not copied in the initializer keep their default values in
        /// the model that is sent.
        /// </summary>
        public async Task PostOperationEvent(OperationEventModel operationEventModel)
        {
            await _apiService.UserInitiated.SendOperationEvent(new OperationEventModel
            {
                CashierOpeningId = operationEventModel.CashierOpeningId,
                CollaboratorId = operationEventModel.CollaboratorId,
                CollaboratorLogin = operationEventModel.CollaboratorLogin,
                CompanyId = operationEventModel.CompanyId,
                Id = operationEventModel.Id,
                IsOrder = operationEventModel.IsOrder,
                ItemIndex = operationEventModel.ItemIndex,
                MovementDate = operationEventModel.MovementDate,
                OccurrenceDate = operationEventModel.OccurrenceDate,
                OrderCheckCodes = operationEventModel.OrderCheckCodes,
                PermissionType = operationEventModel.PermissionType,
                PointOfSaleCode = operationEventModel.PointOfSaleCode,
                PointOfSaleId = operationEventModel.PointOfSaleId,
                SaleCode = operationEventModel.SaleCode,
                SaleId = operationEventModel.SaleId
            });
        }
    }
}
