/*
 * Records an audit event for the permission-gated action just taken, and applies the chosen note
 * type to a note on the selected cart or combo item. ExecuteSaveOperationEvent builds a list of
 * order-check codes and fills an OperationEventModel from OperationState, the selected permission
 * and the selected item. It then posts the model on a thread-pool task. ExecuteSelectNote finds
 * the note by Id, marks it with ProductNoteTypeCurrent, and refreshes the add/remove command
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Fiscal.Application;
using Draberix.Payment.Application;
using Draberix.Payment.Application.Models;
using Draberix.Printer.Application;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Core;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using PaymentAppModel = Draberix.Payment.Application.Models;
using Draberix.Erp.Hub.Model;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System.Reactive.Linq;
using Draberix.OrderCheck.Application;
using OrderCheckModel = Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels.OrderCheckModel;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>, IObserver<IEnumerable<MarketingClassificationModel>>, IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {
        private async Task ExecuteSaveOperationEvent()
        {
            // The current check's own code comes first when it is positive. Selected or linked
            // codes are appended after it without a duplicate check, so the same code can appear
            // twice.
            var idOrderChecks = new List<int>();
            if (OperationState.CurrentOrderCheck?.OrderCheckCode > 0)
            {
                idOrderChecks.Add(OperationState.CurrentOrderCheck.OrderCheckCode);
            }

            // Selected checks take priority over linked codes. For example, current code 5, linked
            // [6, 7] and selected [8] give [5, 8]. With nothing selected, the same case gives [5,
            // 6, 7].
            if (OperationState.CurrentOrderCheck?.OrderCheckCodesLinked?.Count > 0
                || OperationState.CurrentOrderChecksSelected?.Count > 0)
            {
                (OperationState.CurrentOrderChecksSelected?.Count > 0 
                    ? OperationState.CurrentOrderChecksSelected?.Select(n => n.OrderCheckCode).ToList()
                    : OperationState.CurrentOrderCheck?.OrderCheckCodesLinked)
                    ?.ForEach(idOrderChecks.Add);
            }

            // With the CanCancelCoupon permission, SaleCode and SaleId point at the sale chosen
            // for cancellation. Otherwise they use the next number to be issued (last order COO +
            // 1 in order mode, else last sale COO + 1) and the current sale. ItemIndex uses ItemId
            // when it is positive, and otherwise falls back to IndexOrder.
            var operationEvent = new OperationEventModel
            {
                MovementDate = OperationState.CurrentCashierOpening?.MovementDate ?? DateTime.Now,
                CashierOpeningId = OperationState.CurrentCashierOpening?.Id ?? Guid.Empty,
                CollaboratorId = OperationState.CurrentCollaborator.Id ?? Guid.Empty,
                CollaboratorLogin = OperationState.CurrentCollaborator?.OperatorLogin,
                CompanyId = OperationState.Company.SimplifiedId ?? 0,
                Id = Guid.NewGuid(),
                IsOrder = OperationState.IsOrderMode,
                OccurrenceDate = DateTime.UtcNow,
                PermissionType = TypePermissionSelected.ToString(),
                PointOfSaleCode = Convert.ToInt32(OperationState.Pos.Code),
                PointOfSaleId = OperationState.Pos.Id ?? Guid.Empty,
                SaleCode = TypePermissionSelected == CollaboratorPermissionType.CanCancelCoupon ? _selectSale?.SaleIndex :
                                            OperationState.IsOrderMode ? OperationState.LastCooOrder + 1 : OperationState.LastCooSale + 1,

                SaleId = TypePermissionSelected == CollaboratorPermissionType.CanCancelCoupon ? _selectSale?.Id : OperationState.CurrentSale?.Id,
                ItemIndex = ItemCartModelSelected?.ItemId > 0 ? ItemCartModelSelected?.ItemId : ItemCartModelSelected?.IndexOrder,
                OrderCheckCodes = idOrderChecks
            };

            // Processamento em background
            await Task.Run(() => _operationEventService.PostOperationEvent(operationEvent).ConfigureAwait(false)).ConfigureAwait(false);
        }

        private async Task ExecuteSelectNote(ProductNote obj)
        {
            // A null selection changes nothing and skips the command refresh.
            if (obj is null)
                return;

            // Both lookups run before the branch, so the cart-item note can serve as a fallback
            // when the combo path does not apply.
            var itemNoteToUpdate = ItemCartComboModelSelected?.ProductNoteList?.FirstOrDefault(n => n.Id == obj.Id);
            var itemNote = ItemCartModelSelected?.ProductNotes?.FirstOrDefault(n => n.Id == obj.Id);

            // The combo note is updated only in combo-observation mode and only when it is found.
            // Otherwise the selected cart item's matching note is updated, if there is one.
            if (AddObservationItemComboCart && itemNoteToUpdate != null)
            {
                // Stores the enum name of the current note type as a string.
                itemNoteToUpdate.ProductNoteType = ProductNoteTypeCurrent.ToString();
                itemNoteToUpdate.BorderColor = "White";
            }
            else if (itemNote != null)
            {
                itemNote.ProductNoteType = ProductNoteTypeCurrent.ToString();
                itemNote.BorderColor = "White";
            }

            // Re-evaluates whether the add or remove item commands can run, now that a note has
            // changed.
            CanExecuteAddOrRemoveItemCommand();
            await Task.Delay(1);
        }
    }
}
