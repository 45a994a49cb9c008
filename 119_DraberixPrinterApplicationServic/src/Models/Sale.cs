/*
 * Sale data sent to print a sales receipt: totals, the consumer, item lines and payments. It also
 * carries the fiscal fields for a CF-e (query key, emission date, QR signature, total) or for an
 * NFC-e (receipt number and series, authorization time and protocol, QR code and query URL).
 * Nothing here ensures that only one group is filled.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Printer.Application.Models
{
    public class Sale
    {
        public string CfeNumber { get; set; }
        public DateTime EmissionDate { get; set; }
        public double TotalValue { get; set; }
        public double ChangeValue { get; set; }
        public double DiscountValue { get; set; }
        public double DiscountPromotionalValue { get; set; }
        public double AdditionValue { get; set; }
        public bool IsOrder { get; set; }
        public bool IsCredit { get; set; }
        public string Observation { get; set; }
        public string PasswordOrder { get; set; }
        /// <summary>
        /// Kept as a single string, while each SaleItem holds its own int OrderCheckCode; the two
        /// are not kept in step here.
        /// </summary>
        public string OrderCheckCodes { get; set; }
        public string IbptMessage { get; set; }
        public string FiscalCouponCustomerInformation { get; set; }
        public string FiscalCouponFiscalInformation { get; set; }
        public Consumer Consumer { get; set; }
        public string CouponQueryKey { get; set; }
        /// <summary>
        /// Date and time fields of the fiscal groups are strings printed as received, unlike the
        /// DateTime EmissionDate.
        /// </summary>
        public string CouponEmissionDate { get; set; }
        public string CouponQrcodeSignature { get; set; }
        public double CouponCfeTotalValue { get; set; }
        public int NfceReceiptNumber { get; set; }
        public string NfceReceiptSeries { get; set; }
        public bool Contingencia { get; set; }
        public string DataHoraAut { get; set; }
        public string ProtocoloAut { get; set; }
        public string QrCode { get; set; }
        public string UrlConsultaNfce { get; set; }
        /// <summary>
        /// The only decimal in the model; combining it with the double totals needs an explicit
        /// conversion in C#.
        /// </summary>
        public decimal VlrTotalTributos { get; set; }
        public List<SaleItem> Items { get; set; }
        public List<PaymentForm> Payments { get; set; }
    }

    public class Consumer
    {
        public string ConsumerName { get; set; }
        public string CouponConsumerCpfCnpj { get; set; }
    }

    public class SaleItem
    {
        public string Barcode { get; set; }
        public string ProductName { get; set; }
        public string ProductUnitAcronym { get; set; }
        public double Quantity { get; set; }
        public double SellValue { get; set; }
        public double TotalValue { get; set; }
        public double Discount { get; set; }
        public int OrderCheckCode { get; set; }
        public bool OrderCheckIsGroup { get; set; }
    }

    public class PaymentForm
    {
        public string Name { get; set; }
        public string PaymentGroupName { get; set; }
        public string PaymentTermName { get; set; }
        public double Value { get; set; }
        /// <summary>
        /// ReportedValue is a separate figure from Value; nothing here relates the two.
        /// </summary>
        public double ReportedValue { get; set; }
    }
}
