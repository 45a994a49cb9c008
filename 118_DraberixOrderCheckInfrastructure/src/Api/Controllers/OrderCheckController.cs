/*
 * Exposes HTTP routes under api/OrderCheck, each forwarding straight to one method of the injected
 * order-check application service and returning its task unchanged. PostOrderCheck is the
 * exception: it reduces the service's result to a bool. GET arguments bind from the query string
 * and POST models from the request body. The controller keeps no state beyond the service
 * reference it receives through its constructor.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Http;
using Draberix.OrderCheck.Application.Contracts;
using Draberix.OrderCheck.Application.Model;
using Draberix.OrderCheck.Application.RequestModels;

namespace Draberix.OrderCheck.API.Controllers
{
    /// <summary>
    /// The order-check routes the mobile POS calls (176 OrderCheckDataService with localService = false),
    /// answered by the order-check application service.
    /// </summary>
    [RoutePrefix("api/OrderCheck")]
    public class OrderCheckController : ApiController
    {
        /// <summary>
        /// Sole dependency, shared by every action; the controller never replaces it after
        /// construction.
        /// </summary>
        private readonly IOrderCheckServiceApplication _orderCheckServiceApplication;

        public OrderCheckController(IOrderCheckServiceApplication orderCheckServiceApplication)
        {
            _orderCheckServiceApplication = orderCheckServiceApplication;
        }

        [HttpGet, Route("GetOrderCheckMovement")]
        public Task<OrderCheckModel> GetOrderCheckMovement(int orderCheckCode)
        {
            return _orderCheckServiceApplication.GetOrderCheckMovement(orderCheckCode);
        }

        [HttpGet, Route("GetNewOrderCheckMovementItems")]
        public Task<IEnumerable<OrderCheckItemModel>> GetNewOrderCheckMovementItems(int orderCheckCode, int companyId, bool isEasyChoppEnabled)
        {
            // Always passes false as the service's second argument, so callers of this route
            // cannot choose that flag.
            return _orderCheckServiceApplication.GetOrderCheckMovementItems(orderCheckCode, false, companyId, isEasyChoppEnabled);
        }

        [HttpGet, Route("GetNewOrderCheckMovements")]
        public Task<IEnumerable<OrderCheckModel>> GetNewOrderCheckMovements(int companyId, bool isEasyChoppEnabled)
        {
            return _orderCheckServiceApplication.GetOrderCheckMovements(companyId, isEasyChoppEnabled);
        }

        [HttpGet, Route("GetNewOrderCheckRegister")]
        public Task<IEnumerable<OrderCheckRegisterModel>> GetNewOrderCheckRegister(int companyId, bool isEasyChoppEnabled)
        {
            return _orderCheckServiceApplication.GetOrderCheckRegister(companyId, isEasyChoppEnabled);
        }

        [HttpPost, Route("PostOrderCheck")]
        public async Task<bool> PostOrderCheck([FromBody] OrderCheckRequestModel orderCheckRequest)
        {
            // Both a null result and a result whose Sucess is false become false, so the caller
            // sees the same answer in either case.
            return (await _orderCheckServiceApplication.PostOrderCheckMovement(orderCheckRequest))?.Sucess ?? false;
        }

        [HttpPost, Route("PostOrderCheckHistoric")]
        public Task<bool> PostOrderCheckHistoric([FromBody] OrderCheckListRequestModel orderCheckListRequest)
        {
            // The service's bool task is returned as is; its meaning of true and false is decided
            // by the service.
            return _orderCheckServiceApplication.PostHistoryOfOrderCheckMovement(orderCheckListRequest);
        }

        [HttpPost, Route("PostOrderCheckList")]
        public Task<bool> PostOrderCheckList([FromBody] OrderCheckListRequestModel orderCheckListRequest)
        {
            return _orderCheckServiceApplication.PostOrderCheckPaymentList(orderCheckListRequest);
        }

        [HttpPost, Route("PostOrderCheckStatus")]
        public Task<bool> PostOrderCheckStatus([FromBody] OrderCheckStatusRequestModel orderCheckStatusRequest)
        {
            return _orderCheckServiceApplication.PostOrderCheckStatus(orderCheckStatusRequest);
        }
    }
}
