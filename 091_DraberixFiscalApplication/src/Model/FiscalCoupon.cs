/*
 * Coupon data returned in FiscalResult.Coupon. EmissionDate and CfeNumber are strings, while the
 * total and the Pis, Cofins and Icm amounts are decimals. The cancellation fields stay at their
 * defaults until set, and CancelledDateTime is nullable so that an uncancelled coupon has no date.
 */
using System;

namespace Draberix.Fiscal.Application.Model
{
    public class FiscalCoupon
    {
        public string ReturnedFile { get; set; }

        public string EmissionDate { get; set; }

        /// <summary>
        /// QrCode
        /// </summary>
        public string QueryKey { get; set; }

        public decimal CfeTotalValue { get; set; }

        public string ConsumerCpfCnpj { get; set; }

        public string QrCodeSignature { get; set; }

        public string CfeNumber { get; set; }

        public decimal PisValue { get; set; }

        public decimal CofinsValue { get; set; }

        public decimal IcmValue { get; set; }

        public int SessionNumber { get; set; }

        public string SatDeviceName { get; set; }
              
        public string SatDeviceSerialNumber { get; set; }

        public string SatModelName { get; set; }

        public string DigestValue { get; set; }

        /// <summary>
        /// An int defaulting to 0, so an unset value cannot be told apart from a real session
        /// number 0.
        /// </summary>
        public int CancelledSessionNumber { get; set; }

        public string CancelledDigestValue { get; set; }

        public DateTime? CancelledDateTime { get; set; }
    }
}
