/*
 * Describes one payment applied to a sale: the chosen form, term and group, the amounts, the
 * card-transaction codes, the installments and capability flags. Value and ChangeValue are
 * nullable doubles, so a missing amount is null, not 0.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class PaymentModel
    {
        public Guid? Id { get; set; }
        public Guid? PaymentFormId { get; set; }
        public Guid? PaymentTermId { get; set; }
        public Guid? PaymentGroupId { get; set; }
        public string Name { get; set; }
        public double? Value { get; set; }
        public double? ChangeValue { get; set; }
        public string TefOrderCode { get; set; }
        public string Nsu { get; set; }
        public bool? Finalized { get; set; }
        public string PaymentGroupName { get; set; }
        public string PaymentTermName { get; set; }

        public IEnumerable<PaymentTermInstallmentModel> Installments { get; set; }
        public bool? PostIncomeFinanceAccount { get; set; }
        public bool? PostExpenseFinanceAccount { get; set; }

        /// <summary>
        /// These three flags share their names with the flags of PaymentFormGroupModel, but here
        /// they are plain bools with no change notification.
        /// </summary>
        public bool AllowTef { get; set; }
        public bool IsSemParar { get; set; }
        public bool AllowStone { get; set; }
        public string PaymentTypeName { get; set; }
        public LogTefTransactionModel TefTransaction { get; set; }
        public string AdministratorTefName { get; set; }
    }
}
