/*
 * Service charge calculation and lookup. CalculatesServiceCharge works from items, head count, the
 * configured charges, a discount value and an optional consummationValue that defaults to 0, while
 * CalculatesOrdersServiceCharge works across several orders. Both calculations are synchronous,
 * and the fetches, including a Local variant, are asynchronous.
 */
using Draberix.OrderCheck.Application.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Draberix.OrderCheck.Application.Services
{
    public interface IServiceChargesService
    {
        List<ServiceChargeModel> CalculatesServiceCharge(List<OrderCheckItemModel> items, int headCount, List<ServiceChargeModel> serviceCharges, double discountValue, double consummationValue = 0);
        List<ServiceChargeModel> CalculatesOrdersServiceCharge(List<OrderCheckModel> orders, List<ServiceChargeModel> serviceCharges);
        Task<IEnumerable<ServiceChargeModel>> GetServiceCharges(int companyId);
        Task<IEnumerable<ServiceChargeModel>> GetLocalServiceCharges(int companyId);
    }
}
