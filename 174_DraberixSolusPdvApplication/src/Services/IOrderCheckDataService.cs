/*
 * Declares the order-check data calls: reads of one check, of its items, of all checks and of the
 * register, and saves of a check, its history, its payment list and its status. Every method takes
 * an apiAddress and a localService flag. The item, list and register reads also take a company id
 * and an isEasyChoppEnabled flag. Saves report their outcome as a bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IOrderCheckDataService
    {
        Task<OrderCheckModel> GetOrderCheckMovement(int orderCheckCode, string apiAddress, bool localService);

        Task<OrderCheckItemsResultModel> GetOrderCheckMovementItems(int orderCheckCode, string apiAddress, bool localService, int companyId, bool isEasyChoppEnabled);

        Task<IEnumerable<OrderCheckModel>> GetOrderCheckMovements(string apiAddress, bool localService, int companyId, bool isEasyChoppEnabled);

        Task<IEnumerable<OrderCheckRegisterModel>> GetOrderCheckRegister(int companyId, string apiAddress, bool localService, bool isEasyChoppEnabled);

        Task<bool> SaveOrderCheck(OrderCheckRequestModel orderCheckModel, string apiAddress, bool localService);

        Task<bool> SaveOrderCheckHistoric(OrderCheckListRequestModel orderCheckListRequest, string apiAddress, bool localService);

        Task<bool> SaveOrderCheckPaymentList(OrderCheckListRequestModel orderCheckListRequest, string apiAddress, bool localService);

        Task<bool> SaveOrderCheckStatus(OrderCheckStatusRequestModel orderCheckStatusRequest, string apiAddress, bool localService);
    }
}
