/*
 * Turns the point-of-sale cart into order-check models and back, and passes reads and saves to
 * IOrderCheckDataService. FillCurrentOrderCheck prepares an open check from the cart before a
 * save. FillCurrentOrderCheckItems rebuilds cart lines from the movement items the data service
 * returns. The Fill*Request methods pack models into request objects for the save calls. Product
 * lists passed in by callers supply fiscal codes and tax rates, matched to lines by ProductId, and
 * a table transfer reads both tables before saving the old table and then the moved check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Core.Validators;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    /// <summary>
    /// Implements IOrderCheckService. Its methods either change the models they are handed or build
    /// new ones, and every remote read or save goes through _orderCheckDataService.
    /// </summary>
    public class OrderCheckService : IOrderCheckService
    {
        /// <summary>
        /// Encrypts the four-digit table password produced by GenerateOrderCheckPassword; nothing
        /// else in the class uses it.
        /// </summary>
        private readonly IEncryptionValidator _encryptionValidator;
        /// <summary>
        /// Removes duplicate cart lines by OrderCheckItemId when FillCurrentOrderCheckItems loads
        /// items.
        /// </summary>
        private readonly IDistinctPropertyValidator _distinctPropertyValidator;
        /// <summary>
        /// Every remote read and save of checks, statuses, histories and payments goes through this
        /// service, and the apiAddress and localService arguments are handed to it unchanged.
        /// </summary>
        private readonly IOrderCheckDataService _orderCheckDataService;

        public OrderCheckService(
            IEncryptionValidator encryptionValidator,
            IDistinctPropertyValidator distinctPropertyValidator,
            IOrderCheckDataService orderCheckDataService)
        {
            // The dependencies are stored as given, without null checks, and are never replaced
            // afterwards.
            _encryptionValidator = encryptionValidator;
            _distinctPropertyValidator = distinctPropertyValidator;
            _orderCheckDataService = orderCheckDataService;
        }

        /// <summary>
        /// Prepares a check for saving by changing and returning the same orderCheck instance. With
        /// fillOrderCheck true the status moves first: Idle becomes NotClosed, and NotFound is set
        /// up as a newly opened check. Then, if the cart has lines, the check's items are rebuilt
        /// from the cart; otherwise existing items only receive fiscal data from products. cancel
        /// is applied last, so it overrides any status set earlier. With fillOrderCheck false, a
        /// null orderCheck passes every branch and comes back as null.
        /// </summary>
        public async Task<OrderCheckModel> FillCurrentOrderCheck(OrderCheckModel orderCheck, List<ProductModel> products, IEnumerable<CartModel> cartItems, int companyId, Guid pointOfSaleId, string sellerLogin, bool fillOrderCheck, bool cancel, bool close)
        {
            // Materialised once, so the null and emptiness tests and both passes over the cart see
            // the same sequence; a null cartItems stays null and sends control to the else branch.
            var cartModels = cartItems?.ToList();

            if(fillOrderCheck)
            {
                // An idle check that receives activity returns to NotClosed and its idle timer is
                // hidden. orderCheck must not be null when fillOrderCheck is true, because Status
                // is read here without a check.
                if (orderCheck.Status == Status.Idle)
                {
                    orderCheck.Status = Status.NotClosed;
                    orderCheck.TimeIdleVisible = false;
                }

                // Only a check with no record yet gets a new OrderCheckId, company and point of
                // sale. A check already in any other status keeps the ones it has, so calling this
                // again does not issue a new id.
                if (orderCheck.Status == Status.NotFound)
                {
                    orderCheck.CompanyId = companyId;
                    // The opening time is the time of the first item in list order when items
                    // exist. A null or empty Items list makes the lifted comparison false, and the
                    // current local time is used instead.
                    orderCheck.OrderCheckOpeningTime = orderCheck.Items?.Count > 0 ? orderCheck.Items.First().OrderCheckItemTime : DateTime.Now;
                    // The id is set before the cart branch below, which copies OrderCheckId into
                    // every rebuilt item.
                    orderCheck.OrderCheckId = Guid.NewGuid();
                    orderCheck.PointOfSaleId = pointOfSaleId;
                    // Opened: Busy, the status this version's map and service give an open check.
                    orderCheck.Status = Status.Busy;
                    // Only group checks carry a table password: an existing one is kept and a
                    // missing or empty one is generated. Every other check gets an empty password.
                    orderCheck.TablePassword = orderCheck.IsGroupCheck
                        ? string.IsNullOrEmpty(orderCheck.TablePassword) ? await GenerateOrderCheckPassword() : orderCheck.TablePassword
                        : "";
                }
            }

            // Runs only with a non-null check and at least one cart line. The null test on
            // orderCheck matters because, with fillOrderCheck false, the method can be handed
            // null. Printers keep only a subset of their fields here, and null printer or note
            // lists stay null.
            if (orderCheck != null && cartModels != null && cartModels.Any())
            {                
                // Every call with a ticket and a non-empty cart replaces the whole item list, so the cart must
                // hold all of the ticket's items, not only new ones; each rebuilt item is reset to
                // NotSent for the kitchen.
                orderCheck.Items = cartModels.Select(n => new OrderCheckItemModel
                {
                    OrderCheckItemId = n.OrderCheckItemId,
                    ItemId = n.ItemId,                    
                    KitchenReferenceId = n.KitchenReferenceId,
                    ProductId = n.ProductId,
                    ComboId = n.ComboId,
                    ComboName = n.ComboName,
                    Observation = n.Observation,
                    OwnerProductId = n.OwnerProductId,
                    Quantity = n.Quantity,
                    SellValue = n.SellValue,
                    CostValue = n.CostValue,
                    TotalValue = n.TotalValue,
                    IsCombo = n.IsCombo,
                    IsComposition = n.IsComposition,
                    IsActive = !n.IsCanceled,
                    IsCanceled = n.IsCanceled,
                    CancelationJustification = n.CancelationJustification,
                    CancelationTime = n.CancelationTime,
                    ClientName = n.ClientName,
                    SellerCode = n.SellerCode,
                    TransferData = n.TransferData,
                    MarketingClassificationId = n.MarketingClassificationId,
                    OrderCheckId = orderCheck.OrderCheckId,
                    ProductBarCode = n.MainBarcode,
                    ProductShortName = n.ProductName,
                    SellerLogin = string.IsNullOrEmpty(n.SellerLogin) ? sellerLogin : n.SellerLogin,
                    OrderCheckIndex = n.IndexOrder,
                    OrderCheckItemTime = n.OrderCheckItemTime,
                    KichenStatus = KichenStatus.NotSent,
                    PrintOut = n.PrintOut,
                    ProductIsCompositionMember = n.ProductIsCompositionMember,
                    CompositionMembers = n.CompositionMembers,
                    ProductCompositionMembers = n.ProductCompositionMembers,
                    ProductUnityAcronym = n.ProductUnitAcronym,
                    NcmCode = n.NcmCode,
                    ProductFiscalRule = n.ProductFiscalRule,
                    CestCode = n.CestCode,
                    NcmMunicipalTax = n.NcmMunicipalTax,
                    NcmStateTax = n.NcmStateTax,
                    NcmFederalTax = n.NcmFederalTax,
                    NcmImportTax = n.NcmImportTax,
                    ApplyServiceCharge = n.ApplyServiceCharge.GetValueOrDefault(),
                    IsSplitOnSale = n.IsSplitOnSale,
                    Printers = n.Printers?.Select(p => new ProductPrinter
                    {
                        PrinterName = p.PrinterName,
                        Id = p.Id,
                        OrderOriginName = p.OrderOriginName,
                        PrinterId = p.PrinterId,
                        IpAddress = p.IpAddress,
                        MonitorCode = p.MonitorCode,
                        Port = p.Port,
                        PrinterModelIsPanel = p.PrinterModelIsPanel,
                        PrinterModelName = p.PrinterModelName,
                        PrinterTypeName = p.PrinterTypeName,
                        WindowsPrinterName = p.WindowsPrinterName,
                        PrintIndividual = p.PrintIndividual
                    }).ToList(),
                    ProductNotes = n.ProductNotes?.Select(r => new ProductNote
                    {
                        Id = r.Id,
                        IsRequired = r.IsRequired,
                        ProductNoteId = r.ProductNoteId,
                        ProductNoteName = r.ProductNoteName,
                        ProductNoteType = r.ProductNoteType,
                    }).ToList()
                }).ToList();

                // This pass writes to the cart entries, not to the items built above, which were
                // already copied from the cart. Each cart entry gets the product's fiscal rule,
                // NCM and CEST codes, tax rates and cost. Every entry is tagged with this check's
                // code and group flag, whether or not its product was found.
                foreach (var item in cartModels)
                {
                    // The first product with a matching Id is used; with no match, the cart line
                    // keeps its own fiscal values.
                    var cProduct = products.FirstOrDefault(n => n.Id == item.ProductId);
                    if(cProduct != null)
                    {
                        item.ProductFiscalRule = cProduct.MainFiscalRule;
                        item.NcmCode = cProduct.NcmCode;
                        item.CestCode = cProduct.CestCode;
                        item.NcmFederalTax = cProduct.NcmFederalTax;
                        item.NcmImportTax = cProduct.NcmImportTax;
                        item.NcmMunicipalTax = cProduct.NcmMunicipalTax;
                        item.NcmStateTax = cProduct.NcmStateTax;
                        // MainPrice is optional; when it is null, the cart line's cost becomes
                        // null rather than keeping its previous value.
                        item.CostValue = cProduct.MainPrice?.Cost;
                    }

                    item.IsOrderCheckItem = true;
                    item.OrderCheckCode = orderCheck.OrderCheckCode;
                    item.OrderCheckIsGroup = orderCheck.IsGroupCheck;
                }
                // Items was just rebuilt from a non-empty cart, so the time of the last cart line
                // in list order is used. The fallback to the opening time only applies if Items is
                // empty.
                orderCheck.LastItemTime = orderCheck.Items?.Count > 0 ? orderCheck.Items.Last().OrderCheckItemTime : orderCheck.OrderCheckOpeningTime;
            }
            else if(orderCheck?.Items != null && orderCheck.Items.Any())
            {
                foreach(var orderItem in orderCheck.Items)
                {
                    var cProduct = products.FirstOrDefault(n => n.Id == orderItem.ProductId);
                    if (cProduct != null)
                    {
                        orderItem.ProductFiscalRule = cProduct.MainFiscalRule;
                        orderItem.NcmCode = cProduct.NcmCode;
                        orderItem.CestCode = cProduct.CestCode;
                        orderItem.NcmFederalTax = cProduct.NcmFederalTax;
                        orderItem.NcmImportTax = cProduct.NcmImportTax;
                        orderItem.NcmMunicipalTax = cProduct.NcmMunicipalTax;
                        orderItem.NcmStateTax = cProduct.NcmStateTax;
                    }
                }
                    
                // Items is non-empty here, so LastItemTime becomes the time of the last item in
                // list order, which need not be the latest time.
                orderCheck.LastItemTime = orderCheck.Items?.Count > 0 ? orderCheck.Items.Last().OrderCheckItemTime : orderCheck.OrderCheckOpeningTime;
            }

            // Cancelling comes after filling, so a check opened as Busy in the same call ends as
            // Canceled. It is also marked Historic, with a fixed justification text and the
            // current local time.
            if (cancel && orderCheck != null)
            {
                orderCheck.CancellationJustification = "cancelando";
                orderCheck.CancellationTime = DateTime.Now;
                orderCheck.Historic = true;
                orderCheck.Status = Status.Canceled;
            }

            // The instance passed in is returned, so a caller holding the same reference already
            // sees every change.
            return orderCheck;
        }

        /// <summary>
        /// Loads the movement items of one or several checks from the data service and turns them
        /// into cart lines. Without isMultiple, or with isMultiple but no orderChecksSelected, only
        /// currentOrderCheck is loaded. With a selection, each selected check is loaded in turn and
        /// all lines go into one list. Any failed load returns at once with ResultOk false and an
        /// empty list, dropping lines already gathered.
        /// </summary>
        public async Task<CartFillModel> FillCurrentOrderCheckItems(List<OrderCheckModel> currentOrderChecks, OrderCheckModel currentOrderCheck, string sellerLogin, List<ProductModel> currentProducts, bool isMultiple, string apiAddress, bool localService, bool isEasyChoppEnabled, CustomObservableCollection<OrderCheckModel> orderChecksSelected = null)
        {
            // Starts empty. Every path below either fills it or returns it with ResultOk false.
            var cartFillModel = new CartFillModel();

            // isMultiple alone does not load several checks; orderChecksSelected must also be
            // given, as the else branch shows.
            if (!isMultiple)
            {
                // The lookup is by OrderCheckCode, not OrderCheckId, and a check with no company
                // id is looked up with company 0.
                var currentMovement = await _orderCheckDataService.GetOrderCheckMovementItems(currentOrderCheck.OrderCheckCode, apiAddress, localService, currentOrderCheck.CompanyId.GetValueOrDefault(), isEasyChoppEnabled);
                if (currentMovement.ResultOk)
                {
                    // Each line's header and code come from the check in currentOrderChecks whose
                    // OrderCheckId matches, or 0 when none does. PrintOut is reset to false, and
                    // canceled lines get a different status colour. A null OrderItems gives a null
                    // list, which the Count test below treats as empty.
                    var cartItems = currentMovement.OrderItems?.Select(n => new CartModel
                    {
                        OrderCheckHeaderList = "(Comanda: " + (currentOrderChecks.FirstOrDefault(o => o.OrderCheckId == n.OrderCheckId)?.OrderCheckCode ?? 0) + ")",
                        OrderCheckCode = currentOrderChecks.FirstOrDefault(o => o.OrderCheckId == n.OrderCheckId)?.OrderCheckCode ?? 0,
						OrderCheckItemId = n.OrderCheckItemId,
                        ItemId = n.ItemId,
                        ProductId = n.ProductId,
                        ComboId = n.ComboId,
                        ComboName = n.ComboName,
                        Observation = n.Observation,
                        OwnerProductId = n.OwnerProductId,
                        Quantity = n.Quantity,
                        SellValue = n.SellValue,
                        TotalValue = n.TotalValue,
                        IsCombo = n.IsCombo,
                        IsComposition = n.IsComposition,
                        IsActive = !n.IsCanceled,
                        IsCanceled = n.IsCanceled,
                        CancelationJustification = n.CancelationJustification,
                        CancelationTime = n.CancelationTime,
                        ClientName = n.ClientName,
                        PrintOut = false,
                        SellerCode = n.SellerCode,
                        TransferData = n.TransferData,
                        OrderCheckItemTime = n.OrderCheckItemTime,
                        StatusColor = n.IsCanceled ? "#de1e25" : "#FF303030",
                        SellerLogin = string.IsNullOrEmpty(n.SellerLogin) ? sellerLogin : n.SellerLogin,
                        IndexOrder = n.OrderCheckIndex,
                        IsOrderCheckItem = true,
                        ProductIsCompositionMember = n.ProductIsCompositionMember,
                        CompositionMembers = n.CompositionMembers,
                        ProductCompositionMembers = n.ProductCompositionMembers,
                        KitchenReferenceId = n.KitchenReferenceId,
                        NcmCode = n.NcmCode,
                        MarketingClassificationId = n.MarketingClassificationId,
                        CostValue = n.CostValue,
                        ProductFiscalRule = n.ProductFiscalRule,
                        CestCode = n.CestCode,
                        NcmMunicipalTax = n.NcmMunicipalTax,
                        NcmStateTax = n.NcmStateTax,
                        NcmFederalTax = n.NcmFederalTax,
                        NcmImportTax = n.NcmImportTax,
                        ApplyServiceCharge = n.ApplyServiceCharge,
                        IsSplitOnSale = n.IsSplitOnSale,
                        MainBarcode = n.ProductBarCode,
                        ProductName = n.ProductShortName,
                        ProductUnitAcronym = n.ProductUnityAcronym,
                        Printers = n.Printers?.Select(p => new ProductPrinter
                        {
                            Id = p.Id,
                            InitCommand = p.InitCommand,
                            IpAddress = p.IpAddress,
                            MonitorCode = p.MonitorCode,
                            OrderOriginId = p.OrderOriginId,
                            OrderOriginName = p.OrderOriginName,
                            Port = p.Port,
                            PortSpeed = p.PortSpeed,
                            PrinterId = p.PrinterId,
                            PrinterModelId = p.PrinterModelId,
                            PrinterModelIsPanel = p.PrinterModelIsPanel,
                            PrinterModelName = p.PrinterModelName,
                            PrinterName = p.PrinterName,
                            PrinterTypeId = p.PrinterTypeId,
                            PrinterTypeName = p.PrinterTypeName,
                            WindowsPrinterName = p.WindowsPrinterName,
                            PrintIndividual = p.PrintIndividual
                        }).ToList(),
                        ProductNotes = n.ProductNotes?.Select(r => new ProductNote
                        {
                            Id = r.Id,
                            IsRequired = r.IsRequired,
                            ProductNoteId = r.ProductNoteId,
                            ProductNoteName = r.ProductNoteName,
                            ProductNoteType = r.ProductNoteType,
                        }).ToList()
                    }).ToList();

                    // A successful load always yields a new list, empty when the movement had no
                    // items, so callers can iterate without a null check.
                    cartFillModel.ResultOk = true;
                    cartFillModel.ListCartModel = new List<CartModel>();
                    if (cartItems?.Count > 0)
                    {
                        // Duplicates by OrderCheckItemId are collapsed through the validator
                        // before the lines are copied into the result; a null result from it adds
                        // nothing.
                        var cartItemDistinct = _distinctPropertyValidator.DistinctBy(cartItems, n => n.OrderCheckItemId);
                        cartItemDistinct?.ToList().ForEach(cartFillModel.ListCartModel.Add);
                    }
                }
                else
                {
                    // A failed read returns no lines at all.
                    cartFillModel.ResultOk = false;
                    cartFillModel.ListCartModel = new List<CartModel>();
                    return cartFillModel;
                }
            }
            else
            {
                if(orderChecksSelected != null)
                {
                    // A fresh model for the multi-check load. The success path never replaces its
                    // ListCartModel, so lines from each check are appended to the same list.
                    cartFillModel = new CartFillModel();

                    // Checks are read one after another, in selection order. With an empty
                    // selection no read happens, and this method never sets ResultOk.
                    foreach (var order in orderChecksSelected)
                    {
                        var currentMovement = await _orderCheckDataService.GetOrderCheckMovementItems(order.OrderCheckCode, apiAddress, localService, order.CompanyId.GetValueOrDefault(), isEasyChoppEnabled);
                        if (currentMovement.ResultOk)
                        {
                            // Here the header and OrderCheckCode come straight from the selected
                            // check, since every line of this movement belongs to it.
                            var cartItems = currentMovement.OrderItems?.Select(n => new CartModel
                            {
                                OrderCheckHeaderList = "(Comanda: " + order.OrderCheckCode + ")",
                                OrderCheckCode = order.OrderCheckCode,
                                OrderCheckItemId = n.OrderCheckItemId,
                                KitchenReferenceId = n.KitchenReferenceId,
                                ItemId = n.ItemId,
                                ProductId = n.ProductId,
                                ComboId = n.ComboId,
                                ComboName = n.ComboName,
                                Observation = n.Observation,
                                OwnerProductId = n.OwnerProductId,
                                Quantity = n.Quantity,
                                SellValue = n.SellValue,
                                TotalValue = n.TotalValue,
                                IsCombo = n.IsCombo,
                                IsComposition = n.IsComposition,
                                IsActive = !n.IsCanceled,
                                IsCanceled = n.IsCanceled,
                                CancelationJustification = n.CancelationJustification,
                                CancelationTime = n.CancelationTime,
                                ClientName = n.ClientName,
                                PrintOut = false,
                                SellerCode = n.SellerCode,
                                TransferData = n.TransferData,
                                OrderCheckItemTime = n.OrderCheckItemTime,
                                StatusColor = n.IsCanceled ? "#de1e25" : "#FF303030",
                                SellerLogin = string.IsNullOrEmpty(n.SellerLogin) ? sellerLogin : n.SellerLogin,
                                IndexOrder = n.OrderCheckIndex,
                                IsOrderCheckItem = true,
                                ProductIsCompositionMember = n.ProductIsCompositionMember,
                                CompositionMembers = n.CompositionMembers,
                                ProductCompositionMembers = n.ProductCompositionMembers,
                                NcmCode = n.NcmCode,
                                MarketingClassificationId = n.MarketingClassificationId,
                                CostValue = n.CostValue,
                                ProductFiscalRule = n.ProductFiscalRule,
                                CestCode = n.CestCode,
                                NcmMunicipalTax = n.NcmMunicipalTax,
                                NcmStateTax = n.NcmStateTax,
                                NcmFederalTax = n.NcmFederalTax,
                                NcmImportTax = n.NcmImportTax,
                                ApplyServiceCharge = n.ApplyServiceCharge,
                                IsSplitOnSale = n.IsSplitOnSale,
                                MainBarcode = n.ProductBarCode,
                                ProductName = n.ProductShortName,
                                ProductUnitAcronym = n.ProductUnityAcronym,
                                Printers = n.Printers?.Select(p => new ProductPrinter
                                {
                                    Id = p.Id,
                                    InitCommand = p.InitCommand,
                                    IpAddress = p.IpAddress,
                                    MonitorCode = p.MonitorCode,
                                    OrderOriginId = p.OrderOriginId,
                                    OrderOriginName = p.OrderOriginName,
                                    Port = p.Port,
                                    PortSpeed = p.PortSpeed,
                                    PrinterId = p.PrinterId,
                                    PrinterModelId = p.PrinterModelId,
                                    PrinterModelIsPanel = p.PrinterModelIsPanel,
                                    PrinterModelName = p.PrinterModelName,
                                    PrinterName = p.PrinterName,
                                    PrinterTypeId = p.PrinterTypeId,
                                    PrinterTypeName = p.PrinterTypeName,
                                    WindowsPrinterName = p.WindowsPrinterName,
                                    PrintIndividual = p.PrintIndividual
                                }).ToList(),
                                ProductNotes = n.ProductNotes?.Select(r => new ProductNote
                                {
                                    Id = r.Id,
                                    IsRequired = r.IsRequired,
                                    ProductNoteId = r.ProductNoteId,
                                    ProductNoteName = r.ProductNoteName,
                                    ProductNoteType = r.ProductNoteType,
                                }).ToList()
                            }).ToList();

                            cartFillModel.ResultOk = true;
                            // Duplicates are removed within each check only. Two checks that
                            // return the same OrderCheckItemId each add a line.
                            if (cartItems?.Count > 0)
                            {
                                var cartItemDistinct = _distinctPropertyValidator.DistinctBy(cartItems, n => n.OrderCheckItemId);
                                cartItemDistinct?.ToList().ForEach(cartFillModel.ListCartModel.Add);
                            }
                            
                        }
                        else
                        {
                            // One failing check fails the whole multi-check load, so lines already
                            // gathered from earlier checks are dropped.
                            cartFillModel.ResultOk = false;
                            cartFillModel.ListCartModel = new List<CartModel>();
                            return cartFillModel;
                        }
                    }
                }
                else
                {
                    // With isMultiple but no selection, only currentOrderCheck is read, and its
                    // lines get neither a header nor an OrderCheckCode.
                    var currentMovement = await _orderCheckDataService.GetOrderCheckMovementItems(currentOrderCheck.OrderCheckCode, apiAddress, localService, currentOrderCheck.CompanyId.GetValueOrDefault(), isEasyChoppEnabled);
                    if (currentMovement.ResultOk)
                    {
                        // Set before the items are checked, so a movement with no items still
                        // returns a successful empty list.
                        cartFillModel.ListCartModel = new List<CartModel>();
                        cartFillModel.ResultOk = true;

                        if (currentMovement.OrderItems != null && currentMovement.OrderItems?.Count() > 0)
                        {
                            var cartItems = currentMovement.OrderItems?.Select(n => new CartModel
                            {
                                OrderCheckItemId = n.OrderCheckItemId,
                                ItemId = n.ItemId,
                                KitchenReferenceId = n.KitchenReferenceId,
                                ProductId = n.ProductId,
                                ComboId = n.ComboId,
                                ComboName = n.ComboName,
                                Observation = n.Observation,
                                OwnerProductId = n.OwnerProductId,
                                Quantity = n.Quantity,
                                SellValue = n.SellValue,
                                TotalValue = n.TotalValue,
                                IsCombo = n.IsCombo,
                                IsComposition = n.IsComposition,
                                IsActive = !n.IsCanceled,
                                IsCanceled = n.IsCanceled,
                                CancelationJustification = n.CancelationJustification,
                                CancelationTime = n.CancelationTime,
                                ClientName = n.ClientName,
                                PrintOut = false,
                                SellerCode = n.SellerCode,
                                TransferData = n.TransferData,
                                OrderCheckItemTime = n.OrderCheckItemTime,
                                StatusColor = n.IsCanceled ? "#de1e25" : "#FF303030",
                                SellerLogin = string.IsNullOrEmpty(n.SellerLogin) ? sellerLogin : n.SellerLogin,
                                IndexOrder = n.OrderCheckIndex,
                                IsOrderCheckItem = true,
                                ProductIsCompositionMember = n.ProductIsCompositionMember,
                                CompositionMembers = n.CompositionMembers,
                                ProductCompositionMembers = n.ProductCompositionMembers,
                                NcmCode = n.NcmCode,
                                MarketingClassificationId = n.MarketingClassificationId,
                                CostValue = n.CostValue,
                                ProductFiscalRule = n.ProductFiscalRule,
                                CestCode = n.CestCode,
                                NcmMunicipalTax = n.NcmMunicipalTax,
                                NcmStateTax = n.NcmStateTax,
                                NcmFederalTax = n.NcmFederalTax,
                                NcmImportTax = n.NcmImportTax,
                                ApplyServiceCharge = n.ApplyServiceCharge,
                                IsSplitOnSale = n.IsSplitOnSale,
                                MainBarcode = n.ProductBarCode,
                                ProductName = n.ProductShortName,
                                ProductUnitAcronym = n.ProductUnityAcronym,
                                Printers = n.Printers?.Select(p => new ProductPrinter
                                {
                                    Id = p.Id,
                                    InitCommand = p.InitCommand,
                                    IpAddress = p.IpAddress,
                                    MonitorCode = p.MonitorCode,
                                    OrderOriginId = p.OrderOriginId,
                                    OrderOriginName = p.OrderOriginName,
                                    Port = p.Port,
                                    PortSpeed = p.PortSpeed,
                                    PrinterId = p.PrinterId,
                                    PrinterModelId = p.PrinterModelId,
                                    PrinterModelIsPanel = p.PrinterModelIsPanel,
                                    PrinterModelName = p.PrinterModelName,
                                    PrinterName = p.PrinterName,
                                    PrinterTypeId = p.PrinterTypeId,
                                    PrinterTypeName = p.PrinterTypeName,
                                    WindowsPrinterName = p.WindowsPrinterName,
                                    PrintIndividual = p.PrintIndividual
                                }).ToList(),
                                ProductNotes = n.ProductNotes?.Select(r => new ProductNote
                                {
                                    Id = r.Id,
                                    IsRequired = r.IsRequired,
                                    ProductNoteId = r.ProductNoteId,
                                    ProductNoteName = r.ProductNoteName,
                                    ProductNoteType = r.ProductNoteType,
                                }).ToList()
                            }).ToList();

                            var cartItemDistinct = _distinctPropertyValidator.DistinctBy(cartItems, n => n.OrderCheckItemId);
                            cartItemDistinct?.ToList().ForEach(cartFillModel.ListCartModel.Add);
                        }
                    }
                    else
                    {
                        cartFillModel.ResultOk = false;
                        cartFillModel.ListCartModel = new List<CartModel>();
                        return cartFillModel;
                    }
                }
            }

            // Reached only when every read that was made succeeded.
            return cartFillModel;
        }

        /// <summary>
        /// Reads one check by its code and sets ResultOk to true on the returned model, whatever
        /// the data service put in it.
        /// </summary>
        public async Task<OrderCheckModel> GetOrderCheckMovement(int orderCheckCode, string apiAddress, bool localService)
        {
            var request = await _orderCheckDataService.GetOrderCheckMovement(orderCheckCode, apiAddress, localService);
            request.ResultOk = true;
            return request;
        }

        /// <summary>
        /// Forwards to the data service and returns its result as it comes back.
        /// </summary>
        public async Task<IEnumerable<OrderCheckModel>> GetOrderCheckMovements(string apiAddress, bool localService, int companyId, bool isEasyChoppEnabled)
        {
            return await _orderCheckDataService.GetOrderCheckMovements(apiAddress, localService, companyId, isEasyChoppEnabled);
        }

        /// <summary>
        /// Forwards the check register read for a company to the data service unchanged.
        /// </summary>
        public async Task<IEnumerable<OrderCheckRegisterModel>> GetOrderCheckRegister(int companyId, string apiAddress, bool localService, bool isEasyChoppEnabled)
        {
            return await _orderCheckDataService.GetOrderCheckRegister(companyId, apiAddress, localService, isEasyChoppEnabled);
        }

        /// <summary>
        /// Every save from this class goes through here with IsPosRequest set. isTransfer is
        /// written to IsItemsTransfer, overwriting that flag on the request object the caller
        /// passed in.
        /// </summary>
        public async Task<bool> SaveOrderCheck(OrderCheckRequestModel orderCheckModel, string apiAddress, bool localService, bool isTransfer)
        {
            orderCheckModel.IsItemsTransfer = isTransfer;
            orderCheckModel.IsPosRequest = true;

            return await _orderCheckDataService.SaveOrderCheck(orderCheckModel, apiAddress, localService);
        }

        /// <summary>
        /// Moves a check from table tableOld to the table in its own TableNumber. The old table is
        /// read, the moved check's code is taken out of its linked codes, and its totals are
        /// reduced by the moved check's totals. If no linked codes remain, the old table is reset
        /// to NotFound with zero totals and no password. The old table is saved first, and the
        /// moved check only when that save succeeds.
        /// </summary>
        public async Task<bool> SaveTransferOrderCheckTable(OrderCheckRequestModel orderCheckRequest, int tableOld, string apiAddress, bool localService)
        {
            // Reads the table the check is leaving, using tableOld as its code.
            var order = await _orderCheckDataService.GetOrderCheckMovement(tableOld, apiAddress, localService);

            // The totals below are reduced whether or not the code was found in the list.
            order.OrderCheckCodesLinked?.Remove(orderCheckRequest.OrderCheck.OrderCheckCode);
            // Example: an old table with a total of 100 that loses a check worth 40 is left at 60.
            // If that was its last linked code, both totals are then set to 0 below.
            order.TotalValue -= orderCheckRequest.OrderCheck.TotalValue;
            order.SubTotalValue -= orderCheckRequest.OrderCheck.SubTotalValue;

            // A null linked-code list makes the lifted comparison false, so the old table is not
            // reset in that case.
            if (order.OrderCheckCodesLinked?.Count < 1)
            {
                order.Status = Status.NotFound;
                order.TotalValue = 0;
                order.SubTotalValue = 0;
                order.TablePassword = "";
            }

            // The destination table is read only for its password, so the moved check carries the
            // destination's existing password, or a newly generated one when there is none. A
            // missing TableNumber reads table 0.
            var orderCheckOld = await _orderCheckDataService.GetOrderCheckMovement(orderCheckRequest.OrderCheck.TableNumber ?? 0, apiAddress, localService);
            orderCheckRequest.OrderCheck.TablePassword = string.IsNullOrEmpty(orderCheckOld.TablePassword) ? await GenerateOrderCheckPassword() : orderCheckOld.TablePassword;
            // The old table's request carries no new items, PrintOut false and the last two flags
            // false. Printer, origin name, trading name, POS code and UseTicketGate are taken from
            // the moved check's request.
            var oldOrderCheckRequest = FillOrderCheckRequest(order, null, orderCheckRequest.Printer, orderCheckRequest.OringinName, orderCheckRequest.TradingName, orderCheckRequest.PosCode, orderCheckRequest.TradingName, false, orderCheckRequest.UseTicketGate, false, false);
            var transferResult = await SaveOrderCheck(oldOrderCheckRequest, apiAddress, localService, true);

            // If the old table's save fails, the moved check is not saved and false is returned.
            // If the second save fails, the old table's change has already been sent.
            if (transferResult)
            {
                // The moved check is also sent as a transfer, carrying the password set on it
                // above.
                transferResult = await SaveOrderCheck(orderCheckRequest, apiAddress, localService, true);
            }

            return transferResult;
        }

        public async Task<bool> SaveOrderCheckHistoric(OrderCheckListRequestModel orderCheckListRequest, string apiAddress, bool localService)
        {
            // Forwards the history save to the data service and returns its result.
            return await _orderCheckDataService.SaveOrderCheckHistoric(orderCheckListRequest, apiAddress, localService);
        }

        public async Task<bool> SaveOrderCheckPaymentList(OrderCheckListRequestModel orderCheckListRequest, string apiAddress, bool localService)
        {
            // Forwards the payment list save to the data service and returns its result.
            return await _orderCheckDataService.SaveOrderCheckPaymentList(orderCheckListRequest, apiAddress, localService);
        }

        /// <summary>
        /// Forwards a status change. LockOrUnlockOrderChecks calls it once per code.
        /// </summary>
        public async Task<bool> SaveOrderCheckStatus(OrderCheckStatusRequestModel orderCheckStatusRequest, string apiAddress, bool localService)
        {
            return await _orderCheckDataService.SaveOrderCheckStatus(orderCheckStatusRequest, apiAddress, localService);
        }

        /// <summary>
        /// For each code, sends a status request with Status.Available, IsBlocked false and no
        /// ticket gate, always with localService false. The &amp;= operator on bool does not
        /// short-circuit, so every code is still sent after a failure, and the result is true only
        /// if every save returned true. A null or empty list sends nothing and returns true.
        /// </summary>
        public async Task<bool> LockOrUnlockOrderChecks(List<int> orderCheckCodes, string apiAddress)
        {
            var result = true;
            foreach (var code in orderCheckCodes ?? new List<int>())
                result &= await SaveOrderCheckStatus(FillOrderCheckStatusRequest(code, Status.Available, false, false), apiAddress, false);
            return result;
        }

        /// <summary>
        /// Collects the checks linked to a customer's cards. Cards with a null or non-positive
        /// OrderCheckNumber are skipped, each remaining number is read one at a time, and null
        /// results are left out. A number on two cards is read and added twice, and a null customer
        /// or card list gives an empty list.
        /// </summary>
        public async Task<List<OrderCheckModel>> FillOrderCheckMapConsumer(CustomerModel customer, string apiAddress, bool localService)
        {
            var orderChecks = new List<OrderCheckModel>();
            foreach (var code in customer?.Cards?.Where(n => n.OrderCheckNumber > 0).Select(n => n.OrderCheckNumber.GetValueOrDefault()) ?? Enumerable.Empty<int>())
            {
                var orderCheck = await GetOrderCheckMovement(code, apiAddress, localService);
                if (orderCheck != null)
                    orderChecks.Add(orderCheck);
            }
            return orderChecks;
        }

        /// <summary>
        /// Opens a check on save, creating an empty OrderCheck when the request has none. The
        /// password parameter is used when given; otherwise one is generated. PointOfSaleId is
        /// overwritten whatever the status.
        /// </summary>
        public async Task<bool> SaveOrderCheckOpen(OrderCheckRequestModel orderCheckRequest, int companyId, Guid pointOfSaleId, string apiAddress, string password, bool localService)
        {
            if (orderCheckRequest.OrderCheck == null)
                orderCheckRequest.OrderCheck = new OrderCheckModel();

            // Only a NotFound check is set up as new: current company, the current local time as
            // both opening and last item time, a new id, not blocked, not historic and Busy.
            // Checks in any other status keep their id, times and password.
            if (orderCheckRequest.OrderCheck.Status == Status.NotFound)
            {
                orderCheckRequest.OrderCheck.CompanyId = companyId;
                orderCheckRequest.OrderCheck.OrderCheckOpeningTime = DateTime.Now;
                orderCheckRequest.OrderCheck.LastItemTime = DateTime.Now;
                orderCheckRequest.OrderCheck.OrderCheckId = Guid.NewGuid();
                orderCheckRequest.OrderCheck.IsBlocked = false;
                orderCheckRequest.OrderCheck.Historic = false;
                orderCheckRequest.OrderCheck.Status = Status.Busy;
                orderCheckRequest.OrderCheck.TablePassword = string.IsNullOrEmpty(password) ? await GenerateOrderCheckPassword() : password;
            }

            orderCheckRequest.OrderCheck.PointOfSaleId = pointOfSaleId;

            return await _orderCheckDataService.SaveOrderCheck(orderCheckRequest, apiAddress, localService);
        }
        
        #region Fill Calculation

        /// <summary>
        /// Draws four bytes from the cryptographic random generator, reads them as an unsigned
        /// 32-bit value and maps it into 1000 to 9998: the remainder modulo 8999 is 0 to 8998, and
        /// 1000 is added. Example: a raw value of 9000 leaves 1 and gives 1001. The digits are then
        /// encrypted through the validator, and an already finished task is returned, so nothing
        /// runs asynchronously.
        /// </summary>
        public Task<string> GenerateOrderCheckPassword()
        {
            var bytes = new byte[4];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }
            var value = (int)(BitConverter.ToUInt32(bytes, 0) % 8999) + 1000;

            return Task.FromResult(_encryptionValidator.EncryptString($"{value}"));
        }

        /// <summary>
        /// The flags come in IOrderCheckService's order (printOut first), the order the cart passes them in.
        /// </summary>
        public OrderCheckListRequestModel FillOrderCheckListRequest(OrderCheckModel orderCheck, List<int> orderChecksCodeLinked, PrinterModel printer, string tradingName, string companyDocument, string posCode, string sellerLogin, string sellerName, List<ServiceChargeModel> serviceCharges, bool printOut, bool useTicketGate, bool isEasyChoppEnabled, bool isPosPaidEasyChoppEnabled)
        {
            // Only packs the arguments into a request; nothing is checked or defaulted, and the
            // flags land on their same-named properties.
            var orderCheckRequest = new OrderCheckListRequestModel()
            {
                TradingName = tradingName,
                CompanyDocument = companyDocument,
                Printer = printer,
                SellerLogin = sellerLogin,
                SellerName = sellerName,
                PosCode = posCode,
                OrderCheck = orderCheck,
                OrderChecksCodeLinked = orderChecksCodeLinked,
                ServiceCharges = serviceCharges,
                PrintOut = printOut,
                UseTicketGate = useTicketGate,
                IsEasyChoppTransaction = isEasyChoppEnabled,
                IsPosPaidEasyChoppEnabled = isPosPaidEasyChoppEnabled
            };

            return orderCheckRequest;
        }

        public OrderCheckRequestModel FillOrderCheckRequest(OrderCheckModel orderCheck, IEnumerable<OrderCheckItemModel> newItems, PrinterModel printer, string originPrinterName, string tradingName, string posCode, string sellerLogin, bool printOut, bool useTicketGate, bool isEasyChoppEnabled, bool isPosPaidEasyChoppEnabled)
        {
            // sellerLogin is stored as CreatedBy and originPrinterName as OringinName. newItems
            // may be null, as SaveTransferOrderCheckTable passes it.
            var orderCheckRequest = new OrderCheckRequestModel()
            {
                Printer = printer,
                NewItems = newItems,
                OrderCheck = orderCheck,
                OringinName = originPrinterName,
                TradingName = tradingName,
                PosCode = posCode,
                CreatedBy = sellerLogin,
                PrintOut = printOut,
                UseTicketGate = useTicketGate,
                IsEasyChoppTransaction = isEasyChoppEnabled,
                IsPosPaidEasyChoppEnabled = isPosPaidEasyChoppEnabled
            };

            return orderCheckRequest;
        }

        public OrderCheckStatusRequestModel FillOrderCheckStatusRequest(int orderCheckCode, Status status, bool isBlocked, bool useTicketGate)
        {
            // Builds the request that SaveOrderCheckStatus sends; LockOrUnlockOrderChecks uses it
            // with Available and not blocked.
            var orderCheckStatusRequest = new OrderCheckStatusRequestModel()
            {
                Status = status,
                OrderCheckCode = orderCheckCode,
                IsBlocked = isBlocked,
                UseTicketGate = useTicketGate
            };

            return orderCheckStatusRequest;
        }

        /// <summary>
        /// Returns true when the limit is released or not set (zero or negative). Otherwise the
        /// running total plus the new value must not exceed the limit, and equality passes.
        /// Example: with limit 100 and total 80, a value of 20 gives 100 and passes, while 25 gives
        /// 105 and fails.
        /// </summary>
        public bool CheckLimit(double value, bool limitReleased, double totalValue, double limitValue)
        {
            if (limitReleased || limitValue <= 0)
                return true;

            return totalValue + value <= limitValue;
        }

        /// <summary>
        /// Builds items for lines being added to the check with the given id. Each is marked
        /// NotSent for the kitchen with platform name pos, and its seller login falls back to
        /// sellerLogin. Unlike in FillCurrentOrderCheck, the fiscal fields refreshed from products
        /// are written to the built items, not to the cart, and cost comes from the cart line only.
        /// </summary>
        public Task<IEnumerable<OrderCheckItemModel>> FillOrderCheckNewItems(IEnumerable<CartModel> cartItems, List<ProductModel> products, string sellerLogin, Guid orderCheckId)
        {
            var orderItems = new List<OrderCheckItemModel>();
            // An empty cart returns an empty sequence. cartItems itself must not be null, since it
            // is enumerated here.
            var orderItemCartModels = cartItems.ToList();

            if (orderItemCartModels.Any())
            {
                // Printers keep a subset of fields: InitCommand, PortSpeed and the origin, model
                // and type ids are not carried over. Null printer or note lists stay null.
                orderItems = orderItemCartModels.Select(n => new OrderCheckItemModel()
                {
                    OrderCheckItemId = n.OrderCheckItemId,
                    ItemId = n.ItemId,
                    KitchenReferenceId = n.KitchenReferenceId,
                    ProductId = n.ProductId,
                    ComboId = n.ComboId,
                    ComboName = n.ComboName,
                    Observation = n.Observation,
                    OwnerProductId = n.OwnerProductId,
                    Quantity = n.Quantity,
                    SellValue = n.SellValue,
                    CostValue = n.CostValue,
                    TotalValue = n.TotalValue,
                    IsCombo = n.IsCombo,
                    IsComposition = n.IsComposition,
                    IsActive = !n.IsCanceled,
                    IsCanceled = n.IsCanceled,
                    CancelationJustification = n.CancelationJustification,
                    CancelationTime = n.CancelationTime,
                    ClientName = n.ClientName,
                    SellerCode = n.SellerCode,
                    TransferData = n.TransferData,
                    MarketingClassificationId = n.MarketingClassificationId,
                    OrderCheckId = orderCheckId,
                    ProductBarCode = n.MainBarcode,
                    ProductShortName = n.ProductName,
                    SellerLogin = string.IsNullOrEmpty(n.SellerLogin) ? sellerLogin : n.SellerLogin,
                    OrderCheckIndex = n.IndexOrder,
                    OrderCheckItemTime = n.OrderCheckItemTime,
                    KichenStatus = KichenStatus.NotSent,
                    PrintOut = n.PrintOut,
                    ProductIsCompositionMember = n.ProductIsCompositionMember,
                    CompositionMembers = n.CompositionMembers,
                    ProductCompositionMembers = n.ProductCompositionMembers,
                    ProductUnityAcronym = n.ProductUnitAcronym,
                    NcmCode = n.NcmCode,
                    ProductFiscalRule = n.ProductFiscalRule,
                    CestCode = n.CestCode,
                    NcmMunicipalTax = n.NcmMunicipalTax,
                    NcmStateTax = n.NcmStateTax,
                    NcmFederalTax = n.NcmFederalTax,
                    NcmImportTax = n.NcmImportTax,
                    ApplyServiceCharge = n.ApplyServiceCharge.GetValueOrDefault(),
                    IsSplitOnSale = n.IsSplitOnSale,
                    PlatformName = "pos",
                    Printers = n.Printers?.Select(p => new ProductPrinter
                    {
                        PrinterName = p.PrinterName,
                        Id = p.Id,
                        OrderOriginName = p.OrderOriginName,
                        PrinterId = p.PrinterId,
                        IpAddress = p.IpAddress,
                        MonitorCode = p.MonitorCode,
                        Port = p.Port,
                        PrinterModelIsPanel = p.PrinterModelIsPanel,
                        PrinterModelName = p.PrinterModelName,
                        PrinterTypeName = p.PrinterTypeName,
                        WindowsPrinterName = p.WindowsPrinterName,
                        PrintIndividual = p.PrintIndividual
                    }).ToList(),
                    ProductNotes = n.ProductNotes?.Select(r => new ProductNote
                    {
                        Id = r.Id,
                        IsRequired = r.IsRequired,
                        ProductNoteId = r.ProductNoteId,
                        ProductNoteName = r.ProductNoteName,
                        ProductNoteType = r.ProductNoteType,
                    }).ToList()
                }).ToList();

                // A line whose ProductId has no match in products keeps the fiscal values copied
                // from its cart line.
                foreach (var item in orderItems)
                {
                    var cProduct = products.FirstOrDefault(n => n.Id == item.ProductId);
                    if (cProduct != null)
                    {
                        item.ProductFiscalRule = cProduct.MainFiscalRule;
                        item.NcmCode = cProduct.NcmCode;
                        item.CestCode = cProduct.CestCode;
                        item.NcmFederalTax = cProduct.NcmFederalTax;
                        item.NcmImportTax = cProduct.NcmImportTax;
                        item.NcmMunicipalTax = cProduct.NcmMunicipalTax;
                        item.NcmStateTax = cProduct.NcmStateTax;
                    }
                }
            }

            // The list is wrapped in a finished task; nothing is awaited.
            return Task.FromResult(orderItems.AsEnumerable());
        }

        /// <summary>
        /// Refreshes in place the fiscal fields of each cart line from the matching product, plus
        /// its product goal name and service-charge flag, which the other loops do not set. A null
        /// or empty cart does nothing, and lines with no matching product are left as they are.
        /// </summary>
        public void FillClosedOrderCheckItems(List<ProductModel> products, CustomObservableCollection<CartModel> cartItems)
        {
            if (cartItems != null && cartItems.Any())
            {
                foreach (var orderItem in cartItems)
                {
                    var cProduct = products.FirstOrDefault(n => n.Id == orderItem.ProductId);
                    if (cProduct != null)
                    {
                        orderItem.ProductFiscalRule = cProduct.MainFiscalRule;
                        orderItem.NcmCode = cProduct.NcmCode;
                        orderItem.CestCode = cProduct.CestCode;
                        orderItem.NcmFederalTax = cProduct.NcmFederalTax;
                        orderItem.NcmImportTax = cProduct.NcmImportTax;
                        orderItem.NcmMunicipalTax = cProduct.NcmMunicipalTax;
                        orderItem.NcmStateTax = cProduct.NcmStateTax;
                        orderItem.ProductGoalName = cProduct.ProductGoalName;
                        orderItem.ApplyServiceCharge = cProduct.ApplyServiceCharge;
                    }
                }
            }
        }
        #endregion
    }
}
