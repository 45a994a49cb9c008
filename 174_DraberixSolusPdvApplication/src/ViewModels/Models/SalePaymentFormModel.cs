/*
 * Describes one payment applied to a sale: form, term and group ids and names, addition, discount,
 * change, net and gross values, transaction identifiers and installments. It also holds
 * finance-posting flags, card-processing flags and an optional Tef transaction log.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class SalePaymentFormModel
    {
        public Guid Id { get; set; }
        public Guid PaymentFormId { get; set; }
        public Guid PaymentTermId { get; set; }
        public Guid PaymentGroupId { get; set; }
        public string Name { get; set; }
        public double AdditionValue { get; set; }
        public double DiscountValue { get; set; }
        public double ChangeValue { get; set; }
        /// <summary>
        /// Value and GrossValue are set independently; the class does not compute one from the
        /// other using AdditionValue and DiscountValue.
        /// </summary>
        public double Value { get; set; }
        public double GrossValue { get; set; }
        public string PaymentGroupName { get; set; }
        public string PaymentTermName { get; set; }
        public string TransactionId { get; set; }
        public string CdNsu { get; set; }
        public IEnumerable<PaymentTermInstallmentModel> Installments { get; set; }
        /// <summary>
        /// Both posting flags are nullable, so unset stays distinct from false.
        /// </summary>
        public bool? PostIncomeFinanceAccount { get; set; }
        public bool? PostExpenseFinanceAccount { get; set; }
        public bool AllowTef { get; set; }
        public bool IsSemParar { get; set; }
        public bool AllowStone { get; set; }
        public string PaymentTypeName { get; set; }
        public LogTefTransactionModel TefTransaction { get; set; }
        public string AdministratorTefName { get; set; }
    }
}
