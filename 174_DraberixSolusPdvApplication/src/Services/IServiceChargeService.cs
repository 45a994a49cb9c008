/*
 * Declares loading a company's service charges and computing them from either order-check items or
 * cart items, each together with a discount value. A synchronous validation pass over a charge
 * list completes the set.
 */
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IServiceChargeService
    {
        Task<IEnumerable<ServiceChargeModel>> GetServiceCharge(int companyId, IObserver<IEnumerable<ServiceChargeModel>> observer = null);

        Task<List<ServiceChargeModel>> CalculatesServiceCharge(List<OrderCheckItemModel> items, double discountValue, List<ServiceChargeModel> serviceCharges);

        Task<List<ServiceChargeModel>> CalculatesOrdersServiceCharge(List<CartModel> items, double discountValue, List<ServiceChargeModel> serviceCharges);

        /// <summary>
        /// Synchronous, and its only input is the charge list it returns a result for.
        /// </summary>
        List<ServiceChargeModel> ValidatesServiceCharge(List<ServiceChargeModel> serviceCharges); 
    }
}
