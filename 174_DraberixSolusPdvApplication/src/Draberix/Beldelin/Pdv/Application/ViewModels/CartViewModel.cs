/*
 * Runs the operation-reason step of the cart. PrepareOperationReasonSelect turns an
 * OperationReasonType into a label text and a name filter, loads the matching reasons from
 * OperationState, and either shows the picker or, when none match, confirms at once. The user
 * picks a listed reason or types free text, and the property setters keep the select, confirm and
 * clear-button flags in step with that input. ExecuteConfirmOperationReasonCommand builds an
 * OperationReasonPos from the input, uses the label text to decide whether it goes to the current
 * order check's reasons or to the sale's reason list, resets the picker and hands OperationState
 * to the state service. Confirm's switch reads the label text that Prepare wrote, so the two must
 * use identical strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using System.Reactive.Concurrency;
using Microsoft.AspNetCore.SignalR.Client;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using System.Runtime.CompilerServices;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>,
        IObserver<IEnumerable<ProductComboModel>>,
        IObserver<IEnumerable<MarketingClassificationModel>>,
        IObserver<IEnumerable<ProductModel>>,
        IObserver<IEnumerable<PromotionModel>>,
        IObserver<IEnumerable<PrinterModel>>,
        IObserver<IEnumerable<ServiceChargeModel>>,
        INotificationScreen<string>
    {

        /// <summary>
        /// Picking a listed reason enables confirm, and clearing the pick disables it.
        /// </summary>
        public OperationReasonModel OperationReasonSelect
        {
            get => _operationReasonSelect;
            set
            {
                SetProperty(ref _operationReasonSelect, value, nameof(OperationReasonSelect));
                RaisePropertyChanged(() => OperationReasonSelect);
                // Only a listed pick enables confirm here. Typed text changes the select flag, not
                // the confirm flag.
                ConfirmOperationReasonIsEnabled = value != null;
            }
        }


        /// <summary>
        /// Free-text reason typed by the collaborator. Non-empty text shows the clear button, and
        /// through CanSelectOperationReason it turns off picking from the list.
        /// </summary>
        public string OperationReasonText
        {
            get => _operationReasonText;
            set
            {
                SetProperty(ref _operationReasonText, value, nameof(OperationReasonText));
                RaisePropertyChanged(() => OperationReasonText);
                ShowCleanSearch = !string.IsNullOrEmpty(value);
                CanSelectOperationReason();
            }
        }


        /// <summary>
        /// Copied into Type on every OperationReasonPos that the confirm method builds.
        /// </summary>
        public OperationReasonType CurrentOperationReasonType
        {
            get => _currentOperationReasonType;
            set
            {
                SetProperty(ref _currentOperationReasonType, value, nameof(CurrentOperationReasonType));
                RaisePropertyChanged(() => CurrentOperationReasonType);
            }
        }


        /// <summary>
        /// Written by PrepareOperationReasonSelect and read as the switch key in
        /// ExecuteConfirmOperationReasonCommand; it is also stored as OperationReasonType on the
        /// created reason.
        /// </summary>
        public string OperationReasonTypeText
        {
            get => _operationReasonTypeText;
            set
            {
                SetProperty(ref _operationReasonTypeText, value, nameof(OperationReasonTypeText));
                RaisePropertyChanged(() => OperationReasonTypeText);
            }
        }


        public MvxCommand CleanOperationReasonTextCommand { get; }
        public MvxAsyncCommand ConfirmOperationReasonCommand { get; }


        // temp para saber se precisa preencher os dados do movimento da comanda
        public bool NeedToFillOrdercheckMovimentData
        {
            get => _needToFillOrdercheckMovimentData;
            set
            {
                SetProperty(ref _needToFillOrdercheckMovimentData, value, nameof(NeedToFillOrdercheckMovimentData));
                RaisePropertyChanged(() => NeedToFillOrdercheckMovimentData);
            }
        }


        // temp para saber se mostra a pagina para preencher os dados do movimento da comanda
        public bool NeedToShowOrdercheckMovimentData
        {
            get => _needToShowOrdercheckMovimentData;
            set
            {
                SetProperty(ref _needToShowOrdercheckMovimentData, value, nameof(NeedToShowOrdercheckMovimentData));
                RaisePropertyChanged(() => NeedToShowOrdercheckMovimentData);
            }
        }


        #region [Métodos de Confirmar Motivo]

        /// <summary>
        /// Records the reason for the pending operation, attaches it where that operation expects
        /// it, runs the follow-up alert or sale step, and then resets the picker and persists
        /// state. PrepareOperationReasonSelect also calls it when no reasons exist; in that case
        /// nothing is selected or typed and no new reason is built.
        /// </summary>
        public async Task ExecuteConfirmOperationReasonCommand()
        {
            // A listed pick wins over typed text. If neither is set, CurrentOperationReasonPos
            // keeps its previous value, and the null checks in the switch below skip attaching it.
            if (OperationReasonSelect != null)
            {
                // The reason is copied from the picked model with a fresh Id. OrderCheckCode
                // becomes 0 when there is no current order check.
                OperationState.CurrentOperationReasonPos = new OperationReasonPos
                {
                    AllowStockMovement = OperationReasonSelect.AllowStockMovement,
                    Code = OperationReasonSelect.Code,
                    OperationReasonType = OperationReasonTypeText,
                    Description = OperationReasonSelect.Description,
                    OperationReasonId = OperationReasonSelect.OperationReasonId,
                    Id = Guid.NewGuid(),
                    Name = OperationReasonSelect.Name,
                    Type = CurrentOperationReasonType,
                    CollaboratorId = OperationState.CurrentCollaborator.Id ?? Guid.Empty,
                    CollaboratorLogin = OperationState.CurrentCollaborator?.OperatorLogin,
                    CreatedOn = DateTime.Now,
                    MovementDate = OperationState.CurrentCashierOpening.MovementDate,
                    OrderCheckCode = OperationState.CurrentOrderCheck?.OrderCheckCode ?? 0
                };
            }
            else if(!string.IsNullOrEmpty(OperationReasonText))
            {
                // A typed reason has no catalogue entry: its code is "0", its OperationReasonId is
                // Guid.Empty, stock movement is not allowed, and a fixed Name marks it as added by
                // the collaborator.
                OperationState.CurrentOperationReasonPos = new OperationReasonPos
                {
                    AllowStockMovement = false,
                    Code = "0",
                    OperationReasonType = OperationReasonTypeText,
                    Description = OperationReasonText,
                    OperationReasonId = Guid.Empty,
                    Id = Guid.NewGuid(),
                    Name = "AddedByCollaborator",
                    Type = CurrentOperationReasonType,
                    CollaboratorId = OperationState.CurrentCollaborator.Id ?? Guid.Empty,
                    CollaboratorLogin = OperationState.CurrentCollaborator?.OperatorLogin,
                    CreatedOn = DateTime.Now,
                    MovementDate = OperationState.CurrentCashierOpening.MovementDate,
                    OrderCheckCode = OperationState.CurrentOrderCheck?.OrderCheckCode ?? 0
                };
            }
            // Each case moves the reason into a list and then nulls CurrentOperationReasonPos so
            // it cannot be attached twice. For example, PrepareOperationReasonSelect(DiscountItem)
            // sets "Desconto no Item", and that case tags the selected item before attaching.
            // Label text that matches no case leaves the reason in CurrentOperationReasonPos, and
            // it is saved with the state.
            switch (OperationReasonTypeText)
            {
                // An order-check cancel always goes to the order check's list, whatever
                // OrderCheckIsVisible says. The ??= creates the list on first use.
                case "Cancelamento de comanda/mesa":
                    OperationState.CurrentOrderCheck.OperationReasons ??= new List<OperationReasonPos>();
                    if (OperationState.CurrentOperationReasonPos != null)
                    {
                        OperationState.CurrentOrderCheck.OperationReasons.Add(OperationState.CurrentOperationReasonPos);
                        OperationState.CurrentOperationReasonPos = null;
                    }
                    ShowAlertCancelOrderCheck();
                    break;
                case "Cancelamento de Cupom":
                    {
                        // Stamps the selected sale's order code on the reason; a null code becomes
                        // 0.
                        if (OperationState.CurrentOperationReasonPos != null)
                            OperationState.CurrentOperationReasonPos.OperationOrderCode = _selectSale.OperationOrderCode.GetValueOrDefault();

                        CurrentOperationReasonsPosSale ??= new List<OperationReasonPos>();
                        if (OperationState.CurrentOperationReasonPos != null)
                        {
                            CurrentOperationReasonsPosSale?.Add(OperationState.CurrentOperationReasonPos);
                            OperationState.CurrentOperationReasonPos = null;
                        }
                        // The reason is already in CurrentOperationReasonsPosSale when
                        // ExecuteConfirmSale(false) runs.
                        await ExecuteConfirmSale(false);
                    }
                    break;
                case "Transferência de Itens":
                    // No reason is attached or cleared in this case, so CurrentOperationReasonPos
                    // is still set while the chosen transfer preparation runs.
                    if (TypePermissionSelected == CollaboratorPermissionType.CanTransferOrderCheck)
                        TransferOrderChecksPrepare();
                    else
                        TransferOrderCheckItemsPrepare();
                    break;
                case "Cancelamento de item":
                    // The cancel-all path depends on the exact Title text. It attaches no reason
                    // in this method, and the inner break leaves the whole switch after the
                    // refresh.
                    if (Title == "Cancelar todos os itens")
                    {
                        ShowAlertCancelAllItems();
                        await RefreshValues().ConfigureAwait(false);
                        break;
                    }
                    // Combo, composition and plain item each attach the reason with ItemsIndex
                    // holding the selected ItemId. The order check is the target when
                    // OrderCheckIsVisible, and the sale list otherwise. Only the order-check combo
                    // path also sets IsCombo and ComboId, with a null ComboId becoming 0.
                    if (ItemCartModelSelected.IsCombo)
                    {
                        if (OrderCheckIsVisible)
                        {
                            OperationState.CurrentOrderCheck.OperationReasons ??= new List<OperationReasonPos>();
                            if (OperationState.CurrentOperationReasonPos != null)
                            {
                                OperationState.CurrentOperationReasonPos.IsCombo = true;
                                OperationState.CurrentOperationReasonPos.ComboId = ItemCartModelSelected.ComboId.GetValueOrDefault();
                                OperationState.CurrentOperationReasonPos.ItemsIndex = new List<int> { ItemCartModelSelected.ItemId };
                                OperationState.CurrentOrderCheck.OperationReasons.Add(OperationState.CurrentOperationReasonPos);
                                OperationState.CurrentOperationReasonPos = null;
                            }
                        }
                        else
                        {
                            CurrentOperationReasonsPosSale ??= new List<OperationReasonPos>();
                            if (OperationState.CurrentOperationReasonPos != null)
                            {
                                OperationState.CurrentOperationReasonPos.ItemsIndex = new List<int> { ItemCartModelSelected.ItemId };
                                CurrentOperationReasonsPosSale.Add(OperationState.CurrentOperationReasonPos);
                                OperationState.CurrentOperationReasonPos = null;
                            }
                        }
                        // The removal alert runs after the reason is attached, whichever list
                        // received it.
                        ShowAlertRemoveCombo();
                    }
                    else if (ItemCartModelSelected.IsComposition)
                    {
                        if (OrderCheckIsVisible)
                        {
                            OperationState.CurrentOrderCheck.OperationReasons ??= new List<OperationReasonPos>();
                            if (OperationState.CurrentOperationReasonPos != null)
                            {
                                OperationState.CurrentOperationReasonPos.ItemsIndex = new List<int> { ItemCartModelSelected.ItemId };
                                OperationState.CurrentOrderCheck.OperationReasons.Add(OperationState.CurrentOperationReasonPos);
                                OperationState.CurrentOperationReasonPos = null;
                            }
                        }
                        else
                        {
                            CurrentOperationReasonsPosSale ??= new List<OperationReasonPos>();
                            if (OperationState.CurrentOperationReasonPos != null)
                            {
                                OperationState.CurrentOperationReasonPos.ItemsIndex = new List<int> { ItemCartModelSelected.ItemId };
                                CurrentOperationReasonsPosSale.Add(OperationState.CurrentOperationReasonPos);
                                OperationState.CurrentOperationReasonPos = null;
                            }
                        }
                        ShowAlertRemoveItemComposition();
                    }
                    else
                    {
                        if (OrderCheckIsVisible)
                        {
                            OperationState.CurrentOrderCheck.OperationReasons ??= new List<OperationReasonPos>();
                            if (OperationState.CurrentOperationReasonPos != null)
                            {
                                OperationState.CurrentOperationReasonPos.ItemsIndex = new List<int> { ItemCartModelSelected.ItemId };
                                OperationState.CurrentOrderCheck.OperationReasons.Add(OperationState.CurrentOperationReasonPos);
                                OperationState.CurrentOperationReasonPos = null;
                            }
                        }
                        else
                        {
                            CurrentOperationReasonsPosSale ??= new List<OperationReasonPos>();
                            if (OperationState.CurrentOperationReasonPos != null)
                            {
                                OperationState.CurrentOperationReasonPos.ItemsIndex = new List<int> { ItemCartModelSelected.ItemId };
                                CurrentOperationReasonsPosSale.Add(OperationState.CurrentOperationReasonPos);
                                OperationState.CurrentOperationReasonPos = null;
                            }
                        }
                        ShowAlertCancelItemCurrentOrder(ItemCartModelSelected);
                    }
                    // Totals are refreshed after any single-item cancellation path.
                    await RefreshValues().ConfigureAwait(false);
                    break;
                // An item discount is tagged with the selected item's index, but it shows no alert
                // and triggers no refresh.
                case "Desconto no Item":
                    if (OrderCheckIsVisible)
                    {
                        OperationState.CurrentOrderCheck.OperationReasons ??= new List<OperationReasonPos>();
                        if (OperationState.CurrentOperationReasonPos != null)
                        {
                            OperationState.CurrentOperationReasonPos.ItemsIndex = new List<int> { ItemCartModelSelected.ItemId };
                            OperationState.CurrentOrderCheck.OperationReasons.Add(OperationState.CurrentOperationReasonPos);
                            OperationState.CurrentOperationReasonPos = null;
                        }
                    }
                    else
                    {
                        CurrentOperationReasonsPosSale ??= new List<OperationReasonPos>();
                        if (OperationState.CurrentOperationReasonPos != null)
                        {
                            OperationState.CurrentOperationReasonPos.ItemsIndex = new List<int> { ItemCartModelSelected.ItemId };
                            CurrentOperationReasonsPosSale.Add(OperationState.CurrentOperationReasonPos);
                            OperationState.CurrentOperationReasonPos = null;
                        }
                    }
                    break;
                // A whole-order or whole-sale discount carries no ItemsIndex, so it applies to the
                // operation rather than to one item.
                case "Desconto":
                    if (OrderCheckIsVisible)
                    {
                        OperationState.CurrentOrderCheck.OperationReasons ??= new List<OperationReasonPos>();
                        if (OperationState.CurrentOperationReasonPos != null)
                        {
                            OperationState.CurrentOrderCheck.OperationReasons.Add(OperationState.CurrentOperationReasonPos);
                            OperationState.CurrentOperationReasonPos = null;
                        }
                    }
                    else
                    {
                        CurrentOperationReasonsPosSale ??= new List<OperationReasonPos>();
                        if (OperationState.CurrentOperationReasonPos != null)
                        {
                            CurrentOperationReasonsPosSale.Add(OperationState.CurrentOperationReasonPos);
                            OperationState.CurrentOperationReasonPos = null;
                        }
                    }
                    break;
                default:
                    break;
            }
            
            OperationReasonText = null;
            OperationReasonIsVisible = false;
            OperationReasonSelect = null;
            ConfirmOperationReasonIsEnabled = false;
            ShowCleanSearch = false;
            SelectOperationReasonIsEnabled = true;
            OperationReasonTypeText = "";
            // Passes OperationState, including any reason still held in CurrentOperationReasonPos,
            // to _operationStateService.SaveOperationState on a thread-pool thread.
            await Task.Run(() => _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false)).ConfigureAwait(false);
        }
        #endregion


        /// <summary>
        /// Selection is allowed only when no text is typed and reasons exist for the current type.
        /// The method writes the flag and also returns it.
        /// </summary>
        public bool CanSelectOperationReason()
        {
            SelectOperationReasonIsEnabled = string.IsNullOrEmpty(OperationReasonText) && !IsNotForOperationReason;
            return SelectOperationReasonIsEnabled;
        }


        /// <summary>
        /// Sets up the reason picker for one operation type. Both discount types share one label,
        /// and CancelOrder reuses the coupon-cancel filter but keeps its own label, so Confirm
        /// still routes it to the order check.
        /// </summary>
        public void PrepareOperationReasonSelect(OperationReasonType operationReasonType)
        {
            var filter = "";
            switch (operationReasonType)
            {
                case OperationReasonType.DiscontSale:
                case OperationReasonType.DiscountOrder:
                    OperationReasonTypeText = "Desconto";
                    filter = "Desconto";
                    break;
                case OperationReasonType.DiscountItem:
                    OperationReasonTypeText = "Desconto no Item";
                    filter = "Desconto";
                    break;
                case OperationReasonType.CancelOrder:
                    OperationReasonTypeText = "Cancelamento de comanda/mesa";
                    filter = "Cancelamento de Cupom";
                    break;
                case OperationReasonType.CancelSale:
                    OperationReasonTypeText = "Cancelamento de Cupom";
                    filter = "Cancelamento de Cupom";
                    break;
                case OperationReasonType.CancelItem:
                    OperationReasonTypeText = "Cancelamento de item";
                    // Name matching uses ==, which is case-sensitive, so this filter ("Item")
                    // differs from the label ("item") and must match the reason names exactly.
                    filter = "Cancelamento de Item";
                    break;
                case OperationReasonType.Transfer:
                    OperationReasonTypeText = "Transferência de Itens";
                    filter = "Transferência de Itens";
                    break;
                default:
                    // A single-space label matches no case in the confirm switch, so confirming
                    // for such a type attaches nothing.
                    OperationReasonTypeText = " ";
                    break;
            }
            CurrentOperationReasonType = operationReasonType;
            // If OperationState.OperationReasons is null, CurrentOperationReasons becomes null
            // rather than an empty list.
            CurrentOperationReasons = OperationState.OperationReasons?.Where(n => n.Name == filter).ToList();
            
            // The pattern is true for a null list or a count of 0. For example, null
            // OperationReasons gives a null list and sets IsNotForOperationReason to true, which
            // hides the picker.
            IsNotForOperationReason = CurrentOperationReasons is not { Count: >= 1 };

            SelectOperationReasonIsEnabled = !IsNotForOperationReason;
            OperationReasonIsVisible = !IsNotForOperationReason;
            ConfirmOperationReasonIsEnabled = false;
            IsLoading = false;

            if (IsNotForOperationReason)
            {
                // With no reasons available, the step confirms at once without showing the picker.
                // The returned task is not awaited, so this method returns before that
                // confirmation finishes.
                ExecuteConfirmOperationReasonCommand();
                return;
            }
        }


        /// <summary>
        /// Empties typed text and re-enables list selection when reasons exist. An already empty
        /// text is left unchanged.
        /// </summary>
        private void ExecuteCleanOperationReasonTextCommand()
        {
            if (!string.IsNullOrEmpty(OperationReasonText))
            {
                OperationReasonText = string.Empty;
                CanSelectOperationReason();
                return;
            }
        }

        public string WaitingColor
        {
            get => _waitingColor;
            set
            {
                SetProperty(ref _waitingColor, value, nameof(WaitingColor));
                RaisePropertyChanged(() => WaitingColor);
            }
        }

        public string ChangeBlockColor
        {
            get => _changeBlockColor;
            set
            {
                SetProperty(ref _changeBlockColor, value, nameof(ChangeBlockColor));
                RaisePropertyChanged(() => ChangeBlockColor);
            }
        }
        /// <summary>
        /// True only when PlatformName contains the lowercase text "nano". A null OperationState
        /// yields false through the == true comparison.
        /// </summary>
        bool IsPosNano() => OperationState?.PlatformName.Contains("nano") == true;
        /// <summary>
        /// The default argument gives "Black", and passing false gives "Transparent". The value is
        /// exposed through WaitingColor.
        /// </summary>
        public void SetIsLoadingBackGround(bool isBlack = true)
        {
            this.WaitingColor = isBlack ? "Black" : "Transparent";
        }
    }
}
