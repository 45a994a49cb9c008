/*
 * Order service used by DeliveryServiceApplication for saving, updating, printing and
 * split-product checks. Its closing hour and server clock feed the movement date computed there.
 */
using System;
using System.Threading.Tasks;
using Draberix.Delivery.Ifood.Application.Model;
using Draberix.Srv.Imp;

namespace Draberix.Delivery.Ifood.Application.Services
{
    public interface IDbSolusDeliveryOrderService
    {
        Task<bool> UpdateDeliveryOrder(DeliveryOrder deliveryOrder, bool cancel, ref string error);
        Task<bool> SaveDeliveryOrder(DeliveryOrder deliveryOrder, ref string error);
        Task<bool> PrintDeliveryOrder(string iFoodCode, ref string error, string platformCode, bool printsOnRemotePrinters = true);
        /// <summary>
        /// SendRemotePackage takes the PctImpressao that GeneratesRemotePackage builds for a print
        /// type. Its remote-printer flag defaults to true, as on PrintDeliveryOrder.
        /// </summary>
        Task<PctImpressao> GeneratesRemotePackage(DeliveryOrder deliveryOrder, DeliveryPrintType type);
        Task<bool> SendRemotePackage(PctImpressao deliveryRemotePackage, bool printsOnRemotePrinters = true);
        Task<int> GetClosingMovementHour();
        DateTime GetServerDateTime();
        Task<bool> ProductIsSplitOnSale(string productBarcode);
    }
}
