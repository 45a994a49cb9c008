/*
 * Contract for the sale-level operations: sending and cancelling a sale, querying status,
 * configuring, upgrading and checking the library. Each returns a SatResult, and anything the
 * caller needs back, such as the coupon, status or library version, comes through an out
 * parameter.
 */
using Draberix.Fiscal.Sat.Application.Model;
using System.Collections.Generic;

namespace Draberix.Fiscal.Sat.Application.Contracts
{
    public interface ISatApplication
    {
		SatResult SendSale(List<SatProduct> products, SatConsumer consumer, SatDeliveryAddress deliveryAddress, List<SatPayment> payments, SatCompany emitter, SatTotal total, string additionalInformation, out SatCoupons coupon);
        SatResult CancelSale(string accessKey, string clientCpfCnpj, out SatCoupons coupon);
        SatResult ConsultStatus(out SatStatus status);
        SatResult ConfigureSat(string activationCode, string signatureAc, string pdvNumber, Enums.SatRoundingRule iat, int decimalPlaceNumber, string cnpjSoftwareHouse = null);
        SatResult UpgradeSoftware();
        SatResult ConsultSat();
        SatResult ReadDllVersion(out string dllVersion);
        SatResult CheckDll();
    }
}
