/*
 * Exposes GET api/Test as a connectivity check: it opens and then closes the injected repository
 * and reports success along with the application's base directory. Any failure during open or
 * close is returned as a 400 containing the exception text.
 */
using Draberix.Delivery.Ifood.Application.Services;
using Draberix.Delivery.Ifood.Domain.Entities;
using System;
using System.Net.Http;
using System.Web.Http;
using static Draberix.Delivery.Ifood.API.Request.DeliveryOrderRequest;

namespace Draberix.Delivery.Ifood.API.Controllers
{
    [RoutePrefix("api/Test")]
    [Route]
    public class TestController : ApiController
    {
        IDataRepositoryService _repository;
        readonly Application.Contracts.IDeliveryServiceApplication _deliveryServiceApplication;
        public TestController(
            IDataRepositoryService repository, 
            Application.Contracts.IDeliveryServiceApplication deliveryServiceApplication)
        {
            _repository = repository;
            _deliveryServiceApplication = deliveryServiceApplication;
        }
        [HttpGet]
        [Route("")]
        public IHttpActionResult Get()
        {
            try
            {
                this._repository.Open();
                this._repository.Close();

                // The response shows the folder the running application loads from.
                return Ok("successfully connected to database! BaseDirectory=" + AppDomain.CurrentDomain.BaseDirectory);
            }
            catch(Exception ex)
            {
                return BadRequest(ex.ToString());
            }
        }
    }
}
