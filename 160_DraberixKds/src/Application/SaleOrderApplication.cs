/*
 * Prepares incoming sale orders and cancellations and passes them to the sale order service.
 * SendSaleOrder calls TestServerConnection, cuts each item observation to 400 characters and moves
 * each item to a running monitor. It then stamps the movement date, cuts the salesman description
 * to 50 characters and the order observation to 400, and chooses a per-item or whole-order save.
 * SendCanceledItem calls TestServerConnection and then forwards the cancellation unchanged.
 */
using Draberix.Kds.Application.Model;
using Draberix.Kds.Application.Services;
using Draberix.Kds.Sat.Application.Contracts;
using System;
using System.Linq;

namespace Draberix.Kds.Application
{
    public class SaleOrderApplication: ISaleOrderApplication
    {
        private IDbSolusSaleOrderService _saleOrderService;
        private IDataRepositoryService _repository;

        public SaleOrderApplication(IDbSolusSaleOrderService dataService , IDataRepositoryService repository)
        {
            _saleOrderService = dataService;
            _repository = repository;
        }
       
        public void SendSaleOrder(SaleOrder saleOrder)
        {
            _repository.TestServerConnection();
            foreach (var item in saleOrder.Items)
            {
                // A null observation makes this comparison false, so a null value is left as it
                // is.
                if (item.Observation?.Length > 400)
                {
                    item.Observation = item.Observation.Substring(0,400);
                }
                HandleOverloadBalancing(item);
            }
            saleOrder.MovementDate = GetSystemMovementDate();
            if (saleOrder.SalesmanDescription?.Length > 50)
            {
                saleOrder.SalesmanDescription = saleOrder.SalesmanDescription.Substring(0, 50);
            }
            if (saleOrder.Observation?.Length > 400)
            {
                saleOrder.Observation = saleOrder.Observation.Substring(0, 400);
            }
            if (saleOrder.IsIndividualPrinting)
                _saleOrderService.SaveSaleOrderByItem(saleOrder);
            else
                _saleOrderService.SaveSaleOrder(saleOrder);
        }

        public void SendCanceledItem(CanceledSaleOrder canceledSaleOrder)
        {
            _repository.TestServerConnection();
            _saleOrderService.CancelSaleOrder(canceledSaleOrder);
        }

        /// <summary>
        /// Hours before the closing hour count toward the previous day. With a closing hour of 5, a
        /// server time of 03:00 on the 10th gives the 9th, and 06:00 gives the 10th.
        /// </summary>
        private DateTime GetSystemMovementDate()
        {
            var closingTime = _saleOrderService.GetClosingMovementHour();
            var dateTime = _saleOrderService.GetServerDateTime();
            return dateTime.Hour >= closingTime
                   ? dateTime
                   : dateTime.AddDays(-1);
        }

        private void HandleOverloadBalancing(SaleOrderItem prod)
        {
            // The monitor with the fewest items wins, and a tie goes to the lowest code. An empty
            // list leaves the item's monitor unchanged.
            var ordered = _saleOrderService.GetRunningMonitors(prod.MonitorCode)
                            .OrderBy(monitorKds => monitorKds.ItensQuantity)
                            .ThenBy(monitorKds => monitorKds.MonitorCode);
            if (ordered.Count() > 0)
            {
                var target = ordered.ElementAt(0);
                prod.MonitorCode = target.MonitorCode;
            }
        }
    
    }

}
