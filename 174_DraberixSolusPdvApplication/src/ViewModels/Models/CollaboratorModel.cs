/*
 * Holds one collaborator's Id, name, seller PIN and operator credentials, plus a set of permission
 * flags, with no behaviour of its own.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class CollaboratorModel
    {
        public Guid? Id { get; set; }
        public string Name { get; set; }
        public string SellerPin { get; set; }
        public string OperatorPassword { get; set; }
        public string OperatorLogin { get; set; }
        /// <summary>
        /// Each permission is a bool?, so null (never set) stays distinct from an explicit false,
        /// and callers must decide what null means.
        /// </summary>
        public bool? CanSell { get; set; }
        public bool? CanCancelCoupon { get; set; }
        public bool? CanOpenCash { get; set; }
        public bool? CanCloseCash { get; set; }
        public bool? CanWithdraw { get; set; }
        public bool? CanSupply { get; set; }
        public bool? CanApplyDiscount { get; set; }
        public bool? CanTransferOrderCheck { get; set; }
        public bool? CanBlockOrderCheck { get; set; }
        public bool? CanCancelOrderCheck { get; set; }
        public bool? CanCancelOrderCheckItem { get; set; }
        public bool? CanReleaseDiscount { get; set; }
    }
}
