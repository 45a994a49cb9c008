/*
 * Declares the REST client for the remote PosService API, from which Refit generates the
 * implementation, so each method becomes one HTTP call. The GET methods fetch the catalog and
 * configuration a point of sale works with, mostly keyed by an integer company id. The POST
 * methods send sales, cashier openings and balancings, point-of-sale bindings, customer credit
 * requests and operation events. Every request asks for a JSON response, and each route
 * placeholder is filled from the method parameter of the same name.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
namespace Draberix.Solus.Pdv.Application.Services
{
    public interface ISolusService
    {
        [Get("/PosService/Company"), Headers("Accept:application/json")]
        Task<IEnumerable<CompanyModelView>> GetCompanies();

        /// <summary>
        /// Unlike the other lookups, a company is addressed here by a Guid rather than the integer
        /// companyId, and the result is a CompanyModel rather than the CompanyModelView list type.
        /// </summary>
        [Get("/PosService/Company/{id}"), Headers("Accept:application/json")]
        Task<CompanyModel> GetCompany(Guid id);

        /// <summary>
        /// GetPointOfSales reads the Available list and GetPointOfSale reads the Binded list. Both
        /// return collections, so only the route tells them apart.
        /// </summary>
        [Get("/PosService/PointOfSale/{companyId}/Available"), Headers("Accept:application/json")]
        Task<IEnumerable<PosModel>> GetPointOfSales(int companyId);

        [Get("/PosService/PointOfSale/{companyId}/Binded"), Headers("Accept:application/json")]
        Task<IEnumerable<PosModel>> GetPointOfSale(int companyId);

        [Get("/PosService/Products/{companyId}"), Headers("Accept:application/json")]
        Task<IEnumerable<ProductModel>> GetProducts(int companyId);

        [Get("/PosService/ProductCombo/{companyId}"), Headers("Accept:application/json")]
        Task<IEnumerable<ProductComboModel>> GetProductsCombo(int companyId);

        [Get("/PosService/Promotion/{companyId}"), Headers("Accept:application/json")]
        Task<IEnumerable<PromotionModel>> GetPromotions(int companyId);

        [Get("/PosService/MarketingClassification/{companyId}"), Headers("Accept:application/json")]
        Task<IEnumerable<MarketingClassificationModel>> GetMarketingClassifications(int companyId);

        [Get("/PosService/PaymentFormGroup/{companyId}"), Headers("Accept:application/json")]
        Task<IEnumerable<PaymentFormGroupModel>> GetPaymentGroups(int companyId);

        [Get("/PosService/paymentForm/{companyId}"), Headers("Accept:application/json")]
        Task<IEnumerable<PaymentFormModel>> GetPaymentForms(int companyId);

        [Get("/PosService/PaymentTerm/{companyId}"), Headers("Accept:application/json")]
        Task<IEnumerable<PaymentTermModel>> GetPaymentTerms(int companyId);

        [Get("/PosService/MovementType/{companyId}"), Headers("Accept:application/json")]
        Task<IEnumerable<MovementTypeModel>> GetMovementTypes(int companyId);

        [Get("/PosService/Printer/{companyId}"), Headers("Accept:application/json")]
        Task<IEnumerable<PrinterModel>> GetPrinters(int companyId);

        [Get("/PosService/Collaborator/{companyId}"), Headers("Accept:application/json")]
        Task<IEnumerable<CollaboratorModel>> GetCollaborators(int companyId);

        /// <summary>
        /// Two placeholders are filled here: the integer company id and the point-of-sale Guid.
        /// </summary>
        [Get("/PosService/Sale/{companyId}/LastMovements/{pointOfSaleId}"), Headers("Accept:application/json")]
        Task<IEnumerable<SaleModel>> GetLastMovements(int companyId, Guid pointOfSaleId);

        [Get("/PosService/Customer/{companyId}"), Headers("Accept:application/json")]
        Task<IEnumerable<CustomerModel>> GetCustomers(int companyId);

        [Get("/PosService/ServiceCharge/{companyId}"), Headers("Accept:application/json")]
        Task<IEnumerable<ServiceChargeModel>> GetServiceCharge(int companyId);

        /// <summary>
        /// With a Task&lt;string&gt; return type, Refit hands back the response body as a raw
        /// string instead of deserializing it into a model.
        /// </summary>
        [Get("/PosService/SemParar/{companyId}/{pointOfSaleId}"), Headers("Accept:application/json")]
        Task<string> GetSemPararNsu(int companyId, Guid pointOfSaleId);

        [Get("/PosService/OperationReason/{companyId}"), Headers("Accept:application/json")]
        Task<IEnumerable<OperationReasonModel>> GetOperationReasons(int companyId);



        /// <summary>
        /// Cashier openings below are sent as a SaleModel, the same type used for sales, but to a
        /// separate route.
        /// </summary>
        [Post("/PosService/Sale"), Headers("Accept:application/json")]
        Task SendPosSale(SaleModel sale);

        [Post("/PosService/CashierOpening"), Headers("Accept:application/json")]
        Task SendPosCashierOpening(SaleModel sale);

        [Post("/PosService/CashierBalancing"), Headers("Accept:application/json")]
        Task SendPosCashierBalancing(CashierBalancingRequestModel cashierBalancing);

        /// <summary>
        /// [Body] marks the argument that Refit serializes as the request body.
        /// </summary>
        [Post("/PosService/PointOfSale/Bind"), Headers("Accept:application/json")]
        Task SendPosBind([Body] PosBindModel posBind);

        /// <summary>
        /// Although it is named as a read, this sends a POST whose body holds the request and
        /// deserializes the reply into a CustomerModel.
        /// </summary>
        [Post("/PosService/Customer/"), Headers("Accept:application/json")]
        Task<CustomerModel> GetCustomerCredit(
            [Body] PosGetCustomerCreditRequest posGetCustomerCreditRequest);

        /// <summary>
        /// The reply comes back as the raw response string rather than a model.
        /// </summary>
        [Post("/PosService/Customer/Credit"), Headers("Accept:application/json")]
        Task<string> SendCustomerCredit(
            [Body] PosChangeCustomerCreditRequest posChangeCustomerCreditRequest);

        [Post("/PosService/Customer/LinkOrderCheck"), Headers("Accept:application/json")]
        Task SendLinkOrderCheck(PosLinkOrderCheckRequest posLinkOrderCheckRequest);

        [Post("/PosService/PosOperationEvent"), Headers("Accept:application/json")]
        Task SendOperationEvent(OperationEventModel operationEventModel);


    }
}
