/*
 * Implements the delivery application contract by handing each call to the order service, after
 * stamping saved or updated orders with a movement date. That date comes from the service's
 * closing hour and server clock, so an order taken before the closing hour counts toward the
 * previous day. Each call waits on the service task and wraps its result in an already-completed
 * task.
 */
using Draberix.Delivery.Ifood.Application.Contracts;
using Draberix.Delivery.Ifood.Application.Model;
using Draberix.Delivery.Ifood.Application.Services;
using Draberix.Srv.Imp;
using System;
using System.Threading.Tasks;

namespace Draberix.Delivery.Ifood.Application
{
    public class DeliveryServiceApplication : IDeliveryServiceApplication
    {
        private readonly IDbSolusDeliveryOrderService _deliveryOrderService;
        private readonly IDataRepositoryService _repositoryService;

        public static void Main(string[] args)
        {
        }

        /// <summary>
        /// Dependencies are supplied by Autofac, which ApplicationModule lets resolve this class
        /// through IDeliveryServiceApplication.
        /// </summary>
        public DeliveryServiceApplication(IDbSolusDeliveryOrderService deliveryOrderService, IDataRepositoryService repositoryService)
        {
            _deliveryOrderService = deliveryOrderService;
            _repositoryService = repositoryService;
        }

        public Task<bool> SaveSaleOrder(DeliveryOrder deliveryOrder, ref string error)
        {
            // Set before the service call, so the service receives the order already tagged with
            // its movement date and any caller value is replaced.
            deliveryOrder.MovementDate = GetSystemMovementDate();
            // Result blocks until the service finishes, so a service exception is thrown here as
            // an AggregateException and not through the returned task.
            return Task.FromResult(_deliveryOrderService.SaveDeliveryOrder(deliveryOrder, ref error).Result);
        }

        public Task<bool> UpdateSaleOrder(DeliveryOrder deliveryOrder, bool cancel, ref string error)
        {
            deliveryOrder.MovementDate = GetSystemMovementDate();
            return Task.FromResult(_deliveryOrderService.UpdateDeliveryOrder(deliveryOrder, cancel, ref error).Result);
        }

        /// <summary>
        /// Obtem a data do movimento. Se o horário atual for menor que o horário de fechamento, então o sistema deve considerar o dia anterior.
        /// </summary>
        private DateTime GetSystemMovementDate()
        {
            var closingMovementHour = _deliveryOrderService.GetClosingMovementHour().Result;
            var currentTime = _deliveryOrderService.GetServerDateTime();
            // Only the hour is compared: with closing hour 6, 03:30 on the 10th gives 03:30 on the
            // 9th, while 06:00 or 07:15 stays on the 10th. The time of day is kept either way.
            return currentTime.Hour >= closingMovementHour ? currentTime : currentTime.AddDays(-1);
        }

        public Task<bool> PrintSaleOrder(string iFoodCode, ref string error, string platformCode, bool printRemote = true)
        {
            var date = GetSystemMovementDate();
            return Task.FromResult(_deliveryOrderService.PrintDeliveryOrder(iFoodCode, ref error, platformCode, printRemote).Result);
        }

        public Task<bool> ProductIsSplitOnSale(string productBarcode)
        {
            return Task.FromResult(_deliveryOrderService.ProductIsSplitOnSale(productBarcode).Result);
        }
    }
}
