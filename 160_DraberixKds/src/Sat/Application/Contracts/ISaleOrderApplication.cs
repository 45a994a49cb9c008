/*
 * Entry contract for submitting sale orders and item cancellations, implemented by
 * SaleOrderApplication.
 */
using Draberix.Kds.Application.Model;

namespace Draberix.Kds.Sat.Application.Contracts
{
    public interface ISaleOrderApplication
    {
        void SendSaleOrder(SaleOrder company);
        void SendCanceledItem(CanceledSaleOrder canceledSaleOrder);
    }
}
