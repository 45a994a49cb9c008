/*
 * Receives delivery orders over HTTP POST and hands them to the delivery application service.
 * Save, update and cancel requests are first mapped by ConvertDomainModel into a DeliveryOrder,
 * which converts UTC timestamps to server local time and amounts to decimal. Print requests pass
 * only the order code. Each action blocks on the service task and returns 400 with the service's
 * message when the service reports false. Any exception is logged and answered with a 400 carrying
 * a generic message; otherwise the action returns 200 "Success".
 */
using Draberix.Delivery.Ifood.API.Request;
using Draberix.Delivery.Ifood.API.Responses;
using Draberix.Delivery.Ifood.API.Swagger;
using Draberix.Delivery.Ifood.Application.Contracts;
using Draberix.Delivery.Ifood.Application.Model;
using Draberix.Delivery.Ifood.Application.Services;
using Swashbuckle.Examples;
using Swashbuckle.Swagger.Annotations;
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Web.Http;

namespace Draberix.Delivery.Ifood.API.Controllers
{
    /// <summary>
    /// Action routes append to this prefix, so SaveDeliveryOrder answers POST
    /// api/Delivery/SaveOrder.
    /// </summary>
    [RoutePrefix("api/Delivery")]
    [Route]
    public class DeliveryController : ApiController
    {
        private readonly IDeliveryServiceApplication _deliveryServiceApplication;
        private readonly IDataRepositoryService _dataRepositoryService;
        private readonly IExceptionHandlerExtensions _exceptionHandler;
        /// <summary>
        /// All three dependencies arrive through the constructor, so Web API must be configured
        /// with a dependency resolver able to build them, because the default activator needs a
        /// parameterless constructor.
        /// </summary>
        public DeliveryController(
            IDeliveryServiceApplication deliveryServiceApplication,
            IDataRepositoryService dataRepositoryService, 
            IExceptionHandlerExtensions exceptionHandler
        )
        {
            this._deliveryServiceApplication = deliveryServiceApplication;
            this._dataRepositoryService = dataRepositoryService;
            this._exceptionHandler = exceptionHandler;
        }
        /// <summary>
        /// Maps a request onto the domain DeliveryOrder shared by the save, update and cancel
        /// actions. Client, DeliveryOrderPaymentsRequest and Items are dereferenced without checks,
        /// so a request missing any of them throws here, and the calling action turns that into a
        /// generic 400.
        /// </summary>
        DeliveryOrder ConvertDomainModel(DeliveryOrderRequest deliveryOrderRequest)
        {
            // ConvertTimeFromUtc treats the incoming value as UTC: an Unspecified Kind is taken as
            // UTC and a Local Kind throws. On a server at UTC-3, 15:00 becomes 12:00. EmissionTime
            // goes through the same conversion independently.
            var emissionDate = TimeZoneInfo.ConvertTimeFromUtc(deliveryOrderRequest.EmissionDate, TimeZoneInfo.Local);
            var emissionTime = TimeZoneInfo.ConvertTimeFromUtc(deliveryOrderRequest.EmissionTime, TimeZoneInfo.Local);
            // Delivery time is optional: it stays null when absent, and the cast unwraps the
            // nullable only after the null check.
            DateTime? deliveryDate = null;
            if (deliveryOrderRequest.DeliveryDateTime != null)
                deliveryDate = TimeZoneInfo.ConvertTimeFromUtc((DateTime)deliveryOrderRequest.DeliveryDateTime, TimeZoneInfo.Local); 

            // PlatformCode and each item's VendorName are fixed to "IFOOD" rather than taken from
            // the request. Convert.ToDecimal throws on a value it cannot convert. ToList
            // materialises payments and items, so the model holds lists rather than deferred
            // queries over the request.
            var deliveryOrder = new DeliveryOrder()
            {
                IFoodCode = deliveryOrderRequest.IFoodCode,
                IFoodShortCode = deliveryOrderRequest.IFoodShortCode,
                EmissionDate = emissionDate,
                DeliveryDateTime = deliveryDate,
                Type = deliveryOrderRequest.Type,
                PlatformCode = "IFOOD",
                Client = new DeliveryOrderClient()
                {
                    CODCLI_IFOOD = deliveryOrderRequest.Client.CODCLI_IFOOD,
                    CELULAR = deliveryOrderRequest.Client.CELULAR,
                    CEP= deliveryOrderRequest.Client.CEP,
                    BAIRRO = deliveryOrderRequest.Client.BAIRRO,
                    CIDADE = deliveryOrderRequest.Client.CIDADE,
                    EMAIL = deliveryOrderRequest.Client.EMAIL,
                    ENDERECO = deliveryOrderRequest.Client.ENDERECO,
                    ESTADO = deliveryOrderRequest.Client.ESTADO,
                    FANTASIA = deliveryOrderRequest.Client.FANTASIA,
                    NRCASA = deliveryOrderRequest.Client.NRCASA,
                    RAZAOSOCIAL = deliveryOrderRequest.Client.RAZAOSOCIAL,
                    DOCCLI_IFOOD = deliveryOrderRequest.Client.DOCCLI_IFOOD,
                    COMPLEMENTO = deliveryOrderRequest.Client.COMPLEMENTO,
                },
                EmissionTime = emissionTime,
                TotalValue = Convert.ToDecimal(deliveryOrderRequest.TotalValue),
                Observation = deliveryOrderRequest.Observation,
                DeliveryFeeValue = Convert.ToDecimal(deliveryOrderRequest.DeliveryFeeValue),
                DeliveryManCode = deliveryOrderRequest.DeliveryManCode,
                Status = deliveryOrderRequest.Status,
                ZoneCode = deliveryOrderRequest.ZoneCode,
                DeliveryOrderPayments = deliveryOrderRequest.DeliveryOrderPaymentsRequest.Select(n => new DeliveryOrderPayment
                {
                    Value = Convert.ToDecimal(n.Value),
                    Name = n.Name,
                    TotalPaid = Convert.ToDecimal(n.TotalPaid),
                    IsOnlinePayment = n.IsOnlinePayment,
                }).ToList(),
                Items = deliveryOrderRequest.Items.Select(n => new DeliveryOrderItem
                {
                    Barcode = n.BarCode,
                    Observation = n.Observation,
                    Quantity = Convert.ToDecimal(n.Quantity),
                    SellPrice = Convert.ToDecimal(n.SellPrice),
                    VendorName = "IFOOD"
                }).ToList(),
            };

            return deliveryOrder;
        }
        /// <summary>
        /// The Swagger attributes only supply documentation examples and response types; they do
        /// not affect binding or results.
        /// </summary>
        [Route("SaveOrder")]
        [SwaggerRequestExample(typeof(DeliverySaveOrderRequest), typeof(ValueRequestModelExample))]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Type = typeof(string))]
        [SwaggerResponseExample(System.Net.HttpStatusCode.OK, typeof(ValueResponseModelExample))]
        [HttpPost]
        public async Task<IHttpActionResult> SaveDeliveryOrder(DeliverySaveOrderRequest request)
        {
            // Passed by ref so the service can write a failure message that becomes the 400 body.
            string bodyResponse = "";
            try
            {
                var order = ConvertDomainModel(request);
                // The action has no await, so it runs synchronously and blocks on .Result. A fault
                // in the service task surfaces as an AggregateException and lands in the catch
                // below.
                if (!this._deliveryServiceApplication.SaveSaleOrder(order, ref bodyResponse).Result)
                    return BadRequest(bodyResponse);
            }
            catch (Exception ex)
            {
                // The client gets a fixed message, while the exception itself goes only to the
                // log, tagged with the action name.
                bodyResponse = "Error processing the request.";

                this._exceptionHandler.LogException(ex, nameof(SaveDeliveryOrder));
                return BadRequest(bodyResponse);
            }

            // Any text the service left in bodyResponse on success is replaced.
            bodyResponse = "Success";
            return Ok(bodyResponse);
        }
        /// <summary>
        /// [Obsolete] warns only code that calls this method; the route stays reachable over HTTP.
        /// </summary>
        [Route("UpdateOrder")]
        [SwaggerRequestExample(typeof(DeliveryUpdateOrderRequest), typeof(DeliveryUpdateOrderRequestModelExample))]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Type = typeof(string))]
        [SwaggerResponseExample(System.Net.HttpStatusCode.OK, typeof(ValueResponseModelExample))]
        [HttpPost]
        [Obsolete]
        public async Task<IHttpActionResult> UpdateDeliveryOrder(DeliveryUpdateOrderRequest request)
        {
            string bodyResponse = "";
            try
            {
                // Update requests go through the same full mapping as saves.
                var order = ConvertDomainModel(request);
                // Passing false is the only difference from CancelDeliveryOrder, which calls
                // UpdateSaleOrder with true.
                if (!this._deliveryServiceApplication.UpdateSaleOrder(order, false, ref bodyResponse).Result)
                    return BadRequest(bodyResponse);
            }
            catch (Exception ex)
            {
                bodyResponse = "Error processing the request.";

                this._exceptionHandler.LogException(ex, nameof(UpdateDeliveryOrder));
                return BadRequest(bodyResponse);
            }

            bodyResponse = "Success";
            return Ok(bodyResponse);
        }
        [Route("CancelOrder")]
        [SwaggerRequestExample(typeof(DeliveryCancelOrderRequest), typeof(DeliveryCancelOrderRequestModelExample))]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Type = typeof(string))]
        [SwaggerResponseExample(System.Net.HttpStatusCode.OK, typeof(ValueResponseModelExample))]
        [HttpPost]
        public async Task<IHttpActionResult> CancelDeliveryOrder(DeliveryCancelOrderRequest request)
        {
            string bodyResponse = "";
            try
            {
                var order = ConvertDomainModel(request);
                // Cancellation reuses UpdateSaleOrder with the flag set to true; the whole order
                // is still mapped and sent.
                if (!this._deliveryServiceApplication.UpdateSaleOrder(order, true, ref bodyResponse).Result)
                    return BadRequest(bodyResponse);
            }
            catch (Exception ex)
            {
                bodyResponse = "Error processing the request.";

                this._exceptionHandler.LogException(ex, nameof(CancelDeliveryOrder));
                return BadRequest(bodyResponse);
            }

            bodyResponse = "Success";
            return Ok(bodyResponse);
        }
        [Route("PrintOrder")]
        [SwaggerRequestExample(typeof(DeliveryPrintOrderRequest), typeof(DeliveryPrintOrderRequestModelExample))]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Type = typeof(string))]
        [SwaggerResponseExample(System.Net.HttpStatusCode.OK, typeof(ValueResponseModelExample))]
        [HttpPost]
        public async Task<IHttpActionResult> PrintOrder(DeliveryPrintOrderRequest request)
        {
            string bodyResponse = "";
            try
            {
                // There is no mapping here: only IFoodCode reaches the service, with the platform
                // fixed to "IFOOD" as in ConvertDomainModel. A null request throws and is answered
                // with the generic 400.
                if (!this._deliveryServiceApplication.PrintSaleOrder(request.IFoodCode, ref bodyResponse, "IFOOD", true).Result)
                    return BadRequest(bodyResponse);
            }
            catch (Exception ex)
            {
                bodyResponse = "Error processing the request.";

                this._exceptionHandler.LogException(ex, nameof(PrintOrder));
                return BadRequest(bodyResponse);
            }

            bodyResponse = "Success";
            return Ok(bodyResponse);
        }
    }
}
