/*
 * Refit client contract for the remote API. Refit builds the HTTP calls from these attributes,
 * filling {companyId} and {productId} from the parameters of the same name and sending an Accept:
 * application/json header on every request. The reads cover check config registers, printers,
 * companies, customers, service charges, EasyChopp transactions and check history not yet
 * integrated, and a single product. The writes post check history, customer credit and a customer
 * credit lookup.
 */
using Draberix.OrderCheck.Application.Model;
using Draberix.OrderCheck.Application.RequestModels;
using Refit;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Draberix.OrderCheck.Application.Services
{
    public interface ISolusService
    {
        /// <summary>
        /// An OData-style $filter in the query string limits the config records to one company, but
        /// the result is still a list.
        /// </summary>
        [Headers("Accept: application/json")]
        [Get("/OrderCheckConfig?$filter=(CompanyId eq {companyId})")]
        Task<IEnumerable<OrderCheckRegisterModel>> GetOrderCheckRegisters(int companyId);

        /// <summary>
        /// Returns the raw HttpResponseMessage, so the caller reads the status itself instead of
        /// receiving a deserialized body.
        /// </summary>
        [Headers("Accept: application/json")]
        [Post("/OrderCheckHistory")]
        Task<HttpResponseMessage> SendOrderCheckMovement([Body] OrderCheckCloudRequestModel orderCheckRequest);

        [Headers("Accept: application/json")]
        [Get("/PosService/Printer/{companyId}")]
        Task<IEnumerable<PrinterModel>> GetPrinters(int companyId);

        [Headers("Accept: application/json")]
        [Get("/PosService/Company/{companyId}")]
        Task<CompanyModel> GetCompany(int companyId);

        [Headers("Accept: application/json")]
        [Get("/PosService/Company")]
        Task<IEnumerable<CompanyModel>> GetCompanies();

        [Headers("Accept: application/json")]
        [Get("/PosService/Customer/{companyId}")]
        Task<IEnumerable<CustomerModel>> GetCustomers(int companyId);

        /// <summary>
        /// Although the name begins with Get, this is a POST, and the request object is serialized
        /// into the body.
        /// </summary>
        [Headers("Accept: application/json")]
        [Post("/PosService/Customer/")]
        Task<CustomerCreditValueRequestModel> GetCustomerCredit([Body(BodySerializationMethod.Serialized)] PosGetCustomerCreditRequest posGetCustomerCreditRequest);

        [Headers("Accept: application/json")]
        [Get("/PosService/ServiceCharge/{companyId}")]
        Task<IEnumerable<ServiceChargeModel>> GetServiceCharges(int companyId);

        /// <summary>
        /// Returns the response body as a plain string rather than a typed model.
        /// </summary>
        [Headers("Accept: application/json")]
        [Post("/PosService/Customer/Credit")]
        Task<string> SendCustomerCredit([Body(BodySerializationMethod.Serialized)] PosChangeCustomerCreditRequest posChangeCustomerCreditRequest);

        [Headers("Accept: application/json")]
        [Get("/PosService/NotIntegratedEasyChoppTransaction/{companyId}")]
        Task<IEnumerable<OrderTransactionRequestModel>> GetEasyChoppTransactions(int companyId);

        [Headers("Accept: application/json")]
        [Get("/PosService/NotIntegratedOrderCheckHistory/{companyId}")]
        Task<IEnumerable<OrderCheckIntegrationModel>> GetNotIntegratedOrderCheckHistory(int companyId);

        /// <summary>
        /// Combines the company id in the path with an OData filter on the product Id, and the
        /// result is a list.
        /// </summary>
        [Headers("Accept: application/json")]
        [Get("/PosService/Products/{companyId}?$filter=(Id eq {productId})")]
        Task<IEnumerable<ProductModel>> GetProduct(int companyId, Guid productId);
    }
}
