/*
 * Prints three kinds of POS and delivery documents and keeps any that fail to print so a later
 * pass can try them again. Each kind has a persist repository, used for Save and Delete under a
 * text key, and a query repository, read through the Get methods. Each save method first asks the
 * printer service to print. When that returns false it stores the package under a generated key,
 * and then it runs the retry pass for that kind. GenerateDeliveryPrintingPackage maps an
 * order-center order into a printable delivery order, converting its dates through the time-zone
 * converter, before passing it to SaveDeliveryPrintingPackage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Printer.Application.Models;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Core.Helpers;
using Draberix.Solus.Pdv.Core.Infrastructure;
using PrinterModel = Draberix.Solus.Pdv.Application.ViewModels.Models.PrinterModel;
using RemotePrintingPackage = Draberix.Solus.Pdv.Application.ViewModels.Models.RemotePrintingPackage;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public partial class RemotePrintingService : IRemotePrintingService
    {
        /// <summary>
        /// Print calls on this service return a bool, and false is the signal that makes the save
        /// methods store the package for a later retry.
        /// </summary>
        private readonly IPosPrinterService _printerService;
        /// <summary>
        /// In the code here, only GenerateDeliveryPrintingPackage uses this converter, to turn the
        /// order's dates into the values printed on the delivery ticket.
        /// </summary>
        private readonly ITimeZoneConverter _timeZoneConverter;
        /// <summary>
        /// Remote printing jobs are written and deleted through this repository and read back
        /// through the query repository below it.
        /// </summary>
        private readonly IPersistRepository<RemotePackageModel<RemotePrintingPackage>> _remotePrintingPersistRepository;
        private readonly IQueryRepository<RemotePackageModel<RemotePrintingPackage>> _remotePrintingRepositoryService;

        /// <summary>
        /// Delivery orders that failed to print are stored by SaveDeliveryPrintingPackage and read
        /// back by GetDeliveryPrintingPackages.
        /// </summary>
        private readonly IPersistRepository<RemotePackageModel<DeliveryOrder>> _deliveryPersistRepository;
        private readonly IQueryRepository<RemotePackageModel<DeliveryOrder>> _deliveryRepositoryService;

        /// <summary>
        /// Delivery remote jobs that failed to print are stored by
        /// SaveDeliveryRemotePrintingPackages and read back by GetDeliveryRemotePrintingPackages.
        /// </summary>
        private readonly IPersistRepository<RemotePackageModel<DeliveryRemotePrintingPackage>> _deliveryRemotePersistRepository;
        private readonly IQueryRepository<RemotePackageModel<DeliveryRemotePrintingPackage>> _deliveryRemoteRepositoryService;

        public RemotePrintingService(IPosPrinterService printerService,
            IPersistRepository<RemotePackageModel<RemotePrintingPackage>> remotePrintingPersistRepository,
            IQueryRepository<RemotePackageModel<RemotePrintingPackage>> remotePrintingRepositoryService,
            IPersistRepository<RemotePackageModel<Printer.Application.Models.DeliveryOrder>> deliveryPersistRepository,
            IQueryRepository<RemotePackageModel<Printer.Application.Models.DeliveryOrder>> deliveryRepositoryService,
            IPersistRepository<RemotePackageModel<Printer.Application.Models.DeliveryRemotePrintingPackage>> deliveryRemotePersistRepository,
            IQueryRepository<RemotePackageModel<Printer.Application.Models.DeliveryRemotePrintingPackage>> deliveryRemoteRepositoryService,
            ITimeZoneConverter timeZoneConverter)
        {
            _printerService = printerService;
            _remotePrintingPersistRepository = remotePrintingPersistRepository;
            _remotePrintingRepositoryService = remotePrintingRepositoryService;
            _deliveryPersistRepository = deliveryPersistRepository;
            _deliveryRepositoryService = deliveryRepositoryService;
            _deliveryRemotePersistRepository = deliveryRemotePersistRepository;
            _deliveryRemoteRepositoryService = deliveryRemoteRepositoryService;
            _timeZoneConverter = timeZoneConverter;
        }

        public async Task GenerateDeliveryPrintingPackage(OrderCenterModel package, PosModel pos)
        {
            // The test reduces to "not cancelled, or StepCode above 1". For example, an active
            // order, or a cancelled one at StepCode 2, is built and printed. A cancelled order at
            // StepCode 1 or 0 takes the else branch instead.
            if ((package.IsCancelled && package.StepCode > 1) || package.IsCancelled == false)
            {
                // The order is built by dereferencing package.Company, its MainAddress,
                // package.PrinterDefault and pos without null checks. If any of them is missing, a
                // NullReferenceException is thrown before anything is printed or stored.
                var deliveryOrder = (DeliveryOrder)null;

                // The awaited date conversions run one after another, in the order they appear,
                // before the object is assigned. A null CancelDate stays null, while a null
                // LastModifiedOn is replaced by the local current time before conversion. A
                // missing address gets Guid.Empty as its Id, but a missing customer gets a fresh
                // Guid. Payments, items and their printers are deferred Select projections. Items
                // go two levels deep: a sub-item's own SubItems is always null.
                deliveryOrder = new DeliveryOrder
                {
                    BuyValue = package.BuyValue,
                    CancelCode = package.CancelCode,
                    CancelDate = package.CancelDate != null ? await _timeZoneConverter.ConvertDateTime(package.CancelDate ?? DateTime.Now) : package.CancelDate,
                    ChangeValue = package.ChangeValue,
                    CompanyId = package.CompanyId,
                    CompanyName = package.CompanyName,
                    CreatedBy = package.CreatedBy,
                    CreatedOn = DateTime.Now,
                    PickupCode = package.PickupCode,
                    DeliveryAddress = new DeliveryOrderAddress
                    {
                        City = package.DeliveryAddress?.City,
                        Complement = package.DeliveryAddress?.Complement,
                        Country = package.DeliveryAddress?.Country,
                        FormattedAddress = package.DeliveryAddress?.FormattedAddress,
                        Id = package.DeliveryAddress?.Id ?? Guid.Empty,
                        Latitude = package.DeliveryAddress?.Latitude,
                        Longitude = package.DeliveryAddress?.Longitude,
                        Neighborhood = package.DeliveryAddress?.Neighborhood,
                        PostalCode = package.DeliveryAddress?.PostalCode,
                        Reference = package.DeliveryAddress?.Reference,
                        State = package.DeliveryAddress?.State,
                        StreetName = package.DeliveryAddress?.StreetName,
                        StreetNumber = package.DeliveryAddress?.StreetNumber
                    },
                    DeliveryDate = await _timeZoneConverter.ConvertDateTime(package.DeliveryDate),
                    DeliveryFee = package.DeliveryFee,
                    Id = package.Id,
                    IntegrationId = package.IntegrationId,
                    IsCancelled = package.IsCancelled,
                    IsPrepaid = package.IsPrepaid,
                    IsScheduled = package.IsScheduled,
                    IsToGo = package.IsToGo,
                    LastModifiedBy = package.LastModifiedBy,
                    LastModifiedOn = await _timeZoneConverter.ConvertDateTime(package.LastModifiedOn ?? DateTime.Now),
                    OrderCustomer = new DeliveryOrderCustomer
                    {
                        Name = package.OrderCustomer?.Name,
                        Document = package.OrderCustomer?.Document,
                        Email = package.OrderCustomer?.Email,
                        Id = package.OrderCustomer?.Id ?? Guid.NewGuid(),
                        Phone = package.OrderCustomer?.Phone
                    },
                    OrderDate = await _timeZoneConverter.ConvertDateTime(package.OrderDate),
                    PaidValue = package.PaidValue,
                    PlatformCode = package.PlatformCode,
                    PlatformName = package.PlatformName,
                    ShortIntegrationId = package.ShortIntegrationId,
                    StatusCode = package.StatusCode,
                    StatusName = package.StatusName,
                    StepCode = package.StepCode,
                    TotalValue = package.TotalValue,
                    PaymentForms = package.PaymentForms?.Select(p => new DeliveryOrderPayment
                    {
                        Name = p.Name,
                        TotalPaid = p.TotalPaid,
                        Value = p.Value,
                        ChangeValue = p.ChangeValue,
                        Code = p.Code,
                        IsPrepaid = p.IsPrepaid,
                        Collector = p.Collector,
                        Issuer = p.Issuer,
                        GrossValue = p.GrossValue
                    }),
                    Items = package.Items?.Select(i => new DeliveryOrderItem
                    {
                        Name = i.Name,
                        ProductBarcode = i.ProductBarcode,
                        AdditionValue = i.AdditionValue,
                        DiscountValue = i.DiscountValue,
                        Observations = i.Observations,
                        TotalValue = i.TotalValue,
                        Id = i.Id,
                        Quantity = i.Quantity,
                        SellValue = i.SellValue,
                        SubItemsValue = i.SubItemsValue,
                        Printers = i.Printers?.Select(p => new Printer.Application.Models.PrinterModel
                        {
                            Id = p.Id ?? Guid.Empty,
                            IpAddress = p.IpAddress,
                            Name = p.PrinterName,
                            Port = p.Port?.ToString(),
                            PrinterModelName = p.PrinterModelName,
                            PrinterTypeName = p.PrinterTypeName,
                            WindowsPrinterName = p.WindowsPrinterName
                        }),
                        SubItems = i.SubItems?.Select(s => new DeliveryOrderItem
                        {
                            Name = s.Name,
                            ProductBarcode = s.ProductBarcode,
                            AdditionValue = s.AdditionValue,
                            DiscountValue = s.DiscountValue,
                            Observations = s.Observations,
                            TotalValue = s.TotalValue,
                            Id = s.Id,
                            Quantity = s.Quantity,
                            SellValue = s.SellValue,
                            SubItemsValue = s.SubItemsValue,
                            Printers = s.Printers?.Select(p => new Printer.Application.Models.PrinterModel
                            {
                                Id = p.Id ?? Guid.Empty,
                                IpAddress = p.IpAddress,
                                Name = p.PrinterName,
                                Port = p.Port?.ToString(),
                                PrinterModelName = p.PrinterModelName,
                                PrinterTypeName = p.PrinterTypeName,
                                WindowsPrinterName = p.WindowsPrinterName
                            }),
                            SubItems = null
                        })
                    }),
                    HeaderInformation = new Draberix.Printer.Application.Models.HeaderInformation
                    {
                        Header = new Draberix.Printer.Application.Models.HeaderModel
                        {
                            Addresses = package.Company.MainAddress.AddressLine1 + ", " + package.Company.MainAddress?.AddressNumber,
                            Neighborhood = package.Company.MainAddress.Neighborhood,
                            StateRegistration = package.Company.StateRegistration,
                            ZipCode = package.Company.MainAddress.ZipCode,
                            CityName = package.Company.MainAddress.CityName,
                            TradingName = package.Company.TradingName,
                            Cnpj = package.Company.DocumentNumber
                        },
                        Footer = new Draberix.Printer.Application.Models.FooterModel
                        {
                            PosVersion = pos.PosVersion,
                            PosCode = pos.Code,
                            OperatorLogin = package.CreatedBy
                        },
                        MovementDate = await _timeZoneConverter.ConvertDateTime(package.OrderDate),
                        EmissionDate = await _timeZoneConverter.ConvertDateTime(package.OrderDate),
                        CashierOpeningDateTime = await _timeZoneConverter.ConvertDateTime(package.OrderDate)
                    },
                    Printer = new Draberix.Printer.Application.Models.PrinterModel()
                    {
                        Name = package.PrinterDefault.Name,
                        IpAddress = package.PrinterDefault.IpAddress,
                        Port = Convert.ToString(package.PrinterDefault.Port),
                        PrinterModelName = package.PrinterDefault.PrinterModelName,
                        PrinterTypeName = package.PrinterDefault.PrinterTypeName,
                        Id = package.PrinterDefault.Id ?? Guid.Empty,
                        WindowsPrinterName = package.PrinterDefault.WindowsPrinterName
                    }
                };

                // Whether or not this print succeeds, the save method also runs the delivery retry
                // pass.
                await SaveDeliveryPrintingPackage(deliveryOrder).ConfigureAwait(false);
            }
            else
            {
                // For a cancelled order at StepCode 1 or lower, nothing new is printed, and only
                // stored delivery jobs get another attempt.
                await RetryDeliveryPrintingPackages().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Prints one delivery order, stores it on failure, and then retries stored delivery
        /// orders. A successful print is never stored.
        /// </summary>
        public async Task SaveDeliveryPrintingPackage(DeliveryOrder package)
        {
            if (!await _printerService.PrintOrderCenterPackage(package))
            {
                // The key joins the prefix, ShortIntegrationId and the default string form of the
                // local current time, with no separators.
                var key = "DeliveryOrderPackage" + package.ShortIntegrationId + DateTime.Now.ToString();

                var repositoryPackage = new RemotePackageModel<Printer.Application.Models.DeliveryOrder>
                {
                    Key = key,
                    Package = package
                };

                _deliveryPersistRepository.Save(repositoryPackage);
            }

            // The retry runs after the save, so a package stored just above is already in the
            // repository when the retry pass reads it.
            await RetryDeliveryPrintingPackages().ConfigureAwait(false);
        }

        /// <summary>
        /// Prints each job in turn, storing each failure, and then runs one retry pass over all
        /// stored remote jobs. An empty list goes straight to the retry, while a null list throws
        /// on the foreach before the retry.
        /// </summary>
        public async Task SaveRemotePrintingPackages(List<RemotePrintingPackage> packages)
        {
            // The counter starts at 1 and grows only on failures. This keeps failed jobs from the
            // same call apart even when Title and timestamp match.
            var count = 1;
            foreach (var package in packages)
            {
                if (!await _printerService.PrintRemotePackage(package))
                {
                    // For example, if the first two jobs succeed and the third and fourth fail,
                    // their keys start with "RemotePrintingPackage_1" and
                    // "RemotePrintingPackage_2", each followed by its Title and the current time
                    // text.
                    var key = "RemotePrintingPackage_" + count + package.Title + DateTime.Now.ToString();
                    count++;

                    var repositoryPackage = new RemotePackageModel<RemotePrintingPackage>
                    {
                        Key = key,
                        Package = package
                    };

                    _remotePrintingPersistRepository.Save(repositoryPackage);
                }
            }

            // The retry pass re-reads storage and so includes jobs just stored here; a job stored
            // here is printed again right away only if its CreatedOn falls within the last five
            // minutes.
            await RetryRemotePrintingPackages().ConfigureAwait(false);
        }

        /// <summary>
        /// Follows the same print, store-on-failure and retry sequence as
        /// SaveRemotePrintingPackages, but uses PrintOrderRemotePackage and the delivery remote
        /// repositories.
        /// </summary>
        public async Task SaveDeliveryRemotePrintingPackages(List<DeliveryRemotePrintingPackage> packages)
        {
            var count = 1;
            foreach (var package in packages)
            {
                if (!await _printerService.PrintOrderRemotePackage(package))
                {
                    // The counter works as in SaveRemotePrintingPackages, with
                    // "DeliveryRemotePrintingPackage_" as the prefix.
                    var key = "DeliveryRemotePrintingPackage_" + count + package.Title + DateTime.Now.ToString();
                    count++;

                    var repositoryPackage = new RemotePackageModel<DeliveryRemotePrintingPackage>
                    {
                        Key = key,
                        Package = package
                    };

                    _deliveryRemotePersistRepository.Save(repositoryPackage);
                }
            }

            await RetryDeliveryRemotePackages().ConfigureAwait(false);
        }

        public Task<IEnumerable<RemotePackageModel<DeliveryOrder>>> GetDeliveryPrintingPackages()
        {
            // When Queryable returns null, the ?. passes that null through, so the task completes
            // with a null sequence rather than an empty one.
            return Task.FromResult(_deliveryRepositoryService.Queryable()?.AsEnumerable());
        }


        public Task<IEnumerable<RemotePackageModel<RemotePrintingPackage>>> GetRemotePrintingPackages()
        {
            // Callers such as RetryRemotePrintingPackages must allow for a null result, as in the
            // delivery getter.
            return Task.FromResult(_remotePrintingRepositoryService.Queryable()?.AsEnumerable());
        }

        public Task<IEnumerable<RemotePrintingPackage>> GetUnprintedSalesPrintingPackage()
        {
            // The ?. skips the whole Select chain when Queryable is null. Otherwise only the
            // Package of each stored entry is projected, and its key is dropped.
            return Task.FromResult(_remotePrintingRepositoryService.Queryable()?.Select(n => n.Package).AsEnumerable());
        }

        public Task<IEnumerable<RemotePackageModel<DeliveryRemotePrintingPackage>>> GetDeliveryRemotePrintingPackages()
        {
            // Like the other getters, this passes a null Queryable through as a null result.
            return Task.FromResult(_deliveryRemoteRepositoryService.Queryable()?.AsEnumerable());
        }

        /// <summary>
        /// Runs one pass over stored remote jobs. Recent jobs are reprinted, with at most one
        /// failed attempt per printer IP address, while expired ones are dropped.
        /// </summary>
        public async Task RetryRemotePrintingPackages()
        {
            // The list starts empty, so a null result from the getter leaves nothing to loop over.
            var listRemotePrintingPackage = new List<RemotePackageModel<RemotePrintingPackage>>();

            var remotePrintingPackageList = await GetRemotePrintingPackages();

            if (remotePrintingPackageList != null)
                listRemotePrintingPackage = remotePrintingPackageList.ToList();

            // The counter holds how many jobs the loop has fully handled; the catch uses it as its
            // upper bound.
            var count = 0;
            // Printer IP addresses that failed during this pass are recorded here so later jobs
            // for the same printer are not tried again in this pass.
            var listPrinterError = new List<string>();

            try
            {
                foreach (var package in listRemotePrintingPackage)
                {
                    // Only jobs created within the last five minutes of local time are retried.
                    // For example, a job created 2 minutes ago is attempted, while one created 10
                    // minutes ago is deleted unprinted.
                    if (package.Package.CreatedOn >= DateTime.Now.AddMinutes(-5))
                    {
                        // A job whose printer already failed in this pass is neither printed nor
                        // deleted, so it stays stored for the next pass.
                        if (!listPrinterError.Contains(package.Package.Printer.IpAddress))
                        {
                            if (!await _printerService.PrintRemotePackage(package.Package))
                            {
                                // After a failure, the job stays stored and its printer is blocked
                                // for the rest of this pass. For example, if jobs A and B share IP
                                // x and A fails, B is skipped and both remain stored.
                                listPrinterError.Add(package.Package.Printer.IpAddress);
                            }
                            else
                            {
                                // A printed job is removed by its key so no later pass prints it
                                // again.
                                _remotePrintingPersistRepository.Delete(package.Key);
                            }
                        }
                    }
                    else
                    {
                        // A job older than five minutes is discarded by its key without an attempt
                        // to print it.
                        _remotePrintingPersistRepository.Delete(package.Key);
                    }

                    // The counter is incremented only after the job is handled, so a job that
                    // throws mid-processing is not counted.
                    count++;
                }
            }
            catch
            {
                // If an exception escapes the loop, every job already walked through is deleted,
                // except those whose printer failed in this pass. The job being processed when the
                // exception was thrown was not counted yet, so it stays stored.
                if (count > 0)
                {
                    for (var i = 0; i < count; i++)
                    {
                        // Printer?. gives a null address for a job without a printer;
                        // List.Contains accepts null, so such a job counts as not failed. The
                        // catch does not rethrow, so callers see this retry complete normally.
                        if (!listPrinterError.Contains(listRemotePrintingPackage[i].Package.Printer?.IpAddress))
                            _remotePrintingPersistRepository.Delete(listRemotePrintingPackage[i].Key);
                    }
                }
            }
        }
    }
}
