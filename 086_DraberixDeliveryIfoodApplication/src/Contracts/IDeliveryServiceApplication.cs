/*
 * Application contract for saving, updating (optionally cancelling) and printing delivery orders
 * and checking split products, with error text passed back through ref.
 */
using Draberix.Delivery.Ifood.Application.Model;
using System.Threading.Tasks;

namespace Draberix.Delivery.Ifood.Application.Contracts
{
    public interface IDeliveryServiceApplication
    {
        Task<bool> SaveSaleOrder(DeliveryOrder deliveryOrder, ref string error);
        Task<bool> UpdateSaleOrder(DeliveryOrder deliveryOrder, bool cancel, ref string error);
        Task<bool> PrintSaleOrder(string iFoodCode, ref string error, string platformCode, bool printsOnRemotePrinters = true);
        Task<bool> ProductIsSplitOnSale(string productBarcode);
    }
}
