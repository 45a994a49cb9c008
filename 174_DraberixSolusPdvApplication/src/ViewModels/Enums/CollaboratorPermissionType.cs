/*
 * Lists the permissions a collaborator can hold: discounts, coupon cancelling, opening and closing
 * cash, supply, withdrawal, opening the drawer, and order check, table and subscription
 * operations. IOperatorPermission.TypePermissionSelected holds one of these values.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels.Enums
{
    public enum CollaboratorPermissionType
    {
        /// <summary>
        /// No member sets an explicit value, so each one's number is its position counted from
        /// zero, and inserting a member shifts every later number.
        /// </summary>
        CanApplyDiscount,
        CanApplyDiscountItem,
        CanCancelCoupon,
        CanCloseCash,
        CanOpenCash,
        CanSupply,
        CanWithdraw,
        CanOpenDrawer,
        CanTransferOrderCheck,
        CanTransferOrderCheckItem,
        CanBlockOrderCheck,
        CanUnlockOrderCheck,
        CanCancelOrderCheck,
        CanCancelOrderCheckItem,
        CanReleaseDiscount,
        CanReleaseDiscountItem,
        CanPosWaiter,
        CanTransferTable,
        CanRegisterComands,
        REGISTER_WITHDRAWAL_LIQUIDITY,
        CANCEL_ITEM_SUBSCRIPTION
    }
}
