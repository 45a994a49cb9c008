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
    public partial class CartViewModel
    {

        /// <summary>
        /// With isMultiple the title names the table whose associated checks are unlocked;
        /// otherwise it names the single check or table.
        /// </summary>
        private async Task UnlockCurrentOrderForSolusAppCommand(bool isMultiple = false)
        {
            IsLoading = false;
            // Set first so the permission check, the saved event and the log all carry the unlock
            // permission.
            TypePermissionSelected = CollaboratorPermissionType.CanUnlockOrderCheck;
            if (!isMultiple)
                Title = "Desbloquear " + ((OperationState.CurrentOrderCheck.IsGroupCheck ? "Mesa: " : "Comanda: ") + OperationState.CurrentOrderCheck?.OrderCheckCode);
            else
                Title = string.Format("Desbloquear  Comandas associadas a Mesa: {0}", OperationState.CurrentOrderCheck?.OrderCheckCode);
            // Without the permission the permission prompt is shown and no event, log or unlock
            // alert happens.
            if (!await _operatorPermissionService.CheckTheOperatorPermission(OperationState.CurrentCollaborator, TypePermissionSelected))
            {
                OperatorPermissionIsVisible = true;
                IsLoading = false;
                return;
            }

            // The audit event is written before the unlock alert is shown.
            await ExecuteSaveOperationEvent();

            _logService.LogOperatorPermission(TypePermissionSelected.ToString(), OperationState.Pos.Code, OperationState.CurrentCollaborator.OperatorLogin);
            ShowAlertUnlockCurrentOrder();
        }
    }
}
