/*
 * Backend operations used by SaleOrderApplication: monitor load lookup, the closing hour and
 * server clock for movement dates, and saving or canceling orders.
 */
using Draberix.Kds.Application.Model;
using System;
using System.Collections.Generic;

namespace Draberix.Kds.Application.Services
{
    public interface IDbSolusSaleOrderService
    {
        List<RunningMonitor> GetRunningMonitors(int monitorCode);
        int GetClosingMovementHour();
        DateTime GetServerDateTime();

        void SaveSaleOrderByItem(SaleOrder saleOrder);
        void SaveSaleOrder(SaleOrder saleOrder);
        void CancelSaleOrder(CanceledSaleOrder canceledSaleOrder);
    }
}
