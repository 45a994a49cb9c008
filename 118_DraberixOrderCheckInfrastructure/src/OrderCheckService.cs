/*
 * Keeps restaurant order checks in the Akavache UserAccount cache and talks to a remote API for
 * check registers, companies and products. Live checks are stored one per key as
 * "OrderCheckMovement_" plus the code padded to five digits, and Save, Delete and the Get methods
 * all build that same key. Closed checks saved as historic are converted into cloud request
 * records and appended to a single rolling list that keeps about five days of entries. Remote
 * reads check connectivity first, and the company and register results are written back to the
 * cache so the local getters can serve them offline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using Fusillade;
using Draberix.OrderCheck.Application.Model;
using Draberix.OrderCheck.Application.RequestModels;
using Draberix.OrderCheck.Application.Services;
using Polly;
using PrinterModel = Draberix.OrderCheck.Application.Model.PrinterModel;

namespace Draberix.OrderCheck.Infrastructure.Services
{
    public class OrderCheckService : IOrderCheckService
    {
        /// <summary>
        /// Source of the API clients. Each has a Background, UserInitiated and Speculative member,
        /// and the register fetch chooses one by Fusillade priority.
        /// </summary>
        private readonly IApiService _apiService;
        /// <summary>
        /// Consulted before every remote call, so that offline calls return null or cached data
        /// instead of trying the network.
        /// </summary>
        private readonly IConnectivityService _connectivityService;

        public OrderCheckService(IConnectivityService connectivityService, IApiService apiService)
        {
            _connectivityService = connectivityService;
            _apiService = apiService;
        }

        /// <summary>
        /// Removes a live check's cache entry. The key is padded like the others, so code 42 clears
        /// "OrderCheckMovement_00042".
        /// </summary>
        public async Task Delete(int orderCheckCode)
        {
            await BlobCache.UserAccount.InvalidateObject<OrderCheckModel>("OrderCheckMovement_" + orderCheckCode.ToString("00000"));
        }

        /// <summary>
        /// Reads one live check, or returns null when it is not cached.
        /// </summary>
        public async Task<OrderCheckModel> GetOrderCheckMovement(int orderCheckCode)
        {
            var cache = BlobCache.UserAccount;
            // Reads the key list first so that a missing check gives null rather than the error
            // Akavache's GetObject raises for an unknown key.
            var caches = await cache.GetAllKeys().FirstOrDefaultAsync();

            if (caches != null && caches.Contains("OrderCheckMovement_" + orderCheckCode.ToString("00000")))
                return await BlobCache.UserAccount.GetObject<OrderCheckModel>("OrderCheckMovement_" +
                    orderCheckCode.ToString("00000")).FirstOrDefaultAsync();

            return null;
        }
        
        /// <summary>
        /// Collects a check's items together with the items of its linked checks. For the main
        /// check, true keeps only composition members and false keeps every item. For linked
        /// checks, false keeps only the items that are not composition members. It returns null
        /// when the main check is not cached or when neither the check nor its links has items.
        /// </summary>
        public async Task<IEnumerable<OrderCheckItemModel>> GetOrderCheckMovementItems(int orderCheckCode, bool compositionMembers)
        {
            var cache = BlobCache.UserAccount;
            var caches = await cache.GetAllKeys().FirstOrDefaultAsync();
            IEnumerable<OrderCheckItemModel> resultList = null;
            OrderCheckModel orderCheckMovement = null;
                
            if (caches != null)
            {
                var cacheList = caches.ToList();
                if (cacheList.Contains("OrderCheckMovement_" + orderCheckCode.ToString("00000")))
                {
                    orderCheckMovement = await BlobCache.UserAccount.GetObject<OrderCheckModel>("OrderCheckMovement_" + orderCheckCode.ToString("00000")).FirstOrDefaultAsync();

                    // An empty or null item list leaves resultList null, and any items from linked
                    // checks then become the whole result.
                    if (orderCheckMovement != null && orderCheckMovement.Items != null && orderCheckMovement.Items.Count() > 0)
                    {
                        resultList = compositionMembers ? orderCheckMovement.Items.Where(n => n.ProductIsCompositionMember).ToList() : orderCheckMovement.Items.ToList();
                    }
                }
                // Linked checks are followed only when the main check was found. They are looked
                // up by code in the same padded key form. A linked code missing from the cache is
                // skipped without error.
                if (orderCheckMovement?.OrderCheckCodesLinked?.Count > 0)
                {
                    foreach (var linkedOrderCode in orderCheckMovement.OrderCheckCodesLinked)
                    {
                        if (cacheList.Contains("OrderCheckMovement_" + linkedOrderCode.ToString("00000")))
                        {
                            var orderCheckMovementLinked = await BlobCache.UserAccount.GetObject<OrderCheckModel>("OrderCheckMovement_" + linkedOrderCode.ToString("00000")).FirstOrDefaultAsync();

                            if (orderCheckMovementLinked != null && orderCheckMovementLinked.Items != null && orderCheckMovementLinked.Items.Count() > 0)
                            {
                                var itemsLinked = compositionMembers ? orderCheckMovementLinked.Items.Where(n => n.ProductIsCompositionMember).ToList() : orderCheckMovementLinked.Items.Where(n => !n.ProductIsCompositionMember).ToList();
                                // Union drops items that compare equal, so an item present in both
                                // the main and a linked check appears once.
                                resultList = resultList?.Union(itemsLinked) ?? itemsLinked;
                            }
                        }
                    }
                }
            }
            // Clears PrintOut on each returned item, so callers get the items with that flag unset
            // whatever was stored in the cache.
            resultList?.ToList().ForEach(x =>
            {
                x.PrintOut = false;
            });
            return resultList;
        }
        

        /// <summary>
        /// Returns the rolling list that Save builds under "OrderCheckErpMovementsHistoric", or
        /// null if nothing has been saved yet. Save and GenerateOrderCheckId both read it through
        /// this method.
        /// </summary>
        public async Task<IEnumerable<OrderCheckCloudRequestModel>> GetOrderCheckMovementsHistoric()
        {
            var cache = BlobCache.UserAccount;
            var caches = await cache.GetAllKeys().FirstOrDefaultAsync();

            if (caches != null && caches.Contains("OrderCheckErpMovementsHistoric"))
                return await BlobCache.UserAccount.GetObject<IEnumerable<OrderCheckCloudRequestModel>>("OrderCheckErpMovementsHistoric").FirstOrDefaultAsync();

            return null;
        }

        /// <summary>
        /// Projects every cached OrderCheckModel into a lighter DTO. The Select is deferred, so the
        /// mapping runs only when the caller enumerates the result.
        /// </summary>
        public async Task<IEnumerable<OrderCheckDto>> GetOrderCheckMovements()
        {
            var cache = BlobCache.UserAccount;
            var orderCheckMovements = await cache.GetAllObjects<OrderCheckModel>();

            return orderCheckMovements.Select(n => new OrderCheckDto
            {
                TablePassword = n.TablePassword,
                TotalValue = n.TotalValue,
                SubTotalValue = n.SubTotalValue,
                OrderCheckCode = n.OrderCheckCode,                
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
                OrderCheckCodesLinked = n.OrderCheckCodesLinked,
                OrderCheckId = n.OrderCheckId,
                Status = n.Status,
                TableNumber = n.TableNumber,
                Observation = n.Observation,
                PosDescription = n.PosDescription,
                CustomerName = n.CustomerName,
                HideInOrderCheckMap = n.HideInOrderCheckMap,
                VisibleInFilterAll = n.VisibleInFilterAll,
            });
        }

        /// <summary>
        /// Returns every cached OrderCheckModel as stored, with no projection or filtering.
        /// </summary>
        public async Task<IEnumerable<OrderCheckModel>> GetOrdersMovements()
        {
            var cache = BlobCache.UserAccount;
            var orderCheckMovements = await cache.GetAllObjects<OrderCheckModel>();

            return orderCheckMovements;
        }

        /// <summary>
        /// Converts a check into the cloud request shape that is used both for the historic list
        /// and for the remote send. Nullable table, limit, couvert and consumption values become 0
        /// when absent. Opening time fills both MovementDate and OrderCheckOpeningDate, and Save
        /// relies on MovementDate for its five-day cutoff. Null reason, item or payment collections
        /// stay null. Every item gets a TransferInfo, with Guid.Empty, 0 and DateTime.MinValue when
        /// the item has no transfer data. Item addition and discount are always sent as 0.
        /// </summary>
        private OrderCheckCloudRequestModel FillErpOrderCheckHistory(OrderCheckModel orderCheck)
        {
            var order = new OrderCheckCloudRequestModel
            {
                Id = orderCheck.OrderCheckId,
                CompanyId = orderCheck.CompanyId,
                PointOfSaleId = orderCheck.PointOfSaleId,
                OrderCheckCode = orderCheck.OrderCheckCode,
                TableNumber = orderCheck.TableNumber.GetValueOrDefault(),
                Status = Convert.ToString(orderCheck.Status),
                LimitValue = orderCheck.LimitValue.GetValueOrDefault(),
                CouvertValue = orderCheck.CouvertValue.GetValueOrDefault(),
                ConsumptionValue = orderCheck.ConsumptionValue.GetValueOrDefault(),
                TotalValue = orderCheck.TotalValue,
                SubTotalValue = orderCheck.SubTotalValue,
                HeadCount = orderCheck.HeadCount,
                TimeOfStay = orderCheck.TimeOfStay,
                LimitReleased = orderCheck.LimitReleased,
                MovementDate = orderCheck.OrderCheckOpeningTime,
                OrderCheckOpeningDate = orderCheck.OrderCheckOpeningTime,
                LastItemTime = orderCheck.LastItemTime,
                CancellationDate = orderCheck.CancellationTime,
                CancellationJustification = orderCheck.CancellationJustification,
                OrderCheckClosingDate = orderCheck.OrderCheckClousingTime,
                IsGroupCheck = orderCheck.IsGroupCheck,
                IsBlocked = orderCheck.IsBlocked,
                CustomerName = orderCheck.CustomerName,
                CardId = orderCheck.CardId,
                OperationReasonsPos = orderCheck.OperationReasons?.Select(o => new OperationReasonPos
                {
                    AllowStockMovement = o.AllowStockMovement,
                    OperationReasonType = o.OperationReasonType,
                    Type = o.Type,
                    Name = o.Name,
                    Code = o.Code,
                    Description = o.Description,
                    Id = o.Id,
                    OperationReasonId = o.OperationReasonId,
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
                Items = orderCheck.Items?.Select(n => new OrderCheckCloudRequestModel.OrderCheckRequestItem
                {
                    Id = n.OrderCheckItemId,
                    ProductId = n.ProductId,
                    ProductBarcode = n.ProductBarCode,
                    MarketingClassificationId = n.MarketingClassificationId,
                    OwnerProductId = n.OwnerProductId,
                    Quantity = n.Quantity,
                    SellValue = n.SellValue,
                    AdditionValue = 0,
                    DiscountValue = 0,
                    TotalValue = n.TotalValue,
                    ProductName = n.ProductShortName,
                    OrderCheckItemDate = n.OrderCheckItemTime,
                    IsCancelled = n.IsCanceled,
                    CancellationJustification = n.CancelationJustification,
                    CancellationDate = n.CancelationTime,
                    Observation = n.Observation,
                    SellerCode = n.SellerCode,
                    SellerLogin = n.SellerLogin,
                    IsCombo = n.IsCombo,
                    IsComposition = n.IsComposition,
                    ComboId = n.ComboId,
                    ComboName = n.ComboName,
                    OrderCheckId = n.OrderCheckId,
                    ClientName = n.ClientName,
                    PlatformName = n.PlatformName,
                    TransferInfo = new OrderCheckCloudRequestModel.OrderCheckRequestItemTransferInfo() 
                    {
                        CollaboratorId = n.TransferData?.SellerCode ?? Guid.Empty,
                        OrderCheckDestinyCode = n.TransferData?.OrderCheckDestinyCode ?? 0,
                        OrderCheckOriginCode = n.TransferData?.OrderCheckOriginCode ?? 0,
                        OrderCheckItemDate = n.TransferData?.TransferTime ?? DateTime.MinValue
                    }
                }).ToList(),
                PaymentForms = orderCheck.Payments?.Select(p => new OrderCheckCloudRequestModel.OrderCheckRequestPaymentForm
                {
                    Id = p.OrderCheckPaymentModelId,
                    OrderCheckId = p.OrderCheckId,
                    PaymentFormId = p.PaymentFormId,
                    PaymentFormGroupName = p.PaymentGroupName,
                    PaymentFormName = p.Name,
                    TotalValue = p.Value,
                    ChangeValue = p.ChangeValue,
                    DiscountValue = p.DiscountValue,
                    AdditionValue = p.AdditionValue,
                    OrderCheckPaymentDate = p.OrderCheckPaymentTime
                    
                }).ToList()
            };
            return order;
        }

        /// <summary>
        /// Returns a company's active check registers, trying the cache and the API.
        /// GetAndFetchLatest emits the cached list first if there is one. It then fetches again
        /// whenever that entry is more than one second old, which in practice is almost every call,
        /// and caches the fetched result under the same key. For company 7 the key is
        /// "OrderCheckRegiters7".
        /// </summary>
        public async Task<IEnumerable<OrderCheckRegisterModel>> GetOrderCheckRegisters(int companyId)
        {
            var cache = BlobCache.UserAccount;
            var fetchOrNot = cache.GetAndFetchLatest("OrderCheckRegiters" + companyId, () => GetRemoteOrderCheckRegisters(Priority.UserInitiated, companyId), 
                offset => DateTimeOffset.Now - offset > new TimeSpan(0, 0, 0, 1));
            
            // LastOrDefaultAsync waits for the fetch to finish, so a fresh list wins over the
            // cached one. When the last value is null, the first emitted value is used as a
            // fallback.
            var result = await fetchOrNot.LastOrDefaultAsync();
            
            if (result == null)
                result = await fetchOrNot.FirstOrDefaultAsync();

            var resultList = result;

            return resultList;
        }
        
        /// <summary>
        /// Fetch routine for GetOrderCheckRegisters. It clears the "OrderCheckMovementsHistoric"
        /// entry and loads any cached registers as the default result. When online it replaces that
        /// result with the API list. When offline it returns the cached list, or null if there is
        /// none.
        /// </summary>
        private async Task<IEnumerable<OrderCheckRegisterModel>> GetRemoteOrderCheckRegisters(Priority priority, int companyId)
        {
            var cache = BlobCache.UserAccount;
            IEnumerable<OrderCheckRegisterModel> resultList = null;
            var caches = await cache.GetAllKeys().FirstOrDefaultAsync();

            if (caches != null && caches.Contains("OrderCheckMovementsHistoric"))
                await BlobCache.UserAccount.InvalidateObject<IEnumerable<OrderCheckModel>>("OrderCheckMovementsHistoric");

            if (caches != null && caches.Contains("OrderCheckRegiters" + companyId.ToString()))
                resultList = await BlobCache.UserAccount.GetObject<List<OrderCheckRegisterModel>>("OrderCheckRegiters" +
                        companyId).FirstOrDefaultAsync();


            Func<Task<IEnumerable<OrderCheckRegisterModel>>> getOrderCheckRegistersTask;
            // Chooses which Fusillade-prioritised client makes the request. Any other priority
            // value falls back to UserInitiated, the same as the only caller shown.
            switch (priority)
            {
                case Priority.Background:
                    getOrderCheckRegistersTask = () => _apiService.Background.GetOrderCheckRegisters(companyId);
                    break;
                case Priority.UserInitiated:
                    getOrderCheckRegistersTask = () => _apiService.UserInitiated.GetOrderCheckRegisters(companyId);
                    break;
                case Priority.Speculative:
                    getOrderCheckRegistersTask = () => _apiService.Speculative.GetOrderCheckRegisters(companyId);
                    break;
                default:
                    getOrderCheckRegistersTask = () => _apiService.UserInitiated.GetOrderCheckRegisters(companyId);
                    break;
            }
            // When offline, the cached registers read above are returned unchanged.
            var isConnected = await _connectivityService.IsConnected();
            if (isConnected)
            {
                // Each attempt makes a new request. Waits are 2, 4, 8, 16 and 32 seconds, about a
                // minute in all before the last failure propagates.
                var orderCheckRegisters = await Policy.Handle<WebException>()
                    .WaitAndRetryAsync(5, retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)))
                    .ExecuteAsync(getOrderCheckRegistersTask);
                // Rebuilds each register as a new model and keeps only the active ones, with a
                // null IsActive counted as inactive. A failure other than WebException is not
                // retried and passes straight to the caller.
                resultList = orderCheckRegisters.Select(n => new OrderCheckRegisterModel
                {
                    StartNumber = n.StartNumber,
                    EndNumber = n.EndNumber,
                    IsGroupCheck = n.IsGroupCheck,
                    ConsumptionValue = n.ConsumptionValue,
                    CouvertValue = n.CouvertValue,
                    LimitValue = n.LimitValue,
                    InactiveCodes = n.InactiveCodes,
                    CompanyId = n.CompanyId,
                    CompanyName = n.CompanyName,
                    CreatedBy = n.CreatedBy,
                    CreatedOn = n.CreatedOn,
                    Id = n.Id,
                    IntegrationId = n.IntegrationId,
                    IsActive = n.IsActive,
                    LastModifiedBy = n.LastModifiedBy,
                    LastModifiedOn = n.LastModifiedOn,
                    OrderCheckType = n.OrderCheckType,
                    HideInOrderCheckMap = n.HideInOrderCheckMap,
                    PosDescription = n.PosDescription
                })?.Where(n => n.IsActive ?? false);
            }
            return resultList;
        }

        /// <summary>
        /// Stores a check in one of two ways. Historic checks are added to the rolling cloud list.
        /// Other checks are written to or removed from their own key. Saving a check as historic
        /// leaves any live entry for that code in place, and Delete is what clears that entry.
        /// </summary>
        public async Task Save(OrderCheckModel orderCheckModel)
        {
            var cache = BlobCache.UserAccount;

            if (orderCheckModel.Historic)
            {
                //obtendo dados do cache

                var orderCheckMovements = await GetOrderCheckMovementsHistoric();

                //inserindo um novo item
                var orderCheckList = new List<OrderCheckCloudRequestModel>();

                // Before appending, duplicates are dropped with Distinct and records whose
                // MovementDate is more than five days before now are pruned. For example, at noon
                // on the 10th an entry dated 11:00 on the 5th is removed, and one dated 13:00 on
                // the 5th is kept.
                if (orderCheckMovements != null)
                    orderCheckList = orderCheckMovements.Distinct().Where(n => n.MovementDate >= DateTime.Now.AddDays(-5)).ToList();

                var order = FillErpOrderCheckHistory(orderCheckModel);

                orderCheckList.Add(order);

                orderCheckMovements = orderCheckList.AsEnumerable();

                //inserindo dados em cache

                cache.InsertObject("OrderCheckErpMovementsHistoric", orderCheckMovements);
            }
            else
            {
                // A positive code stores the full model under its padded key. A code of 0 or below
                // removes the entry instead, for example "OrderCheckMovement_00000".
                if (orderCheckModel.OrderCheckCode > 0)
                    cache.InsertObject("OrderCheckMovement_" + orderCheckModel.OrderCheckCode.ToString("00000"), orderCheckModel);
                else
                    cache.InvalidateObject<OrderCheckModel>("OrderCheckMovement_" + orderCheckModel.OrderCheckCode.ToString("00000"));
            }
        }

        /// <summary>
        /// Sends one check to the API in the same shape as the historic records. Any failure is
        /// caught and discarded, so the task completes normally whether or not the send succeeded.
        /// </summary>
        public async Task SendRemoteOrderCheckMovement(Application.Model.OrderCheckModel orderCheckMovement)
        {
            try
            {
                await _apiService.UserInitiated.SendOrderCheckMovement(FillErpOrderCheckHistory(orderCheckMovement));
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Returns the check's items, including those from linked checks, that carry at least one
        /// composition member.
        /// </summary>
        public async Task<IEnumerable<OrderCheckItemModel>> GetOrderCheckCompositionItems(int orderCheckCode)
        {
            // Passing false keeps every item of the main check but only the non-member items of
            // linked checks.
            var orderCheckItems = await GetOrderCheckMovementItems(orderCheckCode, false);

            // Returns an empty list when the check has no items, since GetOrderCheckMovementItems
            // then returns null.
            var items = orderCheckItems?.Where(n => n.CompositionMembers?.Count() > 0).ToList() ?? new List<OrderCheckItemModel>();
            return items;
        }
        
        /// <summary>
        /// Fetches a company from the API, converts it, and caches it under "Company" plus the id,
        /// which is where GetLocalCompany reads it. It returns null when offline or on any
        /// exception, and in either case the cached copy is left as it was.
        /// </summary>
        public async Task<CompanyModel> GetCompany(int companyId)
        {
            var cache = BlobCache.UserAccount;
            try
            {
                var isConnected = await _connectivityService.IsConnected();
                if (!isConnected)
                {
                    return null;
                }
                // Only a successful fetch reaches the insert, so the cache is overwritten only
                // with data that came from the API.
                var company = await _apiService.UserInitiated.GetCompany(companyId);
                CompanyModel companyModel = company;
                var userCompany = ConvertCompanyModel(companyModel);
                await cache.InsertObject("Company" + companyId, userCompany);

                return userCompany;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Fetches all companies without caching them. It returns null when offline or if the call
        /// throws.
        /// </summary>
        public async Task<IEnumerable<CompanyModel>> GetCompanies()
        {
            try
            {
                var isConnected = await _connectivityService.IsConnected();
                if (!isConnected)
                {
                    return null;
                }

                var companies = await _apiService.UserInitiated.GetCompanies();
                // The Select is deferred, so ConvertCompanyModel runs as the caller enumerates,
                // after this try block has exited.
                return companies.Select(ConvertCompanyModel);
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Builds a new CompanyModel with the same field values, and returns null for a null input.
        /// The address, parameterization and default printer are rebuilt only when present, and are
        /// otherwise left at their defaults.
        /// </summary>
        private CompanyModel ConvertCompanyModel(CompanyModel company)
        {
            if (company == null)
                return null;

            var userCompany = new CompanyModel()
            {
                Id = company.Id,
                SimplifiedId = company.SimplifiedId,
                Name = company.Name,
                TradingName = company.TradingName,
                IsPhysicalPerson = company.IsPhysicalPerson,
                DocumentNumber = company.DocumentNumber,
                IsActive = company.IsActive,
                StateRegistration = company.StateRegistration,
                MunicipalRegistration = company.MunicipalRegistration,
                TaxRegimeName = company.TaxRegimeName,
                SignAc = company.SignAc,
                CompanyLogoUrl = company.CompanyLogoUrl,
                DefaultPriceTableId = company.DefaultPriceTableId
            };

            if (company.MainAddress != null)
            {
                userCompany.MainAddress = new CompanyAddressesModel
                {
                    Id = company.MainAddress.Id,
                    AddressTypeName = company.MainAddress.AddressTypeName,
                    AddressLine1 = company.MainAddress.AddressLine1,
                    AddressLine2 = company.MainAddress.AddressLine2,
                    AddressNumber = company.MainAddress.AddressNumber,
                    Neighborhood = company.MainAddress.Neighborhood,
                    CityName = company.MainAddress.CityName,
                    StateAcronym = company.MainAddress.StateAcronym,
                    StateName = company.MainAddress.StateName,
                    CountryAcronym = company.MainAddress.CountryAcronym,
                    CountryName = company.MainAddress.CountryName,
                    ZipCode = company.MainAddress.ZipCode,
                    CityCode = company.MainAddress.CityCode,
                    CountryCode = company.MainAddress.CountryCode,
                    StateCode = company.MainAddress.StateCode
                };
            }

            if (company.Parameterization != null)
            {
                userCompany.Parameterization = new ParameterizationModel
                {
                    Id = company.Parameterization.Id,
                    ProductConsumptionId = company.Parameterization.ProductConsumptionId,
                    ProductConsumptionBarCode = company.Parameterization.ProductConsumptionBarCode,
                    ProductConsumptionName = company.Parameterization.ProductConsumptionName,
                    ProductCouvertId = company.Parameterization.ProductCouvertId,
                    ProductCouvertBarCode = company.Parameterization.ProductCouvertBarCode,
                    ProductCouvertName = company.Parameterization.ProductCouvertName,
                    OrderCheckApiUrl = company.Parameterization.OrderCheckApiUrl,
                    IsPosDetailedClosing = company.Parameterization.IsPosDetailedClosing,
                    PrintPosItemsSummary = company.Parameterization.PrintPosItemsSummary,
                    IsOrderCheckEnabled = company.Parameterization.IsOrderCheckEnabled,
                    TicketGateModelId = company.Parameterization.TicketGateModelId,
                    TicketGateModelName = company.Parameterization.TicketGateModelName,
                    IsCouvertOnConsummationEnabled = company.Parameterization.IsCouvertOnConsummationEnabled,
                    IsEasyChoppEnabled = company.Parameterization.IsEasyChoppEnabled,
                    IsPosPaidEasyChoppEnabled = company.Parameterization.IsPosPaidEasyChoppEnabled,
                    PaymentModeConfigs = company.Parameterization.PaymentModeConfigs?.Select(i => new ParameterizationPaymentModeConfig
                    {
                        Id = i.Id,
                        Identifier = i.Identifier,
                        IpAddress = i.IpAddress,
                        PaymentModeName = i.PaymentModeName
                    })
                };

                if (company.Parameterization.OrderCheckDefaultPrinter != null)
                {
                    userCompany.Parameterization.OrderCheckDefaultPrinter = new PrinterModel
                    {
                        Id = company.Parameterization.OrderCheckDefaultPrinter.Id,
                        IpAddress = company.Parameterization.OrderCheckDefaultPrinter.IpAddress,
                        MonitorCode = company.Parameterization.OrderCheckDefaultPrinter.MonitorCode,
                        Name = company.Parameterization.OrderCheckDefaultPrinter.Name,
                        OrderOriginName = company.Parameterization.OrderCheckDefaultPrinter.OrderOriginName,
                        Port = company.Parameterization.OrderCheckDefaultPrinter.Port,
                        PrinterModelIsPanel = company.Parameterization.OrderCheckDefaultPrinter.PrinterModelIsPanel,
                        PrinterModelName = company.Parameterization.OrderCheckDefaultPrinter.PrinterModelName,
                        PrinterTypeName = company.Parameterization.OrderCheckDefaultPrinter.PrinterTypeName,
                        WindowsPrinterName = company.Parameterization.OrderCheckDefaultPrinter.WindowsPrinterName,
                    };
                }
            }

            return userCompany;
        }

        /// <summary>
        /// Reads cached registers only, with no network call. It returns null if
        /// GetOrderCheckRegisters has never stored any for this company.
        /// </summary>
        public async Task<IEnumerable<OrderCheckRegisterModel>> GetOrderCheckLocalRegisters(int companyId)
        {
            var cache = BlobCache.UserAccount;
            var caches = await cache.GetAllKeys().FirstOrDefaultAsync();
            IEnumerable<OrderCheckRegisterModel> resultList = null;
            if (caches != null && caches.Contains("OrderCheckRegiters" + companyId.ToString()))
                resultList = await BlobCache.UserAccount.GetObject<IEnumerable<OrderCheckRegisterModel>>("OrderCheckRegiters" +
                        companyId.ToString()).FirstOrDefaultAsync();
            return resultList;
        }

        /// <summary>
        /// Offline counterpart of GetCompany. It returns the last company cached by that method, or
        /// null.
        /// </summary>
        public async Task<CompanyModel> GetLocalCompany(int companyId)
        {
            var cache = BlobCache.UserAccount;
            var caches = await cache.GetAllKeys().FirstOrDefaultAsync();
            CompanyModel company = null;
            if (caches != null && caches.Contains("Company" + companyId.ToString()))
                company = await BlobCache.UserAccount.GetObject<CompanyModel>("Company" +
                    companyId.ToString()).FirstOrDefaultAsync();
            return company;
        }

        /// <summary>
        /// Creates a GUID for a new check and draws again while any historic record already uses
        /// it. Only the historic list is checked, not live checks. With no history, the first GUID
        /// drawn is returned.
        /// </summary>
        public async Task<Guid> GenerateOrderCheckId()
        {
            var ordersHistory = await GetOrderCheckMovementsHistoric();
            Guid newId = Guid.NewGuid();
            bool idIncorrect = true;
            if (ordersHistory != null)
            {
                List<OrderCheckCloudRequestModel> orderCheckCloudRequestModels = ordersHistory.ToList();
                if (orderCheckCloudRequestModels.Any())
                {
                    while (idIncorrect)
                    {
                        if (orderCheckCloudRequestModels.Any(n => n.Id == newId))
                        {
                            newId = Guid.NewGuid();
                        }
                        else
                        {
                            idIncorrect = false;
                        }
                    }
                }
            }
            return newId;
        }

        /// <summary>
        /// Asks the API for a product and returns the first match. It returns null when offline,
        /// when there is no match, or on any exception. The result is not cached.
        /// </summary>
        public async Task<ProductModel> GetProduct(int companyId, Guid productId)
        {
            try
            {
                var cache = BlobCache.UserAccount;

                var isConnected = await _connectivityService.IsConnected();
                if (!isConnected)
                {
                    return null;
                }

                var products = await _apiService.UserInitiated.GetProduct(companyId, productId);
                var product = products?.FirstOrDefault();

                return product;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
