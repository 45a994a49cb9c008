/*
 * Moves order-check data between the point-of-sale view models and an order-check service,
 * reaching the service either in process through the injected application interface or over HTTP
 * with RestSharp, as chosen by the localService flag on each call. The read methods copy service
 * models field by field into view models, converting enums by name and, on the local path, passing
 * item times and a single check's header times through the time-zone converter. The save methods
 * convert view models into the service's request models with the public Convert methods and return
 * the boolean outcome; on the remote path only full checks are converted, and the other view
 * models are posted as they are. Remote calls join the given API address with a fixed route and
 * query string. The two injected collaborators are the only shared state. Reads catch all
 * exceptions and report them through ResultOk or a null result, while saves let exceptions reach
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.OrderCheck.Application.Contracts;
using Draberix.OrderCheck.Application.Enums;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Core.Helpers;
using RestSharp;
using OperationReasonType = Draberix.Solus.Pdv.Application.ViewModels.Enums.OperationReasonType;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    /// <summary>
    /// Every public method takes apiAddress and localService, so the route is picked per call and
    /// not fixed per instance: when localService is true apiAddress is never read, and when it is
    /// false neither injected collaborator is touched. Both directions of the enum conversions are
    /// private overloads sharing two names, ConvertStatus and ConvertOperationReasonType. The
    /// compiler picks the direction from the argument's enum type, so the type of the value passed
    /// in alone decides whether a service value or a view value comes back.
    /// </summary>
    public class OrderCheckDataService : IOrderCheckDataService
    {
        /// <summary>
        /// In-process order-check service, used only on the localService branches. Its models and
        /// enums live in the Draberix.OrderCheck.Application namespaces and are distinct from the
        /// view-model types that share their names, so every value read from it or sent to it is
        /// copied across by hand in this class.
        /// </summary>
        private readonly IOrderCheckServiceApplication _orderCheckServiceApplication;
        /// <summary>
        /// Converts service date-times through an awaitable call. It is used only on local read
        /// paths: remote reads return times exactly as the API serialized them, and every save path
        /// sends times without passing them through it.
        /// </summary>
        private readonly ITimeZoneConverter _timeZoneConverter;

    
        /// <summary>
        /// Keeps both collaborators in read-only fields, so every call on this instance uses the
        /// same service and converter. Construction touches neither the network nor the service;
        /// the first use happens inside a read or save method.
        /// </summary>
        public OrderCheckDataService(IOrderCheckServiceApplication orderCheckServiceApplication, ITimeZoneConverter timeZoneConverter)
        {
            _orderCheckServiceApplication = orderCheckServiceApplication;
            _timeZoneConverter = timeZoneConverter;
        }

        /// <summary>
        /// Returns one order check looked up by its code, and the returned model is never null. It
        /// starts as an empty OrderCheckModel, is replaced by the mapped or deserialized check when
        /// one is found, and carries ResultOk true on success and false when anything throws. A
        /// code with no check therefore comes back as an empty model with ResultOk true, so callers
        /// must look at the content, not only at ResultOk, to tell a found check from a missing
        /// one.
        /// </summary>
        public async Task<OrderCheckModel> GetOrderCheckMovement(int orderCheckCode, string apiAddress, bool localService)
        {
            // Created before the try so the catch block can still flag and return it. If an
            // exception happens while the mapping initializer below is running, the assignment to
            // order never completes, and the catch returns this empty instance with ResultOk
            // false.
            OrderCheckModel order = new OrderCheckModel();
            try
            {
                // True selects the in-process service and apiAddress is ignored; false selects the
                // HTTP route and the injected service is not called.
                if (localService)
                {
                    // Awaited inside the try, so a failing service call lands in the catch and
                    // yields a model with ResultOk false instead of an exception reaching the
                    // caller.
                    var order1 = await _orderCheckServiceApplication.GetOrderCheckMovement(orderCheckCode);
                    // A null result keeps the empty model, and ResultOk is still set true below.
                    // When a check is returned, each nested collection is copied with
                    // ?.Select(...).ToList(), so a null OperationReasons, Items, Payments,
                    // Printers, ProductNotes or ProductCompositionMembers stays null in the view
                    // model, while an empty one stays empty. CompositionMembers differs: null
                    // becomes a new empty list, and a non-null value is cast to List<Guid>, which
                    // throws InvalidCastException (handled by the catch) unless the object is a
                    // List<Guid>. ProductFiscalRule is always a new object, and every field in it
                    // is null when the source rule is null.
                    if (order1 != null)
                    {
                        // CancellationTime and LastItemTime are nullable; GetValueOrDefault turns
                        // a missing one into DateTime's default, the minimum date, and that value
                        // is then converted. OrderCheckOpeningTime is converted as is, while
                        // MovementDate and OrderCheckClousingTime are copied unconverted. Item
                        // times use GetAwaiter().GetResult() because a Select lambda is not async
                        // and cannot await. Description picks CustomerName only for a non-group
                        // check with a non-empty name; a group check, or an empty name, shows
                        // PosDescription. Kitchen status becomes Ready only for the service's
                        // Ready, and every other value becomes Preparing.
                        order = new OrderCheckModel
                        {
                            CancellationJustification = order1.CancellationJustification,
                            CancellationTime =
                                await _timeZoneConverter.ConvertDateTime(
                                    order1.CancellationTime.GetValueOrDefault()),
                            CardId = order1.CardId,
                            CompanyId = order1.CompanyId,
                            ConsumptionValue = order1.ConsumptionValue,
                            ContainsProductComposition = order1.ContainsProductComposition,
                            CouvertValue = order1.CouvertValue,
                            HeadCount = order1.HeadCount,
                            Historic = order1.Historic,
                            IsBlocked = order1.IsBlocked,
                            IsGroupCheck = order1.IsGroupCheck,
                            LastItemTime =
                                await _timeZoneConverter.ConvertDateTime(order1.LastItemTime.GetValueOrDefault()),
                            LimitReleased = order1.LimitReleased,
                            LimitValue = order1.LimitValue,
                            MovementDate = order1.MovementDate,
                            Observation = order1.Observation,
                            OrderCheckClousingTime = order1.OrderCheckClousingTime,
                            OrderCheckCode = order1.OrderCheckCode,
                            OrderCheckId = order1.OrderCheckId,
                            OrderCheckOpeningTime =
                                await _timeZoneConverter.ConvertDateTime(order1.OrderCheckOpeningTime),
                            PointOfSaleId = order1.PointOfSaleId,
                            Status = ConvertStatus(order1.Status),
                            TableNumber = order1.TableNumber,
                            TablePassword = order1.TablePassword,
                            TimeOfStay = order1.TimeOfStay,
                            TotalValue = order1.TotalValue,
                            SubTotalValue = order1.SubTotalValue,
                            OrderCheckCodesLinked = order1.OrderCheckCodesLinked,
                            PosDescription = order1.PosDescription,
                            CustomerName = order1.CustomerName,
                            Description = !order1.IsGroupCheck && !string.IsNullOrEmpty(order1.CustomerName) ? order1.CustomerName : order1.PosDescription,

                            OperationReasons = order1.OperationReasons?.Select(o => new Application.ViewModels.Models.OperationReasonPos()
                            {
                                OperationReasonId = o.OperationReasonId,
                                Id = o.Id,
                                Description = o.Description,
                                Code = o.Code,
                                Name = o.Name,
                                Type = ConvertOperationReasonType(o.Type),
                                AllowStockMovement = o.AllowStockMovement,
                                OperationReasonType = o.OperationReasonType,
                                CollaboratorId = o.CollaboratorId,
                                CollaboratorLogin = o.CollaboratorLogin,
                                ComboId = o.ComboId,
                                CreatedOn = o.CreatedOn,
                                IsCombo = o.IsCombo,
                                ItemsIndex = o.ItemsIndex,
                                MovementDate = o.MovementDate,
                                Observation = o.Observation,
                                OperationOrderCode = o.OperationOrderCode,
                                OrderCheckCode = o.OrderCheckCode
                            }
                            ).ToList(),
                            Items = order1.Items?.Select(n => new OrderCheckItemModel
                            {
                                ApplyServiceCharge = n.ApplyServiceCharge,
                                IsSplitOnSale = n.IsSplitOnSale,
                                CancelationJustification = n.CancelationJustification,
                                CancelationTime = n.CancelationTime,
                                CestCode = n.CestCode,
                                ClientName = n.ClientName,
                                ComboId = n.ComboId,
                                ComboName = n.ComboName,
                                CompositionMembers = n.CompositionMembers != null ? (List<Guid>)n.CompositionMembers : new List<Guid>(),
                                ProductCompositionMembers = n.ProductCompositionMembers?.Select(c => new Application.ViewModels.Models.ProductCompositionMemberModel()
                                {
                                    ProductId = c.ProductId,
                                    Id = c.Id,
                                    ProductName = c.ProductName,
                                    Quantity = c.Quantity,
                                    TotalCost = c.TotalCost
                                }
                                ).ToList(),
                                CostValue = n.CostValue,
                                IsCanceled = n.IsCanceled,
                                IsCombo = n.IsCombo,
                                ItemId = n.ItemId,
                                KitchenReferenceId = n.KitchenReferenceId,
                                KichenStatus = n.KitchenStatus ==  Draberix.OrderCheck.Application.Enums.KitchenStatus.Ready ? KichenStatus.Ready : KichenStatus.Preparing,
                                MarketingClassificationId = n.MarketingClassificationId,
                                NcmCode = n.NcmCode,
                                Observation = n.Observation,
                                OrderCheckId = n.OrderCheckId,
                                OrderCheckIndex = n.OrderCheckIndex,
                                OrderCheckItemId = n.OrderCheckItemId,
                                OrderCheckItemTime = _timeZoneConverter.ConvertDateTime(n.OrderCheckItemTime).GetAwaiter().GetResult(),
                                OwnerProductId = n.OwnerProductId,
                                PrintOut = n.PrintOut,
                                ProductBarCode = n.ProductBarCode,
                                ProductId = n.ProductId,
                                ProductIsCompositionMember = n.ProductIsCompositionMember,
                                ProductShortName = n.ProductShortName,
                                ProductUnityAcronym = n.ProductUnityAcronym,
                                Quantity = n.Quantity,
                                SellerCode = n.SellerCode,
                                SellerLogin = n.SellerLogin,
                                SellValue = n.SellValue,
                                TotalValue = n.TotalValue,
                                PlatformName = n.PlatformName,
                                TransferData = n.TransferData == null ? null : new OrderCheckItemTransfer()
                                {
                                    OrderCheckDestinationCode = n.TransferData.OrderCheckDestinyCode,
                                    OrderCheckSourceCode = n.TransferData.OrderCheckOriginCode,
                                    SellerCode = n.TransferData.SellerCode,
                                    TransferTime = n.TransferData.TransferTime
                                },
                                Printers = n.Printers?.Select(p => new Application.ViewModels.Models.ProductPrinter()
                                {
                                    Id = p.Id,
                                    IpAddress = p.IpAddress,
                                    MonitorCode = p.MonitorCode,
                                    OrderOriginName = p.OrderOriginName,
                                    Port = p.Port,
                                    PrinterId = p.PrinterId,
                                    PrinterModelIsPanel = p.PrinterModelIsPanel,
                                    PrinterModelName = p.PrinterModelName,
                                    PrinterName = p.PrinterName,
                                    PrinterTypeName = p.PrinterTypeName,
                                    WindowsPrinterName = p.WindowsPrinterName
                                }
                                ).ToList(),
                                ProductFiscalRule = new Application.ViewModels.Models.ProductFiscalRuleModel()
                                {
                                    CfopCode = n.ProductFiscalRule?.CfopCode,
                                    CofinsAliquot = n.ProductFiscalRule?.CofinsAliquot,
                                    CofinsOperationNatureCode = n.ProductFiscalRule?.CofinsOperationNatureCode,
                                    CstCofinsCode = n.ProductFiscalRule?.CstCofinsCode,
                                    CstIcmsCode = n.ProductFiscalRule?.CstIcmsCode,
                                    CstIcmsTaxTypeName = n.ProductFiscalRule?.CstIcmsTaxTypeName,
                                    CstIpiCode = n.ProductFiscalRule?.CstIpiCode,
                                    CstPisCode = n.ProductFiscalRule?.CstPisCode,
                                    FiscalScenarioCstOriginCode = n.ProductFiscalRule?.FiscalScenarioCstOriginCode,
                                    IcmsAliquot = n.ProductFiscalRule?.IcmsAliquot,
                                    IcmsDeterminationMethodCode = n.ProductFiscalRule?.IcmsDeterminationMethodCode,
                                    IcmsExemptionPercentage = n.ProductFiscalRule?.IcmsExemptionPercentage,
                                    IcmsExemptionReasonCode = n.ProductFiscalRule?.IcmsExemptionReasonCode,
                                    IcmsFcp = n.ProductFiscalRule?.IcmsFcp,
                                    IcmsReduction = n.ProductFiscalRule?.IcmsReduction,
                                    Id = n.ProductFiscalRule?.Id,
                                    IpiAliquot = n.ProductFiscalRule?.IpiAliquot,
                                    PisAliquot = n.ProductFiscalRule?.PisAliquot,
                                    PisOperationNatureCode = n.ProductFiscalRule?.PisOperationNatureCode,
                                    SubstitutionIcmsAliquot = n.ProductFiscalRule?.SubstitutionIcmsAliquot,
                                    SubstitutionIcmsDeterminationMethodCode = n.ProductFiscalRule
                                        ?.SubstitutionIcmsDeterminationMethodCode,
                                    SubstitutionIcmsFcp = n.ProductFiscalRule?.SubstitutionIcmsFcp,
                                    SubstitutionIcmsMargin = n.ProductFiscalRule?.SubstitutionIcmsMargin,
                                    SubstitutionIcmsReduction = n.ProductFiscalRule?.SubstitutionIcmsReduction
                                },
                                ProductNotes = n.ProductNotes?.Select(s=> new Application.ViewModels.Models.ProductNote()
                                {
                                    ProductNoteName = s.ProductNoteName,
                                    ProductNoteType = s.ProductNoteType
                                }).ToList()
                            }).ToList(),
                            Payments = order1.Payments?.Select(p => new OrderCheckPaymentModel
                            {
                                AdditionValue = p.AdditionValue,
                                ChangeValue = p.ChangeValue,
                                DiscountValue = p.DiscountValue,
                                Name = p.Name,
                                OrderCheckId = p.OrderCheckId,
                                OrderCheckPaymentModelId = p.OrderCheckPaymentModelId,
                                OrderCheckPaymentTime = p.OrderCheckPaymentTime,
                                PaymentFormId = p.PaymentFormId,
                                PaymentGroupName = p.PaymentGroupName,
                                Value = p.Value,

                            }).ToList(),
                        };
                    }

                    // Reached only when the service call and every conversion in the initializer
                    // finished without throwing, and it is set on the empty model too. True
                    // therefore means that no exception occurred, not that a check with this code
                    // exists.
                    order.ResultOk = true;
                }
                else
                {
                    // A new RestClient is built on every call with the whole route and query in
                    // its base URL, and the request adds no resource of its own. orderCheckCode is
                    // an int, so its text needs no escaping. apiAddress is used exactly as given:
                    // an address ending in a slash produces "//api" in the final URL.
                    RestClient client =
                        new RestClient(
                            $"{apiAddress}/api/OrderCheck/GetOrderCheckMovement/?orderCheckCode={orderCheckCode}");
                    var request = new RestRequest(Method.GET);
                    // GetAsync deserializes the response body into OrderCheckModel. Any exception
                    // thrown by the request or by deserialization is caught below, and a null
                    // result leaves the empty model in place.
                    var get = await client?.GetAsync<OrderCheckModel>(request);
                    if (get != null)
                    {
                        // The deserialized object replaces the empty model outright, so any
                        // ResultOk value the API sent is overwritten just below.
                        order = get;
                    }

                    // Set true whether or not the API returned a body, matching the local branch:
                    // true means that no exception was thrown.
                    order.ResultOk = true;
                }

                return order;
            }
            catch
            {
                // Every exception type is caught here, and the only trace of it is ResultOk false
                // on the returned model; no message or exception object reaches the caller. The
                // model returned is whichever object order held when the exception occurred.
                if (order == null)
                {
                    order = new OrderCheckModel
                    {
                        ResultOk = false
                    };
                }
                else
                {
                    // The model keeps any data it already holds and only the flag changes, so
                    // callers must test ResultOk before trusting the fields.
                    order.ResultOk = false;
                }

                return order;
            }
        }

        /// <summary>
        /// Returns the items of one check wrapped in a result model that is never null. companyId
        /// and isEasyChoppEnabled are passed through unchanged, to the service on the local branch
        /// or into the query string on the remote one. On success ResultOk is true even when no
        /// items came back; OrderItems then keeps whatever the new result model starts with.
        /// </summary>
        public async Task<OrderCheckItemsResultModel> GetOrderCheckMovementItems(int orderCheckCode,
            string apiAddress, bool localService, int companyId, bool isEasyChoppEnabled)
        {
            // Created outside the try so the catch can inspect OrderItems and decide whether to
            // keep this instance or replace it.
            OrderCheckItemsResultModel orderItemsResult = new OrderCheckItemsResultModel();
            try
            {
                if (localService)
                {
                    // The second argument is fixed to false here and is not exposed to callers of
                    // this method; the other arguments come straight from the parameters.
                    var order = await _orderCheckServiceApplication.GetOrderCheckMovementItems(orderCheckCode, false, companyId, isEasyChoppEnabled);
                    // Maps each service item to a view item. A null list from the service makes
                    // OrderItems null, and an empty one gives an empty list. IsActive is the
                    // negation of IsCanceled, so a cancelled item arrives inactive. The time
                    // conversion blocks on the converter with GetAwaiter().GetResult() once per
                    // item because the lambda cannot await. GetResult rethrows the converter's own
                    // exception rather than an AggregateException, and the catch below handles it.
                    // CompositionMembers, ProductFiscalRule and kitchen status follow the same
                    // rules as in GetOrderCheckMovement.
                    orderItemsResult.OrderItems = order?.Select(
                            n => new OrderCheckItemModel
                            {
                                ApplyServiceCharge = n.ApplyServiceCharge,
                                IsSplitOnSale = n.IsSplitOnSale,
                                CancelationJustification = n.CancelationJustification,
                                CancelationTime = n.CancelationTime,
                                CestCode = n.CestCode,
                                ClientName = n.ClientName,
                                ComboId = n.ComboId,
                                ComboName = n.ComboName,
                                CompositionMembers = n.CompositionMembers != null ? (List<Guid>)n.CompositionMembers : new List<Guid>(),
                                ProductCompositionMembers = n.ProductCompositionMembers?.Select(c => new Application.ViewModels.Models.ProductCompositionMemberModel()
                                {
                                    ProductId = c.ProductId,
                                    Id = c.Id,
                                    ProductName = c.ProductName,
                                    Quantity = c.Quantity,
                                    TotalCost = c.TotalCost
                                }
                                ).ToList(),
                                CostValue = n.CostValue,
                                IsCanceled = n.IsCanceled,
                                IsCombo = n.IsCombo,
                                ItemId = n.ItemId,
                                KitchenReferenceId = n.KitchenReferenceId,
                                MarketingClassificationId = n.MarketingClassificationId,
                                NcmCode = n.NcmCode,
                                Observation = n.Observation,
                                OrderCheckId = n.OrderCheckId,
                                OrderCheckIndex = n.OrderCheckIndex,
                                OrderCheckItemId = n.OrderCheckItemId,
                                OrderCheckItemTime = _timeZoneConverter.ConvertDateTime(n.OrderCheckItemTime).GetAwaiter().GetResult(),
                                OwnerProductId = n.OwnerProductId,
                                PrintOut = n.PrintOut,
                                ProductBarCode = n.ProductBarCode,
                                ProductId = n.ProductId,
                                ProductIsCompositionMember = n.ProductIsCompositionMember,
                                ProductShortName = n.ProductShortName,
                                ProductUnityAcronym = n.ProductUnityAcronym,
                                Quantity = n.Quantity,
                                SellerCode = n.SellerCode,
                                SellerLogin = n.SellerLogin,
                                SellValue = n.SellValue,
                                TotalValue = n.TotalValue,
                                PlatformName = n.PlatformName,
                                TransferData = n.TransferData == null ? null : new OrderCheckItemTransfer()
                                {
                                    OrderCheckDestinationCode = n.TransferData.OrderCheckDestinyCode,
                                    OrderCheckSourceCode = n.TransferData.OrderCheckOriginCode,
                                    SellerCode = n.TransferData.SellerCode,
                                    TransferTime = n.TransferData.TransferTime
                                },
                                ProductFiscalRule = new Application.ViewModels.Models.ProductFiscalRuleModel()
                                {
                                    CfopCode = n.ProductFiscalRule?.CfopCode,
                                    CofinsAliquot = n.ProductFiscalRule?.CofinsAliquot,
                                    CofinsOperationNatureCode = n.ProductFiscalRule?.CofinsOperationNatureCode,
                                    CstCofinsCode = n.ProductFiscalRule?.CstCofinsCode,
                                    CstIcmsCode = n.ProductFiscalRule?.CstIcmsCode,
                                    CstIcmsTaxTypeName = n.ProductFiscalRule?.CstIcmsTaxTypeName,
                                    CstIpiCode = n.ProductFiscalRule?.CstIpiCode,
                                    CstPisCode = n.ProductFiscalRule?.CstPisCode,
                                    FiscalScenarioCstOriginCode = n.ProductFiscalRule?.FiscalScenarioCstOriginCode,
                                    IcmsAliquot = n.ProductFiscalRule?.IcmsAliquot,
                                    IcmsDeterminationMethodCode = n.ProductFiscalRule?.IcmsDeterminationMethodCode,
                                    IcmsExemptionPercentage = n.ProductFiscalRule?.IcmsExemptionPercentage,
                                    IcmsExemptionReasonCode = n.ProductFiscalRule?.IcmsExemptionReasonCode,
                                    IcmsFcp = n.ProductFiscalRule?.IcmsFcp,
                                    IcmsReduction = n.ProductFiscalRule?.IcmsReduction,
                                    Id = n.ProductFiscalRule?.Id,
                                    IpiAliquot = n.ProductFiscalRule?.IpiAliquot,
                                    PisAliquot = n.ProductFiscalRule?.PisAliquot,
                                    PisOperationNatureCode = n.ProductFiscalRule?.PisOperationNatureCode,
                                    SubstitutionIcmsAliquot = n.ProductFiscalRule?.SubstitutionIcmsAliquot,
                                    SubstitutionIcmsDeterminationMethodCode = n.ProductFiscalRule
                                        ?.SubstitutionIcmsDeterminationMethodCode,
                                    SubstitutionIcmsFcp = n.ProductFiscalRule?.SubstitutionIcmsFcp,
                                    SubstitutionIcmsMargin = n.ProductFiscalRule?.SubstitutionIcmsMargin,
                                    SubstitutionIcmsReduction = n.ProductFiscalRule?.SubstitutionIcmsReduction
                                },
                                KichenStatus = n.KitchenStatus == Draberix.OrderCheck.Application.Enums.KitchenStatus.Ready ? KichenStatus.Ready : KichenStatus.Preparing,
                                IsActive = !n.IsCanceled,
                                Printers = n.Printers?.Select(p => new Application.ViewModels.Models.ProductPrinter()
                                {
                                    Id = p.Id,
                                    IpAddress = p.IpAddress,
                                    MonitorCode = p.MonitorCode,
                                    OrderOriginName = p.OrderOriginName,
                                    Port = p.Port,
                                    PrinterId = p.PrinterId,
                                    PrinterModelIsPanel = p.PrinterModelIsPanel,
                                    PrinterModelName = p.PrinterModelName,
                                    PrinterName = p.PrinterName,
                                    PrinterTypeName = p.PrinterTypeName,
                                    WindowsPrinterName = p.WindowsPrinterName
                                }
                                ).ToList(),
                                ProductNotes = n.ProductNotes?.Select(pn=> new Application.ViewModels.Models.ProductNote()
                                {
                                    ProductNoteName = pn.ProductNoteName,
                                    ProductNoteType = pn.ProductNoteType
                                }).ToList()
                            }).ToList();

                    // OrderItems is assigned only after ToList has mapped every item, so a throw
                    // partway through leaves OrderItems at its starting value, and the catch sees
                    // no partial list.
                    orderItemsResult.ResultOk = true;
                }
                else
                {
                    // The route name, GetNewOrderCheckMovementItems, differs from the local method
                    // name. Interpolation formats the bool as True or False, so the query carries
                    // isEasyChoppEnabled=True or isEasyChoppEnabled=False. companyId and
                    // orderCheckCode appear as plain decimal ints.
                    RestClient client =
                        new RestClient(
                            $"{apiAddress}/api/OrderCheck/GetNewOrderCheckMovementItems/?orderCheckCode={orderCheckCode}&companyId={companyId}&isEasyChoppEnabled={isEasyChoppEnabled}");
                    var request = new RestRequest(Method.GET);
                    // Deserialized straight into view items, so none of the local branch's
                    // conversions run here: there is no time-zone conversion, no IsActive
                    // derivation, no kitchen-status mapping and no forced fiscal-rule object. Each
                    // field holds what the API sent.
                    var get = await client?.GetAsync<List<OrderCheckItemModel>>(request);
                    // Only a non-empty list is kept. Null and empty responses both leave
                    // OrderItems at the result model's starting value, and ResultOk is still set
                    // true.
                    if (get != null && get.Any())
                    {
                        orderItemsResult.OrderItems = get;
                    }

                    // Reached even when the response held no items, so true here means that no
                    // exception occurred.
                    orderItemsResult.ResultOk = true;
                }

                return orderItemsResult;
            }
            catch
            {
                // The null check comes first; a null or empty OrderItems makes the catch return a
                // brand-new result whose only set value is ResultOk false. A list that is already
                // filled is kept and flagged false, so the caller receives both the items and the
                // failure flag.
                if (orderItemsResult.OrderItems == null || orderItemsResult.OrderItems?.Count() < 1)
                {
                    orderItemsResult = new OrderCheckItemsResultModel()
                    {
                        ResultOk = false
                    };
                }
                else
                {
                    orderItemsResult.ResultOk = false;
                }

                return orderItemsResult;
            }
        }

        /// <summary>
        /// Lists the order checks of a company. Unlike the single-check readers it has no result
        /// flag: null means either that the service or API gave null or that something threw, and
        /// callers cannot tell those cases apart. A successful call can also return an empty list,
        /// which callers must handle separately from null.
        /// </summary>
        public async Task<IEnumerable<OrderCheckModel>> GetOrderCheckMovements(string apiAddress, bool localService, int companyId, bool isEasyChoppEnabled)
        {
            try
            {
                // Declared as List so both branches assign the same type; the IEnumerable return
                // hands out this list object itself.
                List<OrderCheckModel> orders;
                if (localService)
                {
                    // A null service result is passed on as null rather than turned into an empty
                    // list.
                    var _orders = await _orderCheckServiceApplication.GetOrderCheckMovements(companyId, isEasyChoppEnabled);
                    // Header times, CancellationTime, LastItemTime and OrderCheckOpeningTime among
                    // them, are copied as the service gives them; the converter is applied only to
                    // each item's OrderCheckItemTime, synchronously and once per item. Description
                    // follows the same rule as the single-check reader: CustomerName for a
                    // non-group check with a non-empty name, and PosDescription otherwise. Items
                    // get IsActive as the negation of IsCanceled, and kitchen status becomes Ready
                    // only for the service's Ready. A converter failure or an InvalidCastException
                    // from the CompositionMembers cast ends in the catch and a null return.
                    orders = _orders == null ? null : _orders.Select(
                            n => new OrderCheckModel
                            {

                                CancellationJustification = n.CancellationJustification,
                                CancellationTime = n.CancellationTime,
                                CardId = n.CardId,
                                CompanyId = n.CompanyId,
                                ConsumptionValue = n.ConsumptionValue,
                                ContainsProductComposition = n.ContainsProductComposition,
                                CouvertValue = n.CouvertValue,
                                HeadCount = n.HeadCount,
                                Historic = n.Historic,
                                IsBlocked = n.IsBlocked,
                                IsGroupCheck = n.IsGroupCheck,
                                LastItemTime = n.LastItemTime,
                                LimitReleased = n.LimitReleased,
                                LimitValue = n.LimitValue,
                                MovementDate = n.MovementDate,
                                Observation = n.Observation,
                                OrderCheckClousingTime = n.OrderCheckClousingTime,
                                OrderCheckCode = n.OrderCheckCode,
                                OrderCheckId = n.OrderCheckId,
                                OrderCheckOpeningTime = n.OrderCheckOpeningTime,
                                PointOfSaleId = n.PointOfSaleId,
                                Status = ConvertStatus(n.Status),
                                TableNumber = n.TableNumber,
                                TablePassword = n.TablePassword,
                                TimeOfStay = n.TimeOfStay,
                                TotalValue = n.TotalValue,
                                SubTotalValue = n.SubTotalValue,
                                OrderCheckCodesLinked = n.OrderCheckCodesLinked,
                                Description = !n.IsGroupCheck && !string.IsNullOrEmpty(n.CustomerName) ? n.CustomerName : n.PosDescription ,
                                PosDescription = n.PosDescription,
                                CustomerName = n.CustomerName,
                                OperationReasons = n.OperationReasons?.Select(o => new Application.ViewModels.Models.OperationReasonPos()
                                {
                                    OperationReasonId = o.OperationReasonId,
                                    Id = o.Id,
                                    Description = o.Description,
                                    Code = o.Code,
                                    Name = o.Name,
                                    Type = ConvertOperationReasonType(o.Type),
                                    AllowStockMovement = o.AllowStockMovement,
                                    OperationReasonType = o.OperationReasonType,
                                    CollaboratorId = o.CollaboratorId,
                                    CollaboratorLogin = o.CollaboratorLogin,
                                    ComboId = o.ComboId,
                                    CreatedOn = o.CreatedOn,
                                    IsCombo = o.IsCombo,
                                    ItemsIndex = o.ItemsIndex,
                                    MovementDate = o.MovementDate,
                                    Observation = o.Observation,
                                    OperationOrderCode = o.OperationOrderCode,
                                    OrderCheckCode = o.OrderCheckCode
                                }).ToList(),
                                Items = n.Items?.Select(
                                    i => new OrderCheckItemModel
                                    {
                                        ApplyServiceCharge = i.ApplyServiceCharge,
                                        IsSplitOnSale = i.IsSplitOnSale,
                                        CancelationJustification = i.CancelationJustification,
                                        CancelationTime = i.CancelationTime,
                                        CestCode = i.CestCode,
                                        ClientName = i.ClientName,
                                        ComboId = i.ComboId,
                                        ComboName = i.ComboName,
                                        CompositionMembers = i.CompositionMembers != null ? (List<Guid>)i.CompositionMembers : new List<Guid>(),
                                        ProductCompositionMembers = i.ProductCompositionMembers?.Select(c => new Application.ViewModels.Models.ProductCompositionMemberModel()
                                        {
                                            ProductId = c.ProductId,
                                            Id = c.Id,
                                            ProductName = c.ProductName,
                                            Quantity = c.Quantity,
                                            TotalCost = c.TotalCost
                                        }
                                        ).ToList(),
                                        CostValue = i.CostValue,
                                        IsCanceled = i.IsCanceled,
                                        IsCombo = i.IsCombo,
                                        ItemId = i.ItemId,
                                        KitchenReferenceId = i.KitchenReferenceId,
                                        MarketingClassificationId = i.MarketingClassificationId,
                                        NcmCode = i.NcmCode,
                                        Observation = i.Observation,
                                        OrderCheckId = i.OrderCheckId,
                                        OrderCheckIndex = i.OrderCheckIndex,
                                        OrderCheckItemId = i.OrderCheckItemId,
                                        OrderCheckItemTime = _timeZoneConverter.ConvertDateTime(i.OrderCheckItemTime).GetAwaiter().GetResult(),
                                        OwnerProductId = i.OwnerProductId,
                                        PrintOut = i.PrintOut,
                                        ProductBarCode = i.ProductBarCode,
                                        ProductId = i.ProductId,
                                        ProductIsCompositionMember = i.ProductIsCompositionMember,
                                        ProductShortName = i.ProductShortName,
                                        ProductUnityAcronym = i.ProductUnityAcronym,
                                        Quantity = i.Quantity,
                                        SellerCode = i.SellerCode,
                                        SellerLogin = i.SellerLogin,
                                        SellValue = i.SellValue,
                                        TotalValue = i.TotalValue,
                                        Printers = i.Printers?.Select(p => new Application.ViewModels.Models.ProductPrinter()
                                        {
                                            Id = p.Id,
                                            IpAddress = p.IpAddress,
                                            MonitorCode = p.MonitorCode,
                                            OrderOriginName = p.OrderOriginName,
                                            Port = p.Port,
                                            PrinterId = p.PrinterId,
                                            PrinterModelIsPanel = p.PrinterModelIsPanel,
                                            PrinterModelName = p.PrinterModelName,
                                            PrinterName = p.PrinterName,
                                            PrinterTypeName = p.PrinterTypeName,
                                            WindowsPrinterName = p.WindowsPrinterName
                                        }
                                         ).ToList(),
                                        TransferData = i.TransferData == null ? null : new OrderCheckItemTransfer()
                                        {
                                            OrderCheckDestinationCode = i.TransferData.OrderCheckDestinyCode,
                                            OrderCheckSourceCode = i.TransferData.OrderCheckOriginCode,
                                            SellerCode = i.TransferData.SellerCode,
                                            TransferTime = i.TransferData.TransferTime
                                        },
                                        ProductFiscalRule = new Application.ViewModels.Models.ProductFiscalRuleModel()
                                        {
                                            CfopCode = i.ProductFiscalRule?.CfopCode,
                                            CofinsAliquot = i.ProductFiscalRule?.CofinsAliquot,
                                            CofinsOperationNatureCode = i.ProductFiscalRule?.CofinsOperationNatureCode,
                                            CstCofinsCode = i.ProductFiscalRule?.CstCofinsCode,
                                            CstIcmsCode = i.ProductFiscalRule?.CstIcmsCode,
                                            CstIcmsTaxTypeName = i.ProductFiscalRule?.CstIcmsTaxTypeName,
                                            CstIpiCode = i.ProductFiscalRule?.CstIpiCode,
                                            CstPisCode = i.ProductFiscalRule?.CstPisCode,
                                            FiscalScenarioCstOriginCode = i.ProductFiscalRule?.FiscalScenarioCstOriginCode,
                                            IcmsAliquot = i.ProductFiscalRule?.IcmsAliquot,
                                            IcmsDeterminationMethodCode = i.ProductFiscalRule?.IcmsDeterminationMethodCode,
                                            IcmsExemptionPercentage = i.ProductFiscalRule?.IcmsExemptionPercentage,
                                            IcmsExemptionReasonCode = i.ProductFiscalRule?.IcmsExemptionReasonCode,
                                            IcmsFcp = i.ProductFiscalRule?.IcmsFcp,
                                            IcmsReduction = i.ProductFiscalRule?.IcmsReduction,
                                            Id = i.ProductFiscalRule?.Id,
                                            IpiAliquot = i.ProductFiscalRule?.IpiAliquot,
                                            PisAliquot = i.ProductFiscalRule?.PisAliquot,
                                            PisOperationNatureCode = i.ProductFiscalRule?.PisOperationNatureCode,
                                            SubstitutionIcmsAliquot = i.ProductFiscalRule?.SubstitutionIcmsAliquot,
                                            SubstitutionIcmsDeterminationMethodCode = i.ProductFiscalRule
                                                ?.SubstitutionIcmsDeterminationMethodCode,
                                            SubstitutionIcmsFcp = i.ProductFiscalRule?.SubstitutionIcmsFcp,
                                            SubstitutionIcmsMargin = i.ProductFiscalRule?.SubstitutionIcmsMargin,
                                            SubstitutionIcmsReduction = i.ProductFiscalRule?.SubstitutionIcmsReduction
                                        },
                                        IsActive = !i.IsCanceled,
                                        KichenStatus = i.KitchenStatus == Draberix.OrderCheck.Application.Enums.KitchenStatus.Ready ? KichenStatus.Ready : KichenStatus.Preparing,
                                        ProductNotes = i.ProductNotes?.Select(pn => new Application.ViewModels.Models.ProductNote()
                                        {
                                            ProductNoteName = pn.ProductNoteName,
                                            ProductNoteType = pn.ProductNoteType
                                        }).ToList()
                                    }).ToList()
                            }).ToList();
                }
                else
                {
                    // Route and query for the company's checks; isEasyChoppEnabled renders as True
                    // or False. The RestRequest is created without a method argument, and the GET
                    // is issued by GetAsync.
                    RestClient client = new RestClient($"{apiAddress}/api/OrderCheck/GetNewOrderCheckMovements?companyId={companyId}&isEasyChoppEnabled={isEasyChoppEnabled}");
                    var request = new RestRequest();
                    // Deserialized directly into view models with no conversion. If the request or
                    // the deserialization throws, the catch returns null.
                    orders = await client?.GetAsync<List<OrderCheckModel>>(request);
                    // The loop runs at most three times, and only while orders is null or empty,
                    // waiting half a second on each pass. orders is not reassigned inside the
                    // loop, so the value returned is always the first response. A non-empty list
                    // is returned at once, while a null or empty response is returned as the same
                    // null or empty value after about 1.5 seconds.
                    for (var count = 0; (count < 3) && (orders == null || (orders.Count < 1)); count++)
                    {
                        // Repeats the loop condition, so every pass that runs waits the full half
                        // second.
                        if (orders == null || (orders.Count < 1))
                            await Task.Delay(TimeSpan.FromSeconds(0.5));
                    }
                }

                // Returns the list from either branch as is: a null list and an empty list keep
                // their difference, so callers must check both.
                return orders;
            }
            catch
            {
                // The exception object is dropped with no logging and no rethrow, and callers see
                // only null.
                return null;
            }
        }

        /// <summary>
        /// Reads the order-check register entries of a company. It has the same shape as
        /// GetOrderCheckMovements: null on any exception or on a missing response, an empty list
        /// when there are no entries, and on the remote path the same three half-second pauses
        /// without a second request.
        /// </summary>
        public async Task<IEnumerable<OrderCheckRegisterModel>> GetOrderCheckRegister(int companyId, string apiAddress, bool localService, bool isEasyChoppEnabled)
        {
            try
            {
                List<OrderCheckRegisterModel> orders;
                if (localService)
                {
                    // companyId and isEasyChoppEnabled are passed through unchanged. A null
                    // service result is returned as null.
                    var _orders = await _orderCheckServiceApplication.GetOrderCheckRegister(companyId, isEasyChoppEnabled);
                    // Nullable service fields get fixed defaults here: CompanyId, StartNumber and
                    // EndNumber become 0, IsActive and IsGroupCheck become false, and Id becomes
                    // Guid.Empty. CreatedOn becomes the local clock at the moment of mapping, so
                    // an entry with no CreatedOn shows the time it was read, and two reads of it
                    // give different values. Other fields, including InactiveCodes, LimitValue and
                    // LastModifiedOn, are copied unchanged.
                    orders = _orders == null ? null : _orders.Select(
                            n => new OrderCheckRegisterModel
                            {
                                CompanyId = n.CompanyId ?? 0,
                                CompanyName = n.CompanyName,
                                ConsumptionValue = n.ConsumptionValue,
                                CouvertValue = n.CouvertValue,
                                CreatedBy = n.CreatedBy,
                                CreatedOn = n.CreatedOn ?? DateTime.Now,
                                EndNumber = n.EndNumber ?? 0,
                                HideInOrderCheckMap = n.HideInOrderCheckMap,
                                Id = n.Id ?? Guid.Empty,
                                InactiveCodes = n.InactiveCodes,
                                IntegrationId = n.IntegrationId,
                                IsActive = n.IsActive ?? false,
                                IsGroupCheck = n.IsGroupCheck ?? false,
                                LastModifiedBy = n.LastModifiedBy,
                                LastModifiedOn = n.LastModifiedOn,
                                LimitValue = n.LimitValue,
                                OrderCheckType = n.OrderCheckType,
                                StartNumber = n.StartNumber ?? 0
                            }).ToList();
                }
                else
                {
                    // Remote route for the register. Its response is deserialized straight into
                    // OrderCheckRegisterModel, so the defaults applied on the local branch are not
                    // applied on this path.
                    RestClient client = new RestClient($"{apiAddress}/api/OrderCheck/GetNewOrderCheckRegister/?companyId={companyId}&isEasyChoppEnabled={isEasyChoppEnabled}");
                    var request = new RestRequest();
                    orders = await client?.GetAsync<List<OrderCheckRegisterModel>>(request);
                    // Same pause loop as in GetOrderCheckMovements: up to three half-second waits
                    // while the first response is null or empty, with no new request, so orders is
                    // unchanged when the loop ends.
                    for (var count = 0; (count < 3) && (orders == null || (orders.Count < 1)); count++)
                    {
                        if (orders == null || (orders.Count < 1))
                            await Task.Delay(TimeSpan.FromSeconds(0.5));
                    }
                }

                return orders;
            }
            catch
            {
                // The exception detail is discarded, and callers see the same null that a missing
                // response gives.
                return null;
            }
        }

        /// <summary>
        /// Saves a full order check, with header, items, payments, printer and new items, in the
        /// service's request shape on both branches. There is no try block, so exceptions from the
        /// conversion, the service or the HTTP call reach the caller. ConvertOrderCheckRequest
        /// reads orderCheckModel.OrderCheck's fields directly, so that property must be non-null.
        /// </summary>
        public async Task<bool> SaveOrderCheck(OrderCheckRequestModel orderCheckModel, string apiAddress, bool localService)
        {
            bool result;
            if (localService)
            {
                // The conversion runs before the service call; if it throws, for example on a null
                // OrderCheck, the service is never reached.
                var response = await _orderCheckServiceApplication.PostOrderCheckMovement(
                    ConvertOrderCheckRequest(orderCheckModel));
                // A null response counts as failure; otherwise the service's Sucess flag becomes
                // the result.
                result = response?.Sucess ?? false;
            }
            else
            {
                // Remote route for full checks; the JSON body is attached below, and the client is
                // built fresh for this call.
                RestClient client = new RestClient($"{apiAddress}/api/OrderCheck/PostOrderCheck");
                var request = new RestRequest();
                // Converted as on the local path: the API binds the service's model by name.
                request.AddJsonBody(ConvertOrderCheckRequest(orderCheckModel));
                // PostAsync<bool> deserializes the response body into a bool, and that value is
                // returned as is.
                result = await client.PostAsync<bool>(request);
            }

            return result;
        }

        /// <summary>
        /// Saves a check's history. The local branch converts the list request and returns the
        /// service's boolean. The remote branch posts the view model as JSON without conversion.
        /// Neither branch catches exceptions.
        /// </summary>
        public async Task<bool> SaveOrderCheckHistoric(OrderCheckListRequestModel orderCheckListRequest, string apiAddress, bool localService)
        {
            bool result;
            if (localService)
            {
                // ConvertOrderCheckListRequest accepts a null OrderCheck, which becomes null in
                // the service request, unlike ConvertOrderCheckRequest.
                result = await _orderCheckServiceApplication.PostHistoryOfOrderCheckMovement(
                    ConvertOrderCheckListRequest(orderCheckListRequest));
            }
            else
            {
                RestClient client = new RestClient($"{apiAddress}/api/OrderCheck/PostOrderCheckHistoric");
                var request = new RestRequest();
                // Posts the view model itself, not the converted service model, so the JSON uses
                // the view model's property names and enum values; ConvertOrderCheckListRequest
                // runs only on the local branch.
                request.AddJsonBody(orderCheckListRequest);
                result = await client.PostAsync<bool>(request);
            }

            return result;
        }

        /// <summary>
        /// Same two-branch shape as SaveOrderCheckHistoric and over the same request type. The
        /// local call is PostOrderCheckPaymentList with the converted request, and the remote route
        /// is PostOrderCheckList with the view model as JSON. Exceptions propagate on both
        /// branches.
        /// </summary>
        public async Task<bool> SaveOrderCheckPaymentList(OrderCheckListRequestModel orderCheckListRequest, string apiAddress, bool localService)
        {
            bool result;
            if (localService)
            {
                result = await _orderCheckServiceApplication.PostOrderCheckPaymentList(
                    ConvertOrderCheckListRequest(orderCheckListRequest));
            }
            else
            {
                // The route name, PostOrderCheckList, differs from the local method name
                // PostOrderCheckPaymentList, so a search for one name does not find the other.
                RestClient client = new RestClient($"{apiAddress}/api/OrderCheck/PostOrderCheckList");
                var request = new RestRequest();
                request.AddJsonBody(orderCheckListRequest);
                result = await client.PostAsync<bool>(request);
            }

            return result;
        }

        /// <summary>
        /// Sends a check's status change. On the local branch ConvertOrderCheckStatusRequest copies
        /// IsBlocked, OrderCheckCode, Status and UseTicketGate, and the service call receives false
        /// as its second argument. On the remote branch the view request itself is posted as JSON.
        /// Exceptions propagate on both branches.
        /// </summary>
        public async Task<bool> SaveOrderCheckStatus(OrderCheckStatusRequestModel orderCheckStatusRequest, string apiAddress, bool localService)
        {
            bool result;

            if (localService)
            {
                // Status is mapped by name, and a view status whose name the service enum lacks
                // becomes Closed.
                result = await _orderCheckServiceApplication.PostOrderCheckStatus(
                    ConvertOrderCheckStatusRequest(orderCheckStatusRequest), false);
            }
            else
            {
                RestClient client = new RestClient($"{apiAddress}/api/OrderCheck/PostOrderCheckStatus");
                var request = new RestRequest();
                request.AddJsonBody(orderCheckStatusRequest);
                result = await client.PostAsync<bool>(request);
            }

            return result;
        }

        /// <summary>
        /// Builds the service's request for saving a full check, and both save branches use it.
        /// OrderCheckClousingTime is always replaced with DateTime.Now, the local clock at
        /// conversion, whatever the caller set. A null CompanyId becomes 0, and a null ProductId or
        /// MarketingClassificationId becomes Guid.Empty. IsPosRequest is always true. Printer is
        /// always created, with null fields and PrinterModelIsPanel false when the caller gave no
        /// printer. Items and NewItems are mapped by the same per-item rules.
        /// </summary>
        public Draberix.OrderCheck.Application.RequestModels.OrderCheckRequestModel ConvertOrderCheckRequest(OrderCheckRequestModel orderCheckRequest)
        {
            // orderCheckRequest and its OrderCheck are dereferenced directly, so either being null
            // throws NullReferenceException. ComboQuantity equals Quantity for an item that is a
            // combo or a composition and is 0 otherwise: a combo line with Quantity 2 sends
            // ComboQuantity 2, and a plain line with Quantity 3 sends 0. KitchenStatus becomes
            // Ready only when the view status is Ready; null or any other value becomes Preparing.
            // Operation-reason types and the check Status go through the sending-direction enum
            // converters.
            var request = new Draberix.OrderCheck.Application.RequestModels.OrderCheckRequestModel()
            {
                OrderCheck = new Draberix.OrderCheck.Application.Model.OrderCheckModel()
                {
                    CancellationJustification = orderCheckRequest.OrderCheck.CancellationJustification,
                    CancellationTime = orderCheckRequest.OrderCheck.CancellationTime,
                    CardId = orderCheckRequest.OrderCheck.CardId,
                    CompanyId = orderCheckRequest.OrderCheck.CompanyId ?? 0,
                    ConsumptionValue = orderCheckRequest.OrderCheck.ConsumptionValue,
                    ContainsProductComposition = orderCheckRequest.OrderCheck.ContainsProductComposition,
                    CouvertValue = orderCheckRequest.OrderCheck.CouvertValue,
                    HeadCount = orderCheckRequest.OrderCheck.HeadCount,
                    Historic = orderCheckRequest.OrderCheck.Historic,
                    IsBlocked = orderCheckRequest.OrderCheck.IsBlocked,
                    IsGroupCheck = orderCheckRequest.OrderCheck.IsGroupCheck,
                    LastItemTime = orderCheckRequest.OrderCheck.LastItemTime,
                    LimitReleased = orderCheckRequest.OrderCheck.LimitReleased,
                    LimitValue = orderCheckRequest.OrderCheck.LimitValue,
                    MovementDate = orderCheckRequest.OrderCheck.MovementDate,
                    Observation = orderCheckRequest.OrderCheck.Observation,
                    OrderCheckClousingTime = DateTime.Now,
                    OrderCheckCode = orderCheckRequest.OrderCheck.OrderCheckCode,
                    OrderCheckId = orderCheckRequest.OrderCheck.OrderCheckId,
                    OrderCheckOpeningTime = orderCheckRequest.OrderCheck.OrderCheckOpeningTime,
                    PointOfSaleId = orderCheckRequest.OrderCheck.PointOfSaleId,
                    Status = ConvertStatus(orderCheckRequest.OrderCheck.Status),
                    TableNumber = orderCheckRequest.OrderCheck.TableNumber,
                    TablePassword = orderCheckRequest.OrderCheck.TablePassword,
                    TimeOfStay = orderCheckRequest.OrderCheck.TimeOfStay,
                    TotalValue = orderCheckRequest.OrderCheck.TotalValue,
                    SubTotalValue = orderCheckRequest.OrderCheck.SubTotalValue,
                    OrderCheckCodesLinked = orderCheckRequest.OrderCheck.OrderCheckCodesLinked,
                    PosDescription = orderCheckRequest.OrderCheck.PosDescription,
                    CustomerName = orderCheckRequest.OrderCheck.CustomerName,
                    OperationReasons = orderCheckRequest.OrderCheck.OperationReasons?.Select(o => new Draberix.OrderCheck.Application.Model.OperationReasonPos()
                    {
                        OperationReasonId = o.OperationReasonId,
                        Id = o.Id,
                        Description = o.Description,
                        Code = o.Code,
                        Name = o.Name,
                        Type = ConvertOperationReasonType(o.Type),
                        AllowStockMovement = o.AllowStockMovement,
                        OperationReasonType = o.OperationReasonType,
                        CollaboratorId = o.CollaboratorId,
                        CollaboratorLogin = o.CollaboratorLogin,
                        ComboId = o.ComboId,
                        CreatedOn = o.CreatedOn,
                        IsCombo = o.IsCombo,
                        ItemsIndex = o.ItemsIndex,
                        MovementDate = o.MovementDate,
                        Observation = o.Observation,
                        OperationOrderCode = o.OperationOrderCode,
                        OrderCheckCode = o.OrderCheckCode
                    }).ToList(),
                    Items = orderCheckRequest.OrderCheck.Items?.Select(
                        n => new Draberix.OrderCheck.Application.Model.OrderCheckItemModel
                        {
                            ApplyServiceCharge = n.ApplyServiceCharge,
                            IsSplitOnSale = n.IsSplitOnSale,
                            CancelationJustification = n.CancelationJustification,
                            CancelationTime = n.CancelationTime,
                            CestCode = n.CestCode,
                            ClientName = n.ClientName,
                            ComboId = n.ComboId,
                            ComboName = n.ComboName,
                            ComboQuantity = (n.IsCombo || n.IsComposition) ? n.Quantity : 0,
                            CompositionMembers = n.CompositionMembers ,
                            ProductCompositionMembers = n.ProductCompositionMembers?.Select(c => new Draberix.OrderCheck.Application.Model.ProductCompositionMemberModel()
                            {
                                ProductId = c.ProductId,
                                Id = c.Id,
                                ProductName = c.ProductName,
                                Quantity = c.Quantity,
                                TotalCost = c.TotalCost
                            }
                            ).ToList(),
                            CostValue = n.CostValue,
                            IsCanceled = n.IsCanceled,
                            IsCombo = n.IsCombo,
                            ItemId = n.ItemId,
                            KitchenReferenceId = n.KitchenReferenceId,
                            KitchenStatus = n.KichenStatus == null
                                ? KitchenStatus.Preparing
                                : (n.KichenStatus == Application.ViewModels.Models.OrderCheckModels.KichenStatus.Ready
                                    ? KitchenStatus.Ready
                                    : KitchenStatus.Preparing),
                            MarketingClassificationId = n.MarketingClassificationId ?? Guid.Empty,
                            NcmCode = n.NcmCode,
                            Observation = n.Observation,
                            OrderCheckId = n.OrderCheckId,
                            OrderCheckIndex = n.OrderCheckIndex,
                            OrderCheckItemId = n.OrderCheckItemId,
                            OrderCheckItemTime = n.OrderCheckItemTime,
                            OwnerProductId = n.OwnerProductId,
                            PrintOut = n.PrintOut,
                            ProductBarCode = n.ProductBarCode,
                            ProductId = n.ProductId ?? Guid.Empty,
                            ProductIsCompositionMember = n.ProductIsCompositionMember,
                            ProductShortName = n.ProductShortName,
                            ProductUnityAcronym = n.ProductUnityAcronym,
                            PlatformName = n.PlatformName,
                            Quantity = n.Quantity,
                            SellerCode = n.SellerCode,
                            SellerLogin = n.SellerLogin,
                            SellValue = n.SellValue,
                            TotalValue = n.TotalValue,
                            TransferData = n.TransferData == null ? null : new Draberix.OrderCheck.Application.Model.OrderCheckItemTransferModel()
                            {
                                OrderCheckDestinyCode = n.TransferData.OrderCheckDestinationCode,
                                OrderCheckOriginCode = n.TransferData.OrderCheckSourceCode,
                                SellerCode = n.TransferData.SellerCode,
                                TransferTime = n.TransferData.TransferTime
                            },
                            Printers = n.Printers?.Select(p => new Draberix.OrderCheck.Application.Model.ProductPrinterModel()
                            {
                                Id = p.Id,
                                IpAddress = p.IpAddress,
                                MonitorCode = p.MonitorCode,
                                OrderOriginName = p.OrderOriginName,
                                Port = p.Port,
                                PrinterId = p.PrinterId,
                                PrinterModelIsPanel = p.PrinterModelIsPanel,
                                PrinterModelName = p.PrinterModelName,
                                PrinterName = p.PrinterName,
                                PrinterTypeName = p.PrinterTypeName,
                                WindowsPrinterName = p.WindowsPrinterName
                            }
                                ).ToList(),
                            ProductFiscalRule = new Draberix.OrderCheck.Application.Model.ProductFiscalRuleModel()
                            {
                                CfopCode = n.ProductFiscalRule?.CfopCode,
                                CofinsAliquot = n.ProductFiscalRule?.CofinsAliquot,
                                CofinsOperationNatureCode = n.ProductFiscalRule?.CofinsOperationNatureCode,
                                CstCofinsCode = n.ProductFiscalRule?.CstCofinsCode,
                                CstIcmsCode = n.ProductFiscalRule?.CstIcmsCode,
                                CstIcmsTaxTypeName = n.ProductFiscalRule?.CstIcmsTaxTypeName,
                                CstIpiCode = n.ProductFiscalRule?.CstIpiCode,
                                CstPisCode = n.ProductFiscalRule?.CstPisCode,
                                FiscalScenarioCstOriginCode = n.ProductFiscalRule?.FiscalScenarioCstOriginCode,
                                IcmsAliquot = n.ProductFiscalRule?.IcmsAliquot,
                                IcmsDeterminationMethodCode = n.ProductFiscalRule?.IcmsDeterminationMethodCode,
                                IcmsExemptionPercentage = n.ProductFiscalRule?.IcmsExemptionPercentage,
                                IcmsExemptionReasonCode = n.ProductFiscalRule?.IcmsExemptionReasonCode,
                                IcmsFcp = n.ProductFiscalRule?.IcmsFcp,
                                IcmsReduction = n.ProductFiscalRule?.IcmsReduction,
                                Id = n.ProductFiscalRule?.Id,
                                IpiAliquot = n.ProductFiscalRule?.IpiAliquot,
                                PisAliquot = n.ProductFiscalRule?.PisAliquot,
                                PisOperationNatureCode = n.ProductFiscalRule?.PisOperationNatureCode,
                                SubstitutionIcmsAliquot = n.ProductFiscalRule?.SubstitutionIcmsAliquot,
                                SubstitutionIcmsDeterminationMethodCode = n.ProductFiscalRule
                                    ?.SubstitutionIcmsDeterminationMethodCode,
                                SubstitutionIcmsFcp = n.ProductFiscalRule?.SubstitutionIcmsFcp,
                                SubstitutionIcmsMargin = n.ProductFiscalRule?.SubstitutionIcmsMargin,
                                SubstitutionIcmsReduction = n.ProductFiscalRule?.SubstitutionIcmsReduction
                            },
                            ProductNotes = n.ProductNotes?.Select(pn => new Draberix.OrderCheck.Application.Model.ProductNoteModel()
                            {
                                ProductNoteName = pn.ProductNoteName,
                                ProductNoteType = pn.ProductNoteType
                            }).ToList()
                        }).ToList(),
                    Payments = orderCheckRequest.OrderCheck.Payments?.Select(p => new Draberix.OrderCheck.Application.Model.OrderCheckPaymentModel()
                    {
                        AdditionValue = p.AdditionValue,
                        ChangeValue = p.ChangeValue,
                        DiscountValue = p.DiscountValue,
                        Name = p.Name,
                        OrderCheckId = p.OrderCheckId,
                        OrderCheckPaymentModelId = p.OrderCheckPaymentModelId,
                        OrderCheckPaymentTime = p.OrderCheckPaymentTime,
                        PaymentFormId = p.PaymentFormId,
                        PaymentGroupName = p.PaymentGroupName,
                        Value = p.Value,

                    }).ToList(),
                },
                Printer = new Draberix.OrderCheck.Application.Model.PrinterModel()
                {
                    Id = orderCheckRequest.Printer?.Id,
                    IpAddress = orderCheckRequest.Printer?.IpAddress,
                    MonitorCode = orderCheckRequest.Printer?.MonitorCode,
                    OrderOriginName = orderCheckRequest.OringinName,
                    Port = orderCheckRequest.Printer?.Port,
                    PrinterModelIsPanel = orderCheckRequest.Printer?.PrinterModelIsPanel ?? false,
                    PrinterModelName = orderCheckRequest.Printer?.PrinterModelName,
                    PrinterTypeName = orderCheckRequest.Printer?.PrinterTypeName,
                    WindowsPrinterName = orderCheckRequest.Printer?.WindowsPrinterName,
                    Name = orderCheckRequest.Printer?.Name
                },
                NewItems = orderCheckRequest.NewItems?.Select(m => new Draberix.OrderCheck.Application.Model.OrderCheckItemModel
                {
                    ApplyServiceCharge = m.ApplyServiceCharge,
                    IsSplitOnSale = m.IsSplitOnSale,
                    CancelationJustification = m.CancelationJustification,
                    CancelationTime = m.CancelationTime,
                    CestCode = m.CestCode,
                    ClientName = m.ClientName,
                    ComboId = m.ComboId,
                    ComboName = m.ComboName,
                    ComboQuantity = (m.IsCombo || m.IsComposition) ? m.Quantity : 0,
                    CompositionMembers = m.CompositionMembers ,
                    ProductCompositionMembers = m.ProductCompositionMembers?.Select(c => new Draberix.OrderCheck.Application.Model.ProductCompositionMemberModel()
                    {
                        ProductId = c.ProductId,
                        Id = c.Id,
                        ProductName = c.ProductName,
                        Quantity = c.Quantity,
                        TotalCost = c.TotalCost
                    }
                    ).ToList(),
                    CostValue = m.CostValue,
                    IsCanceled = m.IsCanceled,
                    IsCombo = m.IsCombo,
                    ItemId = m.ItemId,
                    KitchenReferenceId = m.KitchenReferenceId,
                    KitchenStatus = m.KichenStatus == null ? KitchenStatus.Preparing : (m.KichenStatus == Application.ViewModels.Models.OrderCheckModels.KichenStatus.Ready ? KitchenStatus.Ready : KitchenStatus.Preparing),
                    MarketingClassificationId = m.MarketingClassificationId ?? Guid.Empty,
                    NcmCode = m.NcmCode,
                    Observation = m.Observation,
                    OrderCheckId = m.OrderCheckId,
                    OrderCheckIndex = m.OrderCheckIndex,
                    OrderCheckItemId = m.OrderCheckItemId,
                    OrderCheckItemTime = m.OrderCheckItemTime,
                    OwnerProductId = m.OwnerProductId,
                    PrintOut = m.PrintOut,
                    ProductBarCode = m.ProductBarCode,
                    ProductId = m.ProductId ?? Guid.Empty,
                    ProductIsCompositionMember = m.ProductIsCompositionMember,
                    ProductShortName = m.ProductShortName,
                    ProductUnityAcronym = m.ProductUnityAcronym,
                    Quantity = m.Quantity,
                    SellerCode = m.SellerCode,
                    SellerLogin = m.SellerLogin,
                    SellValue = m.SellValue,
                    TotalValue = m.TotalValue,
                    PlatformName = m.PlatformName,
                    TransferData = m.TransferData == null ? null : new Draberix.OrderCheck.Application.Model.OrderCheckItemTransferModel()
                    {
                        OrderCheckDestinyCode = m.TransferData.OrderCheckDestinationCode,
                        OrderCheckOriginCode = m.TransferData.OrderCheckSourceCode,
                        SellerCode = m.TransferData.SellerCode,
                        TransferTime = m.TransferData.TransferTime
                    },
                    Printers = m.Printers?.Select(
                    p => new Draberix.OrderCheck.Application.Model.ProductPrinterModel()
                    {
                        Id = p.Id,
                        IpAddress = p.IpAddress,
                        MonitorCode = p.MonitorCode,
                        OrderOriginName = p.OrderOriginName,
                        Port = p.Port,
                        PrinterId = p.PrinterId,
                        PrinterModelIsPanel = p.PrinterModelIsPanel,
                        PrinterModelName = p.PrinterModelName,
                        PrinterName = p.PrinterName,
                        PrinterTypeName = p.PrinterTypeName,
                        WindowsPrinterName = p.WindowsPrinterName
                    }
                    ).ToList(),
                    ProductFiscalRule = new Draberix.OrderCheck.Application.Model.ProductFiscalRuleModel()
                    {
                        CfopCode = m.ProductFiscalRule?.CfopCode,
                        CofinsAliquot = m.ProductFiscalRule?.CofinsAliquot,
                        CofinsOperationNatureCode = m.ProductFiscalRule?.CofinsOperationNatureCode,
                        CstCofinsCode = m.ProductFiscalRule?.CstCofinsCode,
                        CstIcmsCode = m.ProductFiscalRule?.CstIcmsCode,
                        CstIcmsTaxTypeName = m.ProductFiscalRule?.CstIcmsTaxTypeName,
                        CstIpiCode = m.ProductFiscalRule?.CstIpiCode,
                        CstPisCode = m.ProductFiscalRule?.CstPisCode,
                        FiscalScenarioCstOriginCode = m.ProductFiscalRule?.FiscalScenarioCstOriginCode,
                        IcmsAliquot = m.ProductFiscalRule?.IcmsAliquot,
                        IcmsDeterminationMethodCode = m.ProductFiscalRule?.IcmsDeterminationMethodCode,
                        IcmsExemptionPercentage = m.ProductFiscalRule?.IcmsExemptionPercentage,
                        IcmsExemptionReasonCode = m.ProductFiscalRule?.IcmsExemptionReasonCode,
                        IcmsFcp = m.ProductFiscalRule?.IcmsFcp,
                        IcmsReduction = m.ProductFiscalRule?.IcmsReduction,
                        Id = m.ProductFiscalRule?.Id,
                        IpiAliquot = m.ProductFiscalRule?.IpiAliquot,
                        PisAliquot = m.ProductFiscalRule?.PisAliquot,
                        PisOperationNatureCode = m.ProductFiscalRule?.PisOperationNatureCode,
                        SubstitutionIcmsAliquot = m.ProductFiscalRule?.SubstitutionIcmsAliquot,
                        SubstitutionIcmsDeterminationMethodCode = m.ProductFiscalRule
                            ?.SubstitutionIcmsDeterminationMethodCode,
                        SubstitutionIcmsFcp = m.ProductFiscalRule?.SubstitutionIcmsFcp,
                        SubstitutionIcmsMargin = m.ProductFiscalRule?.SubstitutionIcmsMargin,
                        SubstitutionIcmsReduction = m.ProductFiscalRule?.SubstitutionIcmsReduction
                    },
                    ProductNotes = m.ProductNotes?.Select(s => new Draberix.OrderCheck.Application.Model.ProductNoteModel()
                    {
                        ProductNoteName = s.ProductNoteName,
                        ProductNoteType = s.ProductNoteType
                    }).ToList()
                }).ToList(),
                OringinName = orderCheckRequest.OringinName,
                PosCode = orderCheckRequest.PosCode,
                CreatedBy = orderCheckRequest.CreatedBy,
                TradingName = orderCheckRequest.TradingName,
                IsPosRequest = true,
                IsItemsTransfer = orderCheckRequest.IsItemsTransfer,
                UseTicketGate = orderCheckRequest.UseTicketGate,
                IsClosedByName = orderCheckRequest.OrderCheck.OrderCheckCode == 10000,
                IsEasyChoppTransaction = orderCheckRequest.IsEasyChoppTransaction,
                IsPosPaidEasyChoppEnabled = orderCheckRequest.IsPosPaidEasyChoppEnabled
            };
            // IsClosedByName is true only when the check's OrderCheckCode is exactly 10000, and
            // every other code gives false. The printer's OrderOriginName comes from the request's
            // OringinName rather than from Printer, so it is filled even when no printer was
            // given. The method only reads its input and returns a newly built request.
            return request;
        }

        /// <summary>
        /// Copies the four status fields unchanged except Status, which is matched by name; the
        /// fallback for a name the service enum lacks is Closed.
        /// </summary>
        public Draberix.OrderCheck.Application.RequestModels.OrderCheckStatusRequestModel ConvertOrderCheckStatusRequest(OrderCheckStatusRequestModel orderCheckRequest)
        {
            var request = new Draberix.OrderCheck.Application.RequestModels.OrderCheckStatusRequestModel()
            {
                IsBlocked = orderCheckRequest.IsBlocked,
                OrderCheckCode = orderCheckRequest.OrderCheckCode,
                Status = ConvertStatus(orderCheckRequest.Status),
                UseTicketGate = orderCheckRequest.UseTicketGate
            };
            return request;
        }

        public Draberix.OrderCheck.Application.RequestModels.OrderCheckListRequestModel ConvertOrderCheckListRequest(OrderCheckListRequestModel orderCheckRequest)
        {
            // orderCheckRequest itself must be non-null, but its OrderCheck may be null. In that
            // case the service request's OrderCheck is null, while Printer, PosCode, TradingName,
            // linked codes, seller data, flags and service charges are still copied. A present
            // OrderCheck has its items mapped with the same null defaults and kitchen-status rule
            // as in ConvertOrderCheckRequest.
            var request = new Draberix.OrderCheck.Application.RequestModels.OrderCheckListRequestModel()
            {
                OrderCheck = orderCheckRequest.OrderCheck != null ? new Draberix.OrderCheck.Application.Model.OrderCheckModel()
                {
                    CancellationJustification = orderCheckRequest.OrderCheck.CancellationJustification,
                    CancellationTime = orderCheckRequest.OrderCheck.CancellationTime,
                    CardId = orderCheckRequest.OrderCheck.CardId,
                    CompanyId = orderCheckRequest.OrderCheck.CompanyId ?? 0,
                    ConsumptionValue = orderCheckRequest.OrderCheck.ConsumptionValue,
                    ContainsProductComposition = orderCheckRequest.OrderCheck.ContainsProductComposition,
                    CouvertValue = orderCheckRequest.OrderCheck.CouvertValue,
                    HeadCount = orderCheckRequest.OrderCheck.HeadCount,
                    Historic = orderCheckRequest.OrderCheck.Historic,
                    IsBlocked = orderCheckRequest.OrderCheck.IsBlocked,
                    IsGroupCheck = orderCheckRequest.OrderCheck.IsGroupCheck,
                    LastItemTime = orderCheckRequest.OrderCheck.LastItemTime,
                    LimitReleased = orderCheckRequest.OrderCheck.LimitReleased,
                    LimitValue = orderCheckRequest.OrderCheck.LimitValue,
                    MovementDate = orderCheckRequest.OrderCheck.MovementDate,
                    Observation = orderCheckRequest.OrderCheck.Observation,
                    OrderCheckClousingTime = DateTime.Now,
                    OrderCheckCode = orderCheckRequest.OrderCheck.OrderCheckCode,
                    OrderCheckId = orderCheckRequest.OrderCheck.OrderCheckId,
                    OrderCheckOpeningTime = orderCheckRequest.OrderCheck.OrderCheckOpeningTime,
                    PointOfSaleId = orderCheckRequest.OrderCheck.PointOfSaleId,
                    Status = ConvertStatus(orderCheckRequest.OrderCheck.Status),
                    TableNumber = orderCheckRequest.OrderCheck.TableNumber,
                    TablePassword = orderCheckRequest.OrderCheck.TablePassword,
                    TimeOfStay = orderCheckRequest.OrderCheck.TimeOfStay,
                    TotalValue = orderCheckRequest.OrderCheck.TotalValue,
                    SubTotalValue = orderCheckRequest.OrderCheck.SubTotalValue,
                    OrderCheckCodesLinked = orderCheckRequest.OrderCheck.OrderCheckCodesLinked,
                    PosDescription = orderCheckRequest.OrderCheck.PosDescription,
                    OperationReasons = orderCheckRequest.OrderCheck.OperationReasons?.Select(o => new Draberix.OrderCheck.Application.Model.OperationReasonPos()
                    {
                        OperationReasonId = o.OperationReasonId,
                        Id = o.Id,
                        Description = o.Description,
                        Code = o.Code,
                        Name = o.Name,
                        Type = ConvertOperationReasonType(o.Type),
                        AllowStockMovement = o.AllowStockMovement,
                        OperationReasonType = o.OperationReasonType,
                        CollaboratorId = o.CollaboratorId,
                        CollaboratorLogin = o.CollaboratorLogin,
                        ComboId = o.ComboId,
                        CreatedOn = o.CreatedOn,
                        IsCombo = o.IsCombo,
                        ItemsIndex = o.ItemsIndex,
                        MovementDate = o.MovementDate,
                        Observation = o.Observation,
                        OperationOrderCode = o.OperationOrderCode,
                        OrderCheckCode = o.OrderCheckCode
                    }).ToList(),
                    Items = orderCheckRequest.OrderCheck.Items?.Select(
                        n => new Draberix.OrderCheck.Application.Model.OrderCheckItemModel
                        {
                            ApplyServiceCharge = n.ApplyServiceCharge,
                            IsSplitOnSale = n.IsSplitOnSale,
                            CancelationJustification = n.CancelationJustification,
                            CancelationTime = n.CancelationTime,
                            CestCode = n.CestCode,
                            ClientName = n.ClientName,
                            ComboId = n.ComboId,
                            ComboName = n.ComboName,
                            CompositionMembers = n.CompositionMembers,
                            ProductCompositionMembers = n.ProductCompositionMembers?.Select(c => new Draberix.OrderCheck.Application.Model.ProductCompositionMemberModel()
                            {
                                ProductId = c.ProductId,
                                Id = c.Id,
                                ProductName = c.ProductName,
                                Quantity = c.Quantity,
                                TotalCost = c.TotalCost
                            }
                            ).ToList(),
                            CostValue = n.CostValue,
                            IsCanceled = n.IsCanceled,
                            IsCombo = n.IsCombo,
                            ItemId = n.ItemId,
                            KitchenReferenceId = n.KitchenReferenceId,
                            KitchenStatus = n.KichenStatus == null ? KitchenStatus.Preparing : (n.KichenStatus == Application.ViewModels.Models.OrderCheckModels.KichenStatus.Ready ? KitchenStatus.Ready : KitchenStatus.Preparing),
                            MarketingClassificationId = n.MarketingClassificationId ?? Guid.Empty,
                            NcmCode = n.NcmCode,
                            Observation = n.Observation,
                            OrderCheckId = n.OrderCheckId,
                            OrderCheckIndex = n.OrderCheckIndex,
                            OrderCheckItemId = n.OrderCheckItemId,
                            OrderCheckItemTime = n.OrderCheckItemTime,
                            OwnerProductId = n.OwnerProductId,
                            PrintOut = n.PrintOut,
                            ProductBarCode = n.ProductBarCode,
                            ProductId = n.ProductId ?? Guid.Empty,
                            ProductIsCompositionMember = n.ProductIsCompositionMember,
                            ProductShortName = n.ProductShortName,
                            ProductUnityAcronym = n.ProductUnityAcronym,
                            Quantity = n.Quantity,
                            SellerCode = n.SellerCode,
                            SellerLogin = n.SellerLogin,
                            SellValue = n.SellValue,
                            TotalValue = n.TotalValue,
                            PlatformName = n.PlatformName,
                            TransferData = n.TransferData == null ? null : new Draberix.OrderCheck.Application.Model.OrderCheckItemTransferModel()
                            {
                                OrderCheckDestinyCode = n.TransferData.OrderCheckDestinationCode,
                                OrderCheckOriginCode = n.TransferData.OrderCheckSourceCode,
                                SellerCode = n.TransferData.SellerCode,
                                TransferTime = n.TransferData.TransferTime
                            },
                            Printers = n.Printers?.Select(p => new Draberix.OrderCheck.Application.Model.ProductPrinterModel()
                            {
                                Id = p.Id,
                                IpAddress = p.IpAddress,
                                MonitorCode = p.MonitorCode,
                                OrderOriginName = p.OrderOriginName,
                                Port = p.Port,
                                PrinterId = p.PrinterId,
                                PrinterModelIsPanel = p.PrinterModelIsPanel,
                                PrinterModelName = p.PrinterModelName,
                                PrinterName = p.PrinterName,
                                PrinterTypeName = p.PrinterTypeName,
                                WindowsPrinterName = p.WindowsPrinterName
                            }
                                ).ToList(),
                            ProductFiscalRule = new Draberix.OrderCheck.Application.Model.ProductFiscalRuleModel()
                            {
                                CfopCode = n.ProductFiscalRule?.CfopCode,
                                CofinsAliquot = n.ProductFiscalRule?.CofinsAliquot,
                                CofinsOperationNatureCode = n.ProductFiscalRule?.CofinsOperationNatureCode,
                                CstCofinsCode = n.ProductFiscalRule?.CstCofinsCode,
                                CstIcmsCode = n.ProductFiscalRule?.CstIcmsCode,
                                CstIcmsTaxTypeName = n.ProductFiscalRule?.CstIcmsTaxTypeName,
                                CstIpiCode = n.ProductFiscalRule?.CstIpiCode,
                                CstPisCode = n.ProductFiscalRule?.CstPisCode,
                                FiscalScenarioCstOriginCode = n.ProductFiscalRule?.FiscalScenarioCstOriginCode,
                                IcmsAliquot = n.ProductFiscalRule?.IcmsAliquot,
                                IcmsDeterminationMethodCode = n.ProductFiscalRule?.IcmsDeterminationMethodCode,
                                IcmsExemptionPercentage = n.ProductFiscalRule?.IcmsExemptionPercentage,
                                IcmsExemptionReasonCode = n.ProductFiscalRule?.IcmsExemptionReasonCode,
                                IcmsFcp = n.ProductFiscalRule?.IcmsFcp,
                                IcmsReduction = n.ProductFiscalRule?.IcmsReduction,
                                Id = n.ProductFiscalRule?.Id,
                                IpiAliquot = n.ProductFiscalRule?.IpiAliquot,
                                PisAliquot = n.ProductFiscalRule?.PisAliquot,
                                PisOperationNatureCode = n.ProductFiscalRule?.PisOperationNatureCode,
                                SubstitutionIcmsAliquot = n.ProductFiscalRule?.SubstitutionIcmsAliquot,
                                SubstitutionIcmsDeterminationMethodCode = n.ProductFiscalRule
                                    ?.SubstitutionIcmsDeterminationMethodCode,
                                SubstitutionIcmsFcp = n.ProductFiscalRule?.SubstitutionIcmsFcp,
                                SubstitutionIcmsMargin = n.ProductFiscalRule?.SubstitutionIcmsMargin,
                                SubstitutionIcmsReduction = n.ProductFiscalRule?.SubstitutionIcmsReduction
                            },
                            ProductNotes = n.ProductNotes?.Select(s => new Draberix.OrderCheck.Application.Model.ProductNoteModel()
                            {
                                ProductNoteName = s.ProductNoteName,
                                ProductNoteType = s.ProductNoteType
                            }).ToList()
                        }).ToList(),
                    Payments = orderCheckRequest.OrderCheck.Payments?.Select(p => new Draberix.OrderCheck.Application.Model.OrderCheckPaymentModel()
                    {
                        AdditionValue = p.AdditionValue,
                        ChangeValue = p.ChangeValue,
                        DiscountValue = p.DiscountValue,
                        Name = p.Name,
                        OrderCheckId = p.OrderCheckId,
                        OrderCheckPaymentModelId = p.OrderCheckPaymentModelId,
                        OrderCheckPaymentTime = p.OrderCheckPaymentTime,
                        PaymentFormId = p.PaymentFormId,
                        PaymentGroupName = p.PaymentGroupName,
                        Value = p.Value,
                    }).ToList(),
                } : null,
                Printer = new Draberix.OrderCheck.Application.Model.PrinterModel()
                {
                    Id = orderCheckRequest.Printer?.Id,
                    IpAddress = orderCheckRequest.Printer?.IpAddress,
                    MonitorCode = orderCheckRequest.Printer?.MonitorCode,
                    Port = orderCheckRequest.Printer?.Port,
                    PrinterModelIsPanel = orderCheckRequest.Printer?.PrinterModelIsPanel ?? false,
                    PrinterModelName = orderCheckRequest.Printer?.PrinterModelName,
                    PrinterTypeName = orderCheckRequest.Printer?.PrinterTypeName,
                    WindowsPrinterName = orderCheckRequest.Printer?.WindowsPrinterName,
                    Name = orderCheckRequest.Printer?.Name
                },
                PosCode = orderCheckRequest.PosCode,
                TradingName = orderCheckRequest.TradingName,
                OrderChecksCodeLinked = orderCheckRequest.OrderChecksCodeLinked,
                SellerLogin = orderCheckRequest.SellerLogin,
                SellerName = orderCheckRequest.SellerName,
                PrintOut = orderCheckRequest.PrintOut,
                UseTicketGate = orderCheckRequest.UseTicketGate,
                IsEasyChoppTransaction = orderCheckRequest.IsEasyChoppTransaction,
                IsPosPaidEasyChoppEnabled = orderCheckRequest.IsPosPaidEasyChoppEnabled,
                ServiceCharges = orderCheckRequest.ServiceCharges?.Select(s => new Draberix.OrderCheck.Application.Model.ServiceChargeModel()
                {
                    CalculatedTotalValue = s.CalculatedTotalValue,
                    CalculatedValue = s.CalculatedValue,
                    Name = s.Name,
                    Value = s.Value
                }).ToList()
            };
            // OrderCheckClousingTime is stamped with DateTime.Now here as well, so the service
            // receives the local clock at conversion instead of any value the view set. Printer is
            // always a new object, with null fields and PrinterModelIsPanel false when no printer
            // was given. ServiceCharges stays null when the view list is null, and each charge
            // copies its four values unchanged.
            return request;
        }

        /// <summary>
        /// Sending direction: view Status to service Status. This TryParse overload is
        /// case-sensitive, so names must match the service enum exactly, letter case included.
        /// Trace: Available is swapped for the text "Avaiable" and parses to that service value,
        /// and Closed prints as "Closed" and parses to the service's Closed. A name the service
        /// enum lacks fails to parse and the result is Closed. A number with no name prints as
        /// digits, which TryParse accepts, so that number passes through unchanged.
        /// </summary>
        private Draberix.OrderCheck.Application.Enums.Status ConvertStatus(Application.ViewModels.Models.OrderCheckModels.Status status)
        {
            // Both enums name their values alike (the service spells Available "Avaiable"), so the value is matched by name.
            return Enum.TryParse(status == Application.ViewModels.Models.OrderCheckModels.Status.Available ? "Avaiable" : status.ToString(), out Draberix.OrderCheck.Application.Enums.Status converted) ? converted : Draberix.OrderCheck.Application.Enums.Status.Closed;
        
        }

        /// <summary>
        /// Sending direction for operation-reason types, used for each OperationReasonPos in both
        /// request converters. The view value's name is parsed case-sensitively into the service
        /// enum; a name the service enum lacks gives Transfer, and a nameless number passes through
        /// as the same number. Transfer is also a real member, so a Transfer result does not show
        /// whether the parse failed.
        /// </summary>
        private Draberix.OrderCheck.Application.Enums.OperationReasonType ConvertOperationReasonType(OperationReasonType operationReasonType)
        {
            // Both enums name their values alike, so the value is matched by name.
            return Enum.TryParse(operationReasonType.ToString(), out Draberix.OrderCheck.Application.Enums.OperationReasonType converted) ? converted : Draberix.OrderCheck.Application.Enums.OperationReasonType.Transfer;
        
        }

        /// <summary>
        /// Receiving direction: service Status to view Status, used by both local check readers.
        /// Avaiable is rewritten to "Available" before parsing, and every other value is parsed by
        /// its own name, case-sensitively. A service name the view enum lacks becomes Open, whereas
        /// the sending direction falls back to Closed. A nameless number passes through unchanged.
        /// </summary>
        private Application.ViewModels.Models.OrderCheckModels.Status ConvertStatus(Draberix.OrderCheck.Application.Enums.Status status)
        {
            // Both enums name their values alike (the service spells Available "Avaiable"), so the value is matched by name.
            return Enum.TryParse(status == Draberix.OrderCheck.Application.Enums.Status.Avaiable ? "Available" : status.ToString(), out Application.ViewModels.Models.OrderCheckModels.Status converted) ? converted : Application.ViewModels.Models.OrderCheckModels.Status.Open;
        
        }

        /// <summary>
        /// Receiving direction for operation-reason types, used for each OperationReasons entry of
        /// a locally read check. The name is matched case-sensitively; an unknown name becomes
        /// Transfer, the same fallback as the sending direction, and a nameless number passes
        /// through unchanged.
        /// </summary>
        private OperationReasonType ConvertOperationReasonType(Draberix.OrderCheck.Application.Enums.OperationReasonType operationReasonType)
        {
            // Both enums name their values alike, so the value is matched by name.
            return Enum.TryParse(operationReasonType.ToString(), out OperationReasonType converted) ? converted : OperationReasonType.Transfer;
        
        }
    }
}
