/*
 * Answers permission checks for a collaborator by mapping each CollaboratorPermissionType to one
 * of the collaborator's nullable permission flags, and treats a missing flag as denied. The answer
 * comes back in an already completed task so the check fits an asynchronous interface.
 */
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class OperatorPermissionService : IOperatorPermissionService
    {
        public Task<bool> CheckTheOperatorPermission(CollaboratorModel collaborator, CollaboratorPermissionType collaboratorPermissionType)
        {
            // The method is not async, so a null collaborator throws NullReferenceException at the
            // call itself for every case that reads a flag; CANCEL_ITEM_SUBSCRIPTION and unlisted
            // types never touch it.
            switch (collaboratorPermissionType)
            {
                // Item and whole-sale discount checks share the CanApplyDiscount flag.
                case CollaboratorPermissionType.CanApplyDiscountItem:
                    return Task.FromResult(collaborator.CanApplyDiscount ?? false);
                case CollaboratorPermissionType.CanApplyDiscount:
                    return Task.FromResult(collaborator.CanApplyDiscount ?? false);
                case CollaboratorPermissionType.CanCancelCoupon:
                    return Task.FromResult(collaborator.CanCancelCoupon ?? false);
                case CollaboratorPermissionType.CanCloseCash:
                    return Task.FromResult(collaborator.CanCloseCash ?? false);
                case CollaboratorPermissionType.CanOpenCash:
                    return Task.FromResult(collaborator.CanOpenCash ?? false);
                case CollaboratorPermissionType.CanSupply:
                    return Task.FromResult(collaborator.CanSupply ?? false);
                case CollaboratorPermissionType.CanWithdraw:
                    return Task.FromResult(collaborator.CanWithdraw ?? false);
                // This reuses CanCloseCash, so anyone allowed to close the cash also passes this
                // check.
                case CollaboratorPermissionType.REGISTER_WITHDRAWAL_LIQUIDITY:
                    return Task.FromResult(collaborator.CanCloseCash ?? false);
                case CollaboratorPermissionType.CanCancelOrderCheck:
                    return Task.FromResult(collaborator.CanCancelOrderCheck ?? false);
                case CollaboratorPermissionType.CanTransferOrderCheck:
                    return Task.FromResult(collaborator.CanTransferOrderCheck ?? false);
                case CollaboratorPermissionType.CanBlockOrderCheck:
                    return Task.FromResult(collaborator.CanBlockOrderCheck ?? false);
                // Unlocking is governed by the same CanBlockOrderCheck flag as blocking.
                case CollaboratorPermissionType.CanUnlockOrderCheck:
                    return Task.FromResult(collaborator.CanBlockOrderCheck ?? false);
                case CollaboratorPermissionType.CanCancelOrderCheckItem:
                    return Task.FromResult(collaborator.CanCancelOrderCheckItem ?? false);
                // Item transfers read the order-level CanTransferOrderCheck flag.
                case CollaboratorPermissionType.CanTransferOrderCheckItem:
                    return Task.FromResult(collaborator.CanTransferOrderCheck ?? false);
                // Both release-discount variants read CanReleaseDiscount.
                case CollaboratorPermissionType.CanReleaseDiscountItem:
                    return Task.FromResult(collaborator.CanReleaseDiscount ?? false);
                case CollaboratorPermissionType.CanReleaseDiscount:
                    return Task.FromResult(collaborator.CanReleaseDiscount ?? false);
                // Granted to every collaborator regardless of their flags.
                case CollaboratorPermissionType.CANCEL_ITEM_SUBSCRIPTION:
                    return Task.FromResult(true);
                // Any permission type not listed above is denied.
                default:
                    return Task.FromResult(false);
            }
        }
    }
}
