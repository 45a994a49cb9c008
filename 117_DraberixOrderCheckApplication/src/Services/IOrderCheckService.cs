/*
 * Order check data access: config registers for a company together with a Local variant, saving,
 * reading and deleting a check movement by code, its items and composition items, historic cloud
 * request models, company lookups, check id generation, and a product lookup by company and Guid.
 * Unlike IOrderCheckServiceApplication, none of these reads takes an optional company id or
 * EasyChopp flag. SendRemoteOrderCheckMovement takes a full OrderCheckModel, while Delete takes
 * only its code.
 */
using Draberix.OrderCheck.Application.Model;
using Draberix.OrderCheck.Application.RequestModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Draberix.OrderCheck.Application.Services
{
    public interface IOrderCheckService
    {
        Task<IEnumerable<OrderCheckRegisterModel>> GetOrderCheckRegisters(int companyId);
        Task<IEnumerable<OrderCheckRegisterModel>> GetOrderCheckLocalRegisters(int companyId);
        Task Save(OrderCheckModel orderCheckModel);
        Task<OrderCheckModel> GetOrderCheckMovement(int orderCheckCode);
        Task<IEnumerable<OrderCheckItemModel>> GetOrderCheckMovementItems(int orderCheckCode, bool compositionMembers);
        Task<IEnumerable<OrderCheckItemModel>> GetOrderCheckCompositionItems(int orderCheckCode);
        Task<IEnumerable<OrderCheckCloudRequestModel>> GetOrderCheckMovementsHistoric();
        Task<IEnumerable<OrderCheckDto>> GetOrderCheckMovements();
        Task<IEnumerable<OrderCheckModel>> GetOrdersMovements();
        Task Delete(int orderCheckCode);
        Task SendRemoteOrderCheckMovement(OrderCheckModel orderCheckMovement);
        Task<CompanyModel> GetCompany(int companyId);
        Task<CompanyModel> GetLocalCompany(int companyId);
        Task<IEnumerable<CompanyModel>> GetCompanies();
        Task<System.Guid> GenerateOrderCheckId();
        Task<ProductModel> GetProduct(int companyId, System.Guid productId);
    }
}
