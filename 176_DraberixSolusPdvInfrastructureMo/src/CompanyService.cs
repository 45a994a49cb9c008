/*
 * Loads companies and point-of-sale configurations for the mobile POS app by combining the
 * Akavache user-account cache with API clients chosen by Fusillade priority. GetCompanies and
 * GetPosListForCompany wrap GetRemoteCompaniesAsync and GetRemotePosAsync in GetAndFetchLatest. A
 * cached list can therefore be emitted first, while a fresher one is fetched and stored under the
 * same key. Both remote methods read their own cache key first and return that copy when the
 * connectivity service reports no connection. Otherwise they call the API under a WebException
 * retry policy and project the DTOs into view models. GetAllPosLinked, PostPosLinked and
 * GetCompany call the API directly without the cache, and GetCompany turns any exception into
 * null.
 */
using CompanyAddressesModel = Draberix.OrderCheck.Application.Model.CompanyAddressesModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using Fusillade;
using Draberix.Solus.Pdv.Application.Messages;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross.Plugin.Messenger;
using Polly;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    /// <summary>
    /// Keeps no data of its own beyond the three injected services; cached lists live in the static
    /// BlobCache.UserAccount store under "companies" and "pointOfSales" plus a company id, so any
    /// other code reading that store sees the same entries.
    /// </summary>
    public class CompanyService : ICompanyService
    {
        /// <summary>
        /// Exposes Background, UserInitiated and Speculative API clients; the Priority argument of
        /// the remote methods picks among them, while the direct calls always use UserInitiated.
        /// </summary>
        private readonly IApiService _apiService;
        /// <summary>
        /// Consulted by GetRemotePosAsync, GetRemoteCompaniesAsync and GetCompany before any
        /// request; when it reports offline those methods return cached data or null instead of
        /// attempting the network.
        /// </summary>
        private readonly IConnectivityService _connectivityService;
        /// <summary>
        /// Used only by GetRemotePosAsync to publish the Initial and Final LoadingMessage for the
        /// POS configuration load.
        /// </summary>
        private readonly IMvxMessenger _messenger;

        public CompanyService(IApiService apiService,
            IConnectivityService connectivityService,
            IMvxMessenger messenger)
        {
            _apiService = apiService;
            _connectivityService = connectivityService;
            _messenger = messenger;
        }

        /// <summary>
        /// Returns the freshest company list it can get: the cached entry when one exists, and the
        /// remote result when a fetch runs.
        /// </summary>
        public async Task<IEnumerable<CompanyModelView>> GetCompanies()
        {
            // The predicate receives the cache entry's creation time and requests a fetch when the
            // entry is more than one second old. For example, an entry written 10 s ago gives 10 s
            // > 1 s and fetches, while one written 0.5 s ago is only emitted from cache. With no
            // cached entry, Akavache fetches regardless and writes the fetched list back under
            // "companies".
            var companiesObservable = BlobCache.UserAccount.GetAndFetchLatest(
                    "companies", () => GetRemoteCompaniesAsync(Priority.UserInitiated),
                offset => DateTimeOffset.Now - offset > TimeSpan.FromSeconds(1));
            // LastOrDefaultAsync waits for the observable to complete, so a fetched list takes
            // precedence over the cached one. If that last value is null, for example offline with
            // nothing cached, the observable is subscribed again and its first value is used,
            // which may itself be null.
            return await companiesObservable.LastOrDefaultAsync() ?? await companiesObservable.FirstOrDefaultAsync();
        }

        /// <summary>
        /// Same cache-then-fetch flow as GetCompanies, but keyed per company so each company's POS
        /// list is cached and refreshed separately.
        /// </summary>
        public async Task<IEnumerable<PosModel>> GetPosListForCompany(int companyId)
        {
            // The key is the literal prefix followed by the id, e.g. companyId 42 gives
            // "pointOfSales42". GetRemotePosAsync builds the same key, so both places must change
            // together.
            var posObservable = BlobCache.UserAccount.GetAndFetchLatest(
                    "pointOfSales" + companyId, () => GetRemotePosAsync(Priority.UserInitiated, companyId),
                    offset => DateTimeOffset.Now - offset > TimeSpan.FromSeconds(1));
            // Same fallback as in GetCompanies: the final emission is preferred, and a null final
            // value falls back to the first emitted value.
            return await posObservable.LastOrDefaultAsync() ?? await posObservable.FirstOrDefaultAsync();
        }

        /// <summary>
        /// Fetches one company's POS configurations at the given priority. When offline it returns
        /// the cached list unchanged; when online it discards that list and returns the API result
        /// mapped into PosModel instances.
        /// </summary>
        public async Task<IEnumerable<PosModel>> GetRemotePosAsync(Priority priority, int companyId)
        {
            // The key list is read first so that GetObject is only called for a key that exists,
            // since Akavache raises KeyNotFoundException for a missing key; keys can be null if
            // the observable completes empty.
            var keys = await BlobCache.UserAccount.GetAllKeys().FirstOrDefaultAsync();

            IEnumerable<PosModel> posList = null;

            // The cached value read here is used only by the offline return below; the online path
            // never consults it.
            if (keys != null && keys.Contains("pointOfSales" + companyId))
            {
                var posCached = await BlobCache.UserAccount.GetObject<List<PosModel>>("pointOfSales" + companyId)
                    .FirstOrDefaultAsync();
                posList = posCached;
            }


            // The delegate is built before the connectivity check but invoked only by the retry
            // policy, so each retry issues a fresh request to the selected client.
            Func<Task<IEnumerable<PosModel>>> getPointOfSaleTask;
            switch (priority)
            {
                case Priority.Background:
                    getPointOfSaleTask = () => _apiService.Background.GetPointOfSales(companyId);
                    break;
                case Priority.UserInitiated:
                    getPointOfSaleTask = () => _apiService.UserInitiated.GetPointOfSales(companyId);
                    break;
                case Priority.Speculative:
                    getPointOfSaleTask = () => _apiService.Speculative.GetPointOfSales(companyId);
                    break;
                // Any Priority value other than the three named cases uses the user-initiated
                // client.
                default:
                    getPointOfSaleTask = () => _apiService.UserInitiated.GetPointOfSales(companyId);
                    break;
            }

            // Offline, this returns the cached list, or null when nothing was cached, and no
            // loading messages are published.
            if (!await _connectivityService.IsConnected())
                return posList;
            
            // Initial is published only after connectivity is confirmed; the matching Final is
            // published after the projection is built below.
            _messenger.Publish(new LoadingMessage(this)
            {
                Entity = Entity.PosConfiguration,
                MessageType = MessageType.Initial
            });
            // Retries only on WebException, up to five times after the first attempt, waiting
            // 2^retry seconds: 2, 4, 8, 16 and 32 seconds, about 62 seconds of waiting over six
            // attempts. Any other exception, or a sixth WebException, propagates to the caller.
            var pointOfSaleList = await Policy.Handle<WebException>()
                .WaitAndRetryAsync(5, retry => TimeSpan.FromSeconds(Math.Pow(2, retry)))
                .ExecuteAsync(getPointOfSaleTask);

            // When IsDraberixServiceInstalled is true, SatDeviceName takes
            // DraberixServiceSatDeviceName, yet both raw values are still copied to their own
            // properties, so consumers can see either. If Code is text, "007" gives IntCode 7 and
            // null gives 0, while text Convert.ToInt32 cannot parse throws FormatException when
            // the sequence is enumerated.
            var posModels = pointOfSaleList.Select(n=>new PosModel
            {
                Id = n.Id,
                Code = n.Code,
                Name = n.Name,
                AllowRemotePrinting = n.AllowRemotePrinting,
                AskSeller = n.AskSeller,
                OrderOriginId = n.OrderOriginId,
                OrderOriginName = n.OrderOriginName,
                PasswordConfig = n.PasswordConfig,
                IsPrinterInstalled = n.IsPrinterInstalled,
                PrinterId = n.PrinterId,
                IsNfceInstalled = n.IsNfceInstalled,
                NfceSerialNumber = n.NfceSerialNumber,
                NfceReceiptNumber = n.NfceReceiptNumber,
                IsSatDeviceInstalled = n.IsSatDeviceInstalled,
                SatDeviceName = n.IsDraberixServiceInstalled.GetValueOrDefault() ? n.DraberixServiceSatDeviceName : n.SatDeviceName,
                SatDeviceActivationCode = n.IsDraberixServiceInstalled.GetValueOrDefault() ? n.DraberixServiceSatDeviceActivationCode : n.SatDeviceActivationCode,
                SatDeviceSerialNumber = n.IsDraberixServiceInstalled.GetValueOrDefault() ? n.DraberixServiceSatDeviceSerialNumber : n.SatDeviceSerialNumber,
                SatModelName = n.IsDraberixServiceInstalled.GetValueOrDefault() ? n.DraberixServiceSatModelName : n.SatModelName,
                IsDraberixServiceInstalled = n.IsDraberixServiceInstalled,
                DraberixServiceSatDeviceName = n.DraberixServiceSatDeviceName,
                DraberixServiceSatDeviceActivationCode = n.DraberixServiceSatDeviceActivationCode,
                DraberixServiceSatDeviceSerialNumber = n.DraberixServiceSatDeviceSerialNumber,
                DraberixServiceSatModelName = n.DraberixServiceSatModelName,
                DraberixServiceAddress = n.DraberixServiceAddress,
                DraberixServiceSatDeviceSignAc = n.DraberixServiceSatDeviceSignAc,
                IsPaymentModeConfigured = n.IsPaymentModeConfigured,
                PaymentModeName = n.PaymentModeName,
                PaymentModeAllowIpConfiguration = n.PaymentModeAllowIpConfiguration,
                PaymentModeIpAddress = n.PaymentModeIpAddress,
                PaymentModeIdentifier = n.PaymentModeIdentifier,
                CloudPaymentTerminalId = n.CloudPaymentTerminalId,
                PaymentModeEstablishmentId = n.PaymentModeEstablishmentId,
                IsCashDrawerInstalled = n.IsCashDrawerInstalled,
                CashDrawerSignalMode = n.CashDrawerSignalMode,
                IsKeyboardDeviceInstalled = n.IsKeyboardDeviceInstalled,
                KeyboardDeviceName = n.KeyboardDeviceName,
                IsBarcodeReaderInstalled = n.IsBarcodeReaderInstalled,
                BarcodeReaderModelName = n.BarcodeReaderModelName,
                BarcodeReaderPort = n.BarcodeReaderPort,
                BarcodeReaderRefreshRate = n.BarcodeReaderRefreshRate,
                IsWeightBalanceInstalled = n.IsWeightBalanceInstalled,
                WeightBalanceModelName = n.WeightBalanceModelName,
                WeightBalancePort = n.WeightBalancePort,
                WeightBalanceName = n.WeightBalanceName,
                WeightBalanceCode = n.WeightBalanceCode,
                WeightBalanceBautRate = n.WeightBalanceBautRate,
                WeightBalanceDataBits = n.WeightBalanceDataBits,
                WeightBalanceParity = n.WeightBalanceParity,
                WeightBalanceStopBits = n.WeightBalanceStopBits,
                WeightBalanceHandshaking = n.WeightBalanceHandshaking,
                IsPosBinded = n.IsPosBinded,
                BindedPosId = n.BindedPosId,
                BindDate = n.BindDate,
                IsPosDetailedClosing = n.IsPosDetailedClosing,
                PrintPosItemsSummary = n.PrintPosItemsSummary,
                SatDeviceSignAc = n.IsDraberixServiceInstalled.GetValueOrDefault() ? n.DraberixServiceSatDeviceSignAc : n.SatDeviceSignAc,
                IntCode = Convert.ToInt32(n.Code),
                PrinterIpAddress = n.PrinterIpAddress,
                PrinterPort = n.PrinterPort,
                PrinterTypeName = n.PrinterTypeName,
                PrinterModelName = n.PrinterModelName,
                IsPosWaiter = n.IsPosWaiter,
                IsOrderCenterEnabled = n.IsOrderCenterEnabled,
                IsOrderModeEnabled = n.IsOrderModeEnabled,
                AllowTipToWaiter = n.AllowTipToWaiter,
                PrintTakeoutTicket = n.PrintTakeoutTicket,
                FiscalCouponCustomerInformation = n.FiscalCouponCustomerInformation,
                FiscalCouponFiscalInformation = n.FiscalCouponFiscalInformation
            });

            // Select is lazy, so this Final message is published when the network call has
            // finished, before any PosModel has been created.
            _messenger.Publish(new LoadingMessage(this)
            {
                Entity = Entity.PosConfiguration,
                MessageType = MessageType.Final
            });

            // Each enumeration of the returned sequence reruns the projection and creates new
            // PosModel instances; the caller should materialise it if identity or repeated
            // conversion matters.
            return posModels;
        }

        /// <summary>
        /// Loads POS entries through the API's singular GetPointOfSale call at user-initiated
        /// priority. It uses no cache, connectivity check, retry or loading messages, so network
        /// errors propagate to the caller.
        /// </summary>
        public async Task<IEnumerable<PosModel>> GetAllPosLinked(int companyId)
        {

            // A null response yields a null result through the ?. below rather than an empty
            // sequence.
            var pointOfSaleList = await _apiService.UserInitiated.GetPointOfSale(companyId);

            // Uses the same field mapping as GetRemotePosAsync. When IsDraberixServiceInstalled is
            // true, the SAT name, activation code, serial number, model and SignAc come from the
            // DraberixService fields; a null flag counts as false. The IntCode conversion follows
            // the same rules, and enumeration is just as lazy.
            return pointOfSaleList?.Select(n => new PosModel
            {
                Id = n.Id,
                Code = n.Code,
                Name = n.Name,
                AllowRemotePrinting = n.AllowRemotePrinting,
                AskSeller = n.AskSeller,
                OrderOriginId = n.OrderOriginId,
                OrderOriginName = n.OrderOriginName,
                PasswordConfig = n.PasswordConfig,
                IsPrinterInstalled = n.IsPrinterInstalled,
                PrinterId = n.PrinterId,
                IsNfceInstalled = n.IsNfceInstalled,
                NfceSerialNumber = n.NfceSerialNumber,
                NfceReceiptNumber = n.NfceReceiptNumber,
                IsSatDeviceInstalled = n.IsSatDeviceInstalled,
                SatDeviceName = n.IsDraberixServiceInstalled.GetValueOrDefault() ? n.DraberixServiceSatDeviceName : n.SatDeviceName,
                SatDeviceActivationCode = n.IsDraberixServiceInstalled.GetValueOrDefault() ? n.DraberixServiceSatDeviceActivationCode : n.SatDeviceActivationCode,
                SatDeviceSerialNumber = n.IsDraberixServiceInstalled.GetValueOrDefault() ? n.DraberixServiceSatDeviceSerialNumber : n.SatDeviceSerialNumber,
                SatModelName = n.IsDraberixServiceInstalled.GetValueOrDefault() ? n.DraberixServiceSatModelName : n.SatModelName,
                IsDraberixServiceInstalled = n.IsDraberixServiceInstalled,
                DraberixServiceSatDeviceName = n.DraberixServiceSatDeviceName,
                DraberixServiceSatDeviceActivationCode = n.DraberixServiceSatDeviceActivationCode,
                DraberixServiceSatDeviceSerialNumber = n.DraberixServiceSatDeviceSerialNumber,
                DraberixServiceSatModelName = n.DraberixServiceSatModelName,
                DraberixServiceAddress = n.DraberixServiceAddress,
                IsPaymentModeConfigured = n.IsPaymentModeConfigured,
                PaymentModeName = n.PaymentModeName,
                PaymentModeAllowIpConfiguration = n.PaymentModeAllowIpConfiguration,
                PaymentModeIpAddress = n.PaymentModeIpAddress,
                PaymentModeIdentifier = n.PaymentModeIdentifier,
                CloudPaymentTerminalId = n.CloudPaymentTerminalId,
                PaymentModeEstablishmentId = n.PaymentModeEstablishmentId,
                IsCashDrawerInstalled = n.IsCashDrawerInstalled,
                CashDrawerSignalMode = n.CashDrawerSignalMode,
                IsKeyboardDeviceInstalled = n.IsKeyboardDeviceInstalled,
                KeyboardDeviceName = n.KeyboardDeviceName,
                IsBarcodeReaderInstalled = n.IsBarcodeReaderInstalled,
                BarcodeReaderModelName = n.BarcodeReaderModelName,
                BarcodeReaderPort = n.BarcodeReaderPort,
                BarcodeReaderRefreshRate = n.BarcodeReaderRefreshRate,
                IsWeightBalanceInstalled = n.IsWeightBalanceInstalled,
                WeightBalanceModelName = n.WeightBalanceModelName,
                WeightBalancePort = n.WeightBalancePort,
                WeightBalanceName = n.WeightBalanceName,
                WeightBalanceCode = n.WeightBalanceCode,
                WeightBalanceBautRate = n.WeightBalanceBautRate,
                WeightBalanceDataBits = n.WeightBalanceDataBits,
                WeightBalanceParity = n.WeightBalanceParity,
                WeightBalanceStopBits = n.WeightBalanceStopBits,
                WeightBalanceHandshaking = n.WeightBalanceHandshaking,
                IsPosBinded = n.IsPosBinded,
                BindedPosId = n.BindedPosId,
                BindDate = n.BindDate,
                IsPosDetailedClosing = n.IsPosDetailedClosing,
                PrintPosItemsSummary = n.PrintPosItemsSummary,
                SatDeviceSignAc = n.IsDraberixServiceInstalled.GetValueOrDefault() ? n.DraberixServiceSatDeviceSignAc : n.SatDeviceSignAc,
                IntCode = Convert.ToInt32(n.Code),
                PrinterIpAddress = n.PrinterIpAddress,
                PrinterPort = n.PrinterPort,
                PrinterTypeName = n.PrinterTypeName,
                PrinterModelName = n.PrinterModelName,
                IsPosWaiter = n.IsPosWaiter,
                IsOrderCenterEnabled = n.IsOrderCenterEnabled,
                IsOrderModeEnabled = n.IsOrderModeEnabled,
                AllowTipToWaiter = n.AllowTipToWaiter,
                PrintTakeoutTicket = n.PrintTakeoutTicket,
                FiscalCouponCustomerInformation = n.FiscalCouponCustomerInformation,
                FiscalCouponFiscalInformation = n.FiscalCouponFiscalInformation
            });
        }
        /// <summary>
        /// Binds one point of sale to another by sending a PosBindModel whose PointOfSaleId is
        /// posId and whose BindedPosId is the linkedPosId string.
        /// </summary>
        public async Task PostPosLinked(string linkedPosId, Guid posId, int companySimplifiedId)
        {
            var posLinkData = new PosBindModel()
            {
                PointOfSaleId = posId,
                BindedPosId = linkedPosId
            };
            // Sent once at user-initiated priority, without a connectivity check or retry, so any
            // API exception reaches the caller.
            await _apiService.UserInitiated.SendPosBind(posLinkData); 
        }

        /// <summary>
        /// Serves as the fetch function for GetCompanies. It follows the same cache, priority,
        /// connectivity and retry steps as GetRemotePosAsync but publishes no loading messages.
        /// </summary>
        public async Task<IEnumerable<CompanyModelView>> GetRemoteCompaniesAsync(Priority priority)
        {
            // The key lookup guards GetObject, so a missing "companies" entry leaves the offline
            // fallback null instead of raising KeyNotFoundException.
            var keys = await BlobCache.UserAccount.GetAllKeys().FirstOrDefaultAsync();

            IEnumerable<CompanyModelView> companies = null;
            
            if (keys != null && keys.Contains("companies"))
            {
                var companyCached = await BlobCache.UserAccount.GetObject<List<CompanyModelView>>("companies")
                    .FirstOrDefaultAsync();
                companies = companyCached;
            }

            // Selects the API client by Fusillade priority; values other than the three named
            // cases use the user-initiated client, which GetCompanies also passes explicitly.
            Func<Task<IEnumerable<CompanyModelView>>> getCompanyTask;
            switch (priority)
            {
                case Priority.Background:
                    getCompanyTask = () => _apiService.Background.GetCompanies();
                    break;
                case Priority.UserInitiated:
                    getCompanyTask = () => _apiService.UserInitiated.GetCompanies();
                    break;
                case Priority.Speculative:
                    getCompanyTask = () => _apiService.Speculative.GetCompanies();
                    break;
                default:
                    getCompanyTask = () => _apiService.UserInitiated.GetCompanies();
                    break;
            }

            // Offline, the cached list, or null, is returned, so a fetch started by GetCompanies
            // yields the same data the cache already emitted.
            if (!await _connectivityService.IsConnected()) return companies;

            // Same policy as for POS lists: at most six attempts, spaced 2, 4, 8, 16 and 32
            // seconds apart, and only a WebException triggers a retry.
            var companyList = await Policy.Handle<WebException>()
                .WaitAndRetryAsync(5, retry => TimeSpan.FromSeconds(Math.Pow(2, retry)))
                .ExecuteAsync(getCompanyTask);

            // Name loses leading whitespace only, e.g. "  North Store " becomes "North Store ",
            // and a null Name stays null. The projection is lazy and reruns on each enumeration.
            return companyList.Select(n => new CompanyModelView
            {
                Id = n.Id,
                SimplifiedId = n.SimplifiedId,
                Name = n.Name?.TrimStart(),
                TradingName = n.TradingName,
                IsPhysicalPerson = n.IsPhysicalPerson,
                DocumentNumber = n.DocumentNumber,
                IsActive = n.IsActive
            });
        }

        /// <summary>
        /// Fetches full company details, with nested address, parameterization and order-center
        /// settings. It returns null when offline or when anything inside the try throws.
        /// </summary>
        public async Task<CompanyModel> GetCompany(Guid companyId)
        {
            try
            {
                // Offline returns null at once; unlike the list methods, there is no cached copy
                // to fall back on.
                if (!await _connectivityService.IsConnected()) return null;

                // No retry policy applies here, so one failed request goes straight to the catch
                // and yields null.
                var model = await _apiService.UserInitiated.GetCompany(companyId);

                // MainAddress, Parameterization and OrderCenterConfig are dereferenced directly,
                // so if the response lacks any of them the NullReferenceException is caught and
                // the whole company comes back as null. PaymentModeConfigs alone is guarded with
                // ?., staying null when absent and otherwise a lazy projection.
                return new CompanyModel
                {
                    Id = model.Id,
                    SimplifiedId = model.SimplifiedId,
                    Name = model.Name,
                    TradingName = model.TradingName,
                    IsPhysicalPerson = model.IsPhysicalPerson,
                    DocumentNumber = model.DocumentNumber,
                    IsActive = model.IsActive,
                    StateRegistration = model.StateRegistration,
                    MunicipalRegistration = model.MunicipalRegistration,
                    TaxRegimeName = model.TaxRegimeName,
                    SignAc = model.SignAc,
                    CompanyLogoUrl = model.CompanyLogoUrl,
                    DefaultPriceTableId = model.DefaultPriceTableId,
                    MainAddress = new CompanyAddressesModel
                    {
                        Id = model.MainAddress.Id,
                        AddressTypeName = model.MainAddress.AddressTypeName,
                        AddressLine1 = model.MainAddress.AddressLine1,
                        AddressLine2 = model.MainAddress.AddressLine2,
                        AddressNumber = model.MainAddress.AddressNumber,
                        Neighborhood = model.MainAddress.Neighborhood,
                        CityName = model.MainAddress.CityName,
                        StateAcronym = model.MainAddress.StateAcronym,
                        StateName = model.MainAddress.StateName,
                        CountryAcronym = model.MainAddress.CountryAcronym,
                        CountryName = model.MainAddress.CountryName,
                        ZipCode = model.MainAddress.ZipCode,
                        CityCode = model.MainAddress.CityCode,
                        CountryCode = model.MainAddress.CountryCode,
                        StateCode = model.MainAddress.StateCode
                    },
                    Parameterization = new ParameterizationModel
                    {
                        Id = model.Parameterization.Id,
                        ProductConsumptionId = model.Parameterization.ProductConsumptionId,
                        ProductConsumptionBarCode = model.Parameterization.ProductConsumptionBarCode,
                        ProductConsumptionName = model.Parameterization.ProductConsumptionName,
                        ProductCouvertId = model.Parameterization.ProductCouvertId,
                        ProductCouvertBarCode = model.Parameterization.ProductCouvertBarCode,
                        ProductCouvertName = model.Parameterization.ProductCouvertName,
                        OrderCheckApiUrl = model.Parameterization.OrderCheckApiUrl,
                        IsPosDetailedClosing = model.Parameterization.IsPosDetailedClosing,
                        PrintPosItemsSummary = model.Parameterization.PrintPosItemsSummary,
                        IsOrderCheckEnabled = model.Parameterization.IsOrderCheckEnabled,
                        ProductCardBarCode = model.Parameterization.ProductCardBarCode,
                        ProductCardId = model.Parameterization.ProductCardId,
                        ProductCardName = model.Parameterization.ProductCardName,
                        ProductCreditBarCode = model.Parameterization.ProductCreditBarCode,
                        ProductCreditId = model.Parameterization.ProductCreditId,
                        ProductCreditName = model.Parameterization.ProductCreditName,
                        IsSemPararIntegrationEnabled = model.Parameterization.IsSemPararIntegrationEnabled,
                        SemPararApiKey = model.Parameterization.SemPararApiKey,
                        SemPararCloudApiUrl = model.Parameterization.SemPararCloudApiUrl,
                        SemPararCompanyCode = model.Parameterization.SemPararCompanyCode,
                        SemPararLocalApiUrl = model.Parameterization.SemPararLocalApiUrl,
                        IsCouvertOnConsummationEnabled = model.Parameterization.IsCouvertOnConsummationEnabled,
                        TicketGateModelId = model.Parameterization.TicketGateModelId,
                        TicketGateModelName = model.Parameterization.TicketGateModelName,
                        MaximumDiscountPercentage = model.Parameterization.MaximumDiscountPercentage,
                        IsOmieIntegrationEnabled = model.Parameterization.IsOmieIntegrationEnabled,
                        IsEasyChoppEnabled = model.Parameterization.IsEasyChoppEnabled,
                        IsPosPaidEasyChoppEnabled = model.Parameterization.IsPosPaidEasyChoppEnabled,
                        PaymentModeConfigs = model.Parameterization.PaymentModeConfigs?.Select(n =>
                            new ParameterizationPaymentModeConfig
                            {
                                Id = n.Id,
                                Identifier = n.Identifier,
                                IpAddress = n.IpAddress,
                                PaymentModeName = n.PaymentModeName,
                                CloudPaymentTerminalId = n.CloudPaymentTerminalId,
                                EstablishmentId = n.EstablishmentId
                            })
                    },
                    OrderCenterConfig = new PosCompanyOrderCenterConfig()
                    {
                        Id = model.OrderCenterConfig.Id,
                        IsEnabled = model.OrderCenterConfig.IsEnabled,
                        PrinterId = model.OrderCenterConfig.PrinterId,
                        PrinterInitCommand = model.OrderCenterConfig.PrinterInitCommand,
                        PrinterIpAddress = model.OrderCenterConfig.PrinterIpAddress,
                        PrinterModelId = model.OrderCenterConfig.PrinterModelId,
                        PrinterModelIsPanel = model.OrderCenterConfig.PrinterModelIsPanel,
                        PrinterModelName = model.OrderCenterConfig.PrinterModelName,
                        PrinterMonitorCode = model.OrderCenterConfig.PrinterMonitorCode,
                        PrinterName = model.OrderCenterConfig.PrinterName,
                        PrinterPort = model.OrderCenterConfig.PrinterPort,
                        PrinterPortSpeed = model.OrderCenterConfig.PrinterPortSpeed,
                        PrinterTypeId = model.OrderCenterConfig.PrinterTypeId,
                        PrinterTypeName = model.OrderCenterConfig.PrinterTypeName,
                        PrinterWindowsPrinterName = model.OrderCenterConfig.PrinterWindowsPrinterName,
                        DefaultPosId = model.OrderCenterConfig.DefaultPosId
                    }
                };
            }
            catch
            {
                // Every exception from the connectivity check, the API call or the mapping ends
                // here, so a null result looks the same whether the device was offline or the
                // request failed.
                return null;
            }
        }
    }
}
