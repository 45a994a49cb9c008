/*
 * Handles the operator login that unlocks a guarded cart action. A command that finds the current
 * collaborator lacking a permission stores the permission type in TypePermissionSelected, sets a
 * prompt title and shows the login prompt; ExecuteOperatorLoginCommand then checks the typed name
 * and password against the collaborators in the operation state. After a successful login, two
 * prompt titles take their own paths (limit release and seller confirmation), and any other title
 * runs the action chosen by TypePermissionSelected. Cashier opening or closing and sale
 * cancellation go straight to their action when the current collaborator already holds the
 * permission.
 */
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>, IObserver<IEnumerable<MarketingClassificationModel>>,
        IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>,
        INotificationScreen<string>
    {
        /// <summary>
        /// Checks run in a fixed order: find the collaborator, validate the password, log and save
        /// the event, then check the permission. Each failure sets InvalidLogin and a message,
        /// clears IsLoading and stops.
        /// </summary>
        private async Task ExecuteOperatorLoginCommand()
        {
            InvalidLogin = false;
            IsLoading = true;

            // The match ignores case because both sides are upper-cased, so "ana" and "ANA" find
            // the same collaborator; if several share a login, FirstOrDefault keeps the first.
            CurrentOperatorPermission = OperationState.Collaborators
                .ToList()
                .Where(n => n.OperatorLogin.ToUpper() == UserName.ToUpper())
                .FirstOrDefault();

            // An unknown login and a wrong password show the same message.
            if (CurrentOperatorPermission == null || !_encryptionValidator.ValidatePasswordOperator(_password, CurrentOperatorPermission?.OperatorPassword))
            {
                InvalidLogin = true;
                LoginFailMessage = "Usuário e/ou senha inválidos";
                IsLoading = false;
                return;
            }
            // The log and saved event come before the permission check, so a valid login that
            // lacks the permission is still recorded.
            _logService.LogOperatorPermission(TypePermissionSelected.ToString(), OperationState.Pos.Code, CurrentOperatorPermission.OperatorLogin);
            await ExecuteSaveOperationEvent();
            if (!await _operatorPermissionService.CheckTheOperatorPermission(CurrentOperatorPermission, TypePermissionSelected))
            {
                InvalidLogin = true;
                LoginFailMessage = "colaborador sem permissão";
                IsLoading = false;
                return;
            }
            // The branch is picked by the exact prompt title text, so changing a title string
            // elsewhere changes which path runs here. This path marks the limit as released on the
            // current order check and retries adding ProductSelected to the cart.
            if (Title == "Liberar limite?")
            {
                OperationState.CurrentOrderCheck.LimitReleased = true;
                _logService.LogOperatorPermission("LIBERAR LIMITE", OperationState.Pos.Code, CurrentOperatorPermission?.OperatorLogin);
                IsLoading = false;
                OperatorPermissionIsVisible = false;
                await ExecuteAddItemToCart(ProductSelected);
                return;
            }
            // Seller confirmation makes the logged-in collaborator the current seller before
            // preparing the order check; TypePermissionSelected is not used on this path.
            if (Title == "Confirme seu login e senha")
            {
                IsLoading = false;
                OperatorPermissionIsVisible = false;
                OperationState.CurrentSeller = CurrentOperatorPermission;
                await OrderCheckPrepare(true);
                return;
            }
            // UserName is cleared only on this general path, not on the two title paths above.
            IsLoading = false;
            OperatorPermissionIsVisible = false;
            UserName = "";

            // Task.Run unwraps the save task, so this line waits for the save to finish.
            await Task.Run(() => _operationStateService.SaveOperationState(OperationState))
                .ConfigureAwait(false);

            // Runs the action the prompt was opened for, as set in TypePermissionSelected before
            // the prompt was shown.
            switch (TypePermissionSelected)
            {
                case CollaboratorPermissionType.CanApplyDiscount:
                    ApplyDiscount = true;
                    break;
                case CollaboratorPermissionType.CanApplyDiscountItem:
                    ApplyDiscountItem = true;
                    break;
                case CollaboratorPermissionType.CanReleaseDiscountItem:
                    ExecuteReleasedDiscountItem();
                    break;
                case CollaboratorPermissionType.CanReleaseDiscount:
                    ExecuteReleasedDiscount();
                    break;
                case CollaboratorPermissionType.CanBlockOrderCheck:
                    ShowAlertBlockCurrentOrder();
                    break;
                case CollaboratorPermissionType.CanUnlockOrderCheck:
                    ShowAlertUnlockCurrentOrder();
                    break;
                case CollaboratorPermissionType.CanCancelOrderCheck:
                    PrepareOperationReasonSelect(OperationReasonType.CancelOrder);
                    break;
                case CollaboratorPermissionType.CanCancelOrderCheckItem:
                    PrepareOperationReasonSelect(OperationReasonType.CancelItem);
                    break;
                case CollaboratorPermissionType.CanTransferOrderCheck:
                    PrepareOperationReasonSelect(OperationReasonType.Transfer);
                    break;
                case CollaboratorPermissionType.CanTransferOrderCheckItem:
                    PrepareOperationReasonSelect(OperationReasonType.Transfer);
                    break;
                case CollaboratorPermissionType.CanCancelCoupon:
                    if (CheckCashierIsOpen()) await CancelSalePrepare();
                    break;
                // Opening and closing share one case and OpenCashier decides which runs, matching
                // how ExecuteGoToCashierOpenOrCloseCommand picked the permission.
                case CollaboratorPermissionType.CanCloseCash:
                case CollaboratorPermissionType.CanOpenCash:
                    if (OpenCashier)
                    {
                        CashierOpeningPrepare();
                        break;
                    }
                    if (await CheckOpenOrderChecks())
                    {
                        ShowAlertOrderChecksOpen();
                        // This return skips the command availability refresh and RefreshValues
                        // below; IsLoading was already cleared above.
                        return;
                    }
                    await CashierClosurePrepare();
                    break;
                case CollaboratorPermissionType.CanSupply:
                    if (CheckCashierIsOpen()) SupplyPrepare();
                    break;
                case CollaboratorPermissionType.CanWithdraw:
                    if (CheckCashierIsOpen()) await WithdrawalPrepare();
                    break;
                case CollaboratorPermissionType.CanOpenDrawer:
                    // A failed drawer opening shows an error with a retry question; a successful
                    // one resets state through InitializeProperty.
                    if (!await _posPrinterService.OpenDrawer(OperationState.Pos))
                    {
                        OpenDrawerError = true;
                        TypedMessage = "Erro ao abrir gaveta.";
                        QuestionMessage = "Deseja tentar novamente?";
                        ApplicationError = true;
                        IsLoading = false;
                    }
                    else
                    {
                        InitializeProperty();
                    }
                    break;
            }

            // Command availability is re-evaluated after every action that breaks out of the
            // switch, since the login may have changed order check or cashier state.
            CanExecutePartialPaymentOrderCheckCommand();
            CanExecuteBlockOrderCheckCommand();
            CanExecutePrintListCommand();
            CanExecuteTransferOrderCheckCommand();
            // Totals are refreshed only when the order check screen is not shown.
            if (!OrderCheckIsVisible)
                await RefreshValues().ConfigureAwait(false);

            IsLoading = false;
        }

        /// <summary>
        /// Opens or closes the cashier directly when the current collaborator has the permission,
        /// otherwise shows the login prompt for a supervisor.
        /// </summary>
        private async Task ExecuteGoToCashierOpenOrCloseCommand()
        {
            // The permission stored here is what the login command switches on, so a later
            // supervisor login reaches the same open or close branch.
            TypePermissionSelected = OpenCashier ? CollaboratorPermissionType.CanOpenCash : CollaboratorPermissionType.CanCloseCash;
            if (!await _operatorPermissionService.CheckTheOperatorPermission(OperationState.CurrentCollaborator, TypePermissionSelected))
            {
                // A prompt title other than the two special titles sends a successful login into
                // the permission switch.
                Title = OpenOrCloseCash;
                OperatorPermissionIsVisible = true;
                IsLoading = false;
                return;
            }
            // With the permission already held, the event is logged under the current
            // collaborator's login rather than a supervisor's.
            _logService.LogOperatorPermission(TypePermissionSelected.ToString(), OperationState.Pos.Code, OperationState.CurrentCollaborator.OperatorLogin);
            await ExecuteSaveOperationEvent();
            if (OpenCashier)
            {
                CashierOpeningPrepare();
                return;
            }
            // Closing is refused while order checks are still open; an alert is shown instead.
            if (await CheckOpenOrderChecks())
            {
                ShowAlertOrderChecksOpen();
                return;
            }
            await CashierClosurePrepare();
        }

        /// <summary>
        /// Starts sale cancellation; without the CanCancelCoupon permission it shows the login
        /// prompt titled for sale cancellation.
        /// </summary>
        private async Task ExecuteChooseSaleToCancelCommand()
        {
            TypePermissionSelected = CollaboratorPermissionType.CanCancelCoupon;
            if (!await _operatorPermissionService.CheckTheOperatorPermission(OperationState.CurrentCollaborator, TypePermissionSelected))
            {
                Title = "Cancelamento de venda";
                OperatorPermissionIsVisible = true;
                IsLoading = false;
                return;
            }
            // Runs only when the current collaborator already has the permission; after a
            // supervisor login, the CanCancelCoupon case makes the same cashier check.
            if (CheckCashierIsOpen())
                await CancelSalePrepare();
        }

    }
}
