/*
 * Records one transaction for logging: amount, payment type, codes, both receipt copies and a
 * TefTransactionStatus.
 */
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class LogTefTransactionModel
    {
        public double Amount { get; set; }
        public string PaymentType { get; set; }
        public string OperationOrderCode { get; set; }
        public string Nsu { get; set; }
        public string Administrator { get; set; }
        public DateTime TaxDateTime { get; set; }
        /// <summary>
        /// InformedValue is a decimal while Amount is a double, and C# has no implicit conversion
        /// between them, so comparing the two needs an explicit cast.
        /// </summary>
        public decimal InformedValue { get; set; }
        public string BillOfSaleClientCopy { get; set; }
        public string BillOfSaleStoreCopy { get; set; }
        public TefTransactionStatus TransactionStatus { get; set; }
    }
}
