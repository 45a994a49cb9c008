/*
 * Builds print packages from an order check's items, sends them to each item's configured printers
 * and prints them, and also prints cancellation slips and payment lists for order checks.
 * GenerateRemotePrintingPackages groups active items, then canceled items, into packages per
 * printer and origin. It hands the combined list to SaveRemotePrintingPackages, which keys, logs
 * and prints each package through PrintRemotePackage. Every print path gets its printer service
 * from ChoosePrinter, which maps the printer type text to a Windows, Ethernet or no-op service.
 * PrintRemotePackages reads stored packages through the query repository and deletes, through the
 * persist repository, those that printed or have expired, while PrintCancel and PrintPaymentList
 * copy request models into the printer library's models before printing.
 */
using Draberix.OrderCheck.Application.RequestModels;
using Draberix.OrderCheck.Application.Services;
using Draberix.OrderCheck.Core.Infrastructure;
using Draberix.Printer.Application.Enums;
using Draberix.Printer.Application.Models;
using Draberix.Printer.Application.Services;
using Draberix.Printer.EthernetWin.Infrastructure.Services;
using Draberix.Printer.None.Infrastructure;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OrderCheckStatus = Draberix.OrderCheck.Application.Enums.Status;
using PrintStatus = Draberix.Printer.Application.Models.Status;

namespace Draberix.OrderCheck.Infrastructure.Services
{
    /// <summary>
    /// Keeps no state besides the three injected dependencies, so calls share nothing except what
    /// the repositories store; each print call builds a fresh printer service through
    /// ChoosePrinter.
    /// </summary>
    public class RemotePrintingService : IRemotePrintingService
    {
        #region Readonly

        /// <summary>
        /// Used here only to delete stored packages by Key: after a successful print, after a
        /// package expires, or in the catch path of PrintRemotePackages.
        /// </summary>
        private readonly IPersistRepository<RemotePrintingPackage> _remotePrintingPersistRepository;
        /// <summary>
        /// Source of stored packages; GetRemotePrintingPackages reads its Queryable and
        /// PrintRemotePackages iterates the result.
        /// </summary>
        private readonly IQueryRepository<RemotePrintingPackage> _remotePrintingRepositoryService;
        /// <summary>
        /// Receives each package in SaveRemotePrintingPackages after its Key is set and before it
        /// is printed, so the logged package already carries its key.
        /// </summary>
        private readonly ILogRemotePackageService _logRemotePackageService;

        #endregion

        #region Construtor

        /// <summary>
        /// Stores the dependencies as given, with no null checks, so a missing dependency only
        /// shows up when a method that uses it runs.
        /// </summary>
        public RemotePrintingService(
            IPersistRepository<RemotePrintingPackage> remotePrintingPersistRepository,
            IQueryRepository<RemotePrintingPackage> remotePrintingRepositoryService,
            ILogRemotePackageService logRemotePackageService)
        {
            _remotePrintingPersistRepository = remotePrintingPersistRepository;
            _remotePrintingRepositoryService = remotePrintingRepositoryService;
            _logRemotePackageService = logRemotePackageService;
        }

        #endregion

        #region Methods       

        /// <summary>
        /// Builds packages in two passes over the check's items that have PrintOut set: first the
        /// items not canceled, with IsCancel false, then the canceled ones, with IsCancel true. In
        /// each pass an item goes both to printers whose origin equals the request's OringinName
        /// and to printers with no origin, skipping any printer whose type is TELA in any letter
        /// case. Packages from both passes are saved and printed together in one awaited background
        /// run; if neither pass yields a package, nothing is saved.
        /// </summary>
        public async Task GenerateRemotePrintingPackages(OrderCheckRequestModel package)
        {
            // Working list for the current pass; it is also the lookup used to find an existing
            // package for the same printer, so a later item can be appended to a package built for
            // an earlier one.
            List<RemotePrintingPackage> packages = new List<RemotePrintingPackage>();
            // Printers are matched against this origin by exact, case-sensitive equality; a null
            // origin skips the origin branch, so only printers with no origin are used.
            var posOrigin = package.OringinName;

            // Tells whether the current item must get its own packages instead of joining an
            // existing one; with the sort below it ends up false for every non-split item and true
            // for every split item.
            bool group_blocked = false;
            // The whole active pass, including the Task.Delay inside it, is skipped when no item
            // is both printable and not canceled.
            if (package.OrderCheck.Items.Any(n => !n.IsCanceled && n.PrintOut))
            {
                // OrderBy on a bool puts false before true and keeps the original order within
                // each group, so every item not split on sale is visited before every split item.
                // Example: items A (split), B and C (not split) are visited as B, C, A.
                foreach (var itemOrder in package.OrderCheck.Items.Where(n => n.PrintOut && !n.IsCanceled).OrderBy(n => n.IsSplitOnSale).ToList())
                {
                    // The previous item's flag, carried by the assignment at the end of the loop,
                    // can be true only if the previous item was split, and the sort means the
                    // current item is then split too; so this is true exactly when the current
                    // item is split.
                    group_blocked = group_blocked || itemOrder.IsSplitOnSale;

                    //Procura pelas impressoras padrão
                    var printers = itemOrder.Printers?.Where(n => n.OrderOriginName == posOrigin && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();
                    //Caso seja a via de preparo
                    if (printers?.Count > 0 && posOrigin != null)
                    {
                        // Only printers whose OrderOriginName equals the request origin and whose
                        // PrinterTypeName is not empty reach this loop; a null Printers list on
                        // the item makes the list null and skips the branch.
                        foreach (var printer in printers)
                        {
                            // TELA printers never receive a package, since the type is compared
                            // after ToUpper. A new package is built when the list is empty, when
                            // group_blocked is set, or when no package exists yet for this printer
                            // id and origin; otherwise the item is appended to that package.
                            if (printer.PrinterTypeName.ToUpper() != "TELA")
                            {
                                //Insere uma nova linha caso não exista ainda ou se a situação da variável for TRUE
                                if ((packages.Count == 0) || group_blocked || packages.FirstOrDefault(n => n.Printer.Id == printer.PrinterId && n.Origin == printer.OrderOriginName) == null)
                                {
                                    //De acordo com a quantidade
                                    for (int i = 0; i < itemOrder.Quantity; i++)
                                    {
                                        // The loop runs up to Quantity times, but the break below
                                        // ends it after one package unless the item is split, so a
                                        // split item with Quantity 3 yields three packages and a
                                        // non-split item yields one; Quantity zero or less yields
                                        // none. Title is "Cartao: code  - Mesa: table" when the
                                        // table number is above zero, else "Cartão: code" for a
                                        // non-group check, else "Mesa: code"; a null table number
                                        // is not above zero. Example: code 15 and table 4 give
                                        // "Cartao: 15  - Mesa: 4".
                                        packages.Add(new RemotePrintingPackage
                                        {
                                            Title = package.OrderCheck.TableNumber > 0 ? $"Cartao: {package.OrderCheck.OrderCheckCode}  - Mesa: {package.OrderCheck.TableNumber}" : !package.OrderCheck.IsGroupCheck ? $"Cartão: {package.OrderCheck.OrderCheckCode}" : $"Mesa: {package.OrderCheck.OrderCheckCode}",
                                            PackageType = package.PackageType.ToString(),
                                            Origin = printer.OrderOriginName,
                                            Printer = new PrinterModel()
                                            {
                                                WindowsPrinterName = printer.WindowsPrinterName,
                                                Id = printer?.PrinterId ?? Guid.Empty,
                                                IpAddress = printer.IpAddress,
                                                Name = printer.PrinterName,
                                                Port = printer.Port.GetValueOrDefault().ToString(),
                                                PrinterModelName = printer.PrinterModelName,
                                                PrinterTypeName = printer.PrinterTypeName
                                            },
                                            OrderCheckCode = package.OrderCheck.OrderCheckCode,
                                            OrderCheckTableCode = package.OrderCheck.TableNumber.GetValueOrDefault(),
                                            IsCancel = false,
                                            PosCode = package.PosCode,
                                            CreatedBy = package.CreatedBy,
                                            CreatedOn = DateTime.Now,
                                            Observation = package.OrderCheck.Observation,
                                            ConsumerName = package.OrderCheck.IsGroupCheck ? itemOrder.ClientName : package.OrderCheck.CustomerName,
                                            Items = new List<RemotePrintingItem>
                                            {
                                                new RemotePrintingItem
                                                {
                                                    // A split item's package lists a quantity of 1, one
                                                    // package per unit; otherwise the item's full
                                                    // Quantity goes on its single package. Product notes
                                                    // are copied into new ProductNote objects, and a
                                                    // null notes list stays null rather than becoming
                                                    // empty.
                                                    Observation = itemOrder.Observation,
                                                    ProductCodeBar = itemOrder.ProductBarCode,
                                                    ProductName = itemOrder.ProductShortName,
                                                    Quantity = itemOrder.IsSplitOnSale ? 1 : itemOrder.Quantity,
                                                    ComboName = itemOrder.ComboName,
                                                    ComboId = itemOrder.ComboId.GetValueOrDefault(),
                                                    ComboQuantity = itemOrder.ComboQuantity,
                                                    ComboObservation = itemOrder.ComboObservation,
                                                    ProductNoteList = itemOrder.ProductNotes?.Select(n => new ProductNote
                                                    {
                                                        ProductNoteName = n.ProductNoteName,
                                                        ProductNoteType = n.ProductNoteType
                                                    }).ToList()
                                                }
                                            }
                                        });

                                        // Split items keep looping to get one package per unit;
                                        // all other items stop after their first package.
                                        if (!itemOrder.IsSplitOnSale)
                                            break;

                                    }
                                }
                                else
                                {
                                    // Reached only when the list is non-empty, group_blocked is
                                    // false and a package for this printer id and origin exists,
                                    // so First finds the package the check found. The item joins
                                    // it with its full quantity, and the package keeps the title,
                                    // observation and consumer name set by the item that created
                                    // it. Example: non-split items A (qty 2) and B (qty 1) for
                                    // printer P give one package listing A×2 and B×1.
                                    var existingPackage = packages.First(n => n.Printer.Id == printer.PrinterId && n.Origin == printer.OrderOriginName);
                                    existingPackage?.Items.Add(new RemotePrintingItem
                                    {
                                        Observation = itemOrder.Observation,
                                        ProductCodeBar = itemOrder.ProductBarCode,
                                        ProductName = itemOrder.ProductShortName,
                                        Quantity = itemOrder.Quantity,
                                        ComboName = itemOrder.ComboName,
                                        ComboId = itemOrder.ComboId.GetValueOrDefault(),
                                        ComboQuantity = itemOrder.ComboQuantity,
                                        ComboObservation = itemOrder.ComboObservation,
                                        ProductNoteList = itemOrder.ProductNotes?.Select(n => new ProductNote
                                        {
                                            ProductNoteName = n.ProductNoteName,
                                            ProductNoteType = n.ProductNoteType
                                        }).ToList()
                                    });
                                }

                            }
                        }
                    }


                    //Caso a via de preparo não atenda, procura na via ""
                    var printersNull = itemOrder.Printers?.Where(n => string.IsNullOrEmpty(n.OrderOriginName) && !string.IsNullOrEmpty(n.PrinterTypeName))?.ToList();
                    // This branch runs for every item whether or not the origin branch above
                    // produced packages, so an item with printers in both lists is printed on
                    // both. It takes printers whose OrderOriginName is null or empty and whose
                    // type is not empty.
                    if (printersNull?.Count > 0)
                    {
                        foreach (var printer in printersNull)
                        {
                            // TELA printers are skipped in any letter case, as in the origin
                            // branch.
                            if (printer.PrinterTypeName?.ToUpper() != "TELA")
                            {
                                //Insere uma nova linha caso não exista ainda ou se a situação da variável for TRUE
                                if ((packages.Count == 0) || group_blocked || packages.FirstOrDefault(n => n.Printer.Id == printer.PrinterId && (n.Origin) == null) == null)
                                {
                                    // Same creation rule and per-unit loop as the origin branch,
                                    // except that an existing package matches on printer id with a
                                    // null Origin, which keeps these packages apart from
                                    // origin-matched packages for the same printer.
                                    for (int i = 0; i < itemOrder.Quantity; i++)
                                    {
                                        // Fields follow the origin branch's packages; only the
                                        // printer and its Origin differ.
                                        packages.Add(new RemotePrintingPackage
                                        {
                                            Title = package.OrderCheck.TableNumber > 0 ? $"Cartao: {package.OrderCheck.OrderCheckCode}  - Mesa: {package.OrderCheck.TableNumber}" : !package.OrderCheck.IsGroupCheck ? $"Cartão: {package.OrderCheck.OrderCheckCode}" : $"Mesa: {package.OrderCheck.OrderCheckCode}",
                                            PackageType = package.PackageType.ToString(),
                                            Origin = printer.OrderOriginName,
                                            Printer = new PrinterModel()
                                            {
                                                WindowsPrinterName = printer?.WindowsPrinterName,
                                                Id = printer?.PrinterId ?? Guid.Empty,
                                                IpAddress = printer.IpAddress,
                                                Name = printer.PrinterName,
                                                Port = printer.Port.GetValueOrDefault().ToString(),
                                                PrinterModelName = printer.PrinterModelName,
                                                PrinterTypeName = printer.PrinterTypeName
                                            },
                                            OrderCheckCode = package.OrderCheck.OrderCheckCode,
                                            OrderCheckTableCode = package.OrderCheck.TableNumber.GetValueOrDefault(),
                                            IsCancel = false,
                                            PosCode = package.PosCode,
                                            CreatedBy = package.CreatedBy,
                                            CreatedOn = DateTime.Now,
                                            Observation = package.OrderCheck.Observation,
                                            ConsumerName = package.OrderCheck.IsGroupCheck ? itemOrder.ClientName : package.OrderCheck.CustomerName,
                                            Items = new List<RemotePrintingItem>
                                            {
                                                new RemotePrintingItem
                                                {
                                                    // Same quantity rule as the origin branch: 1 for a
                                                    // split item, the full Quantity otherwise.
                                                    Observation = itemOrder.Observation,
                                                    ProductCodeBar = itemOrder.ProductBarCode,
                                                    ProductName = itemOrder.ProductShortName,
                                                    Quantity = itemOrder.IsSplitOnSale ? 1 : itemOrder.Quantity,
                                                    ComboName = itemOrder.ComboName,
                                                    ComboId = itemOrder.ComboId.GetValueOrDefault(),
                                                    ComboQuantity = itemOrder.ComboQuantity,
                                                    ComboObservation = itemOrder.ComboObservation,
                                                    ProductNoteList = itemOrder.ProductNotes?.Select(n => new ProductNote
                                                    {
                                                        ProductNoteName = n.ProductNoteName,
                                                        ProductNoteType = n.ProductNoteType
                                                    }).ToList()
                                                }
                                            }
                                        });

                                        // As in the origin branch, only split items continue past
                                        // the first package.
                                        if (!itemOrder.IsSplitOnSale)
                                            break;
                                    }
                                }
                                else
                                {
                                    // This lookup uses the same null-origin match as the check
                                    // above, so it finds the package the check found.
                                    var existingPackage = packages.First(n => n.Printer.Id == printer.PrinterId && (n.Origin) == null);
                                    // This branch is reached only while group_blocked is false,
                                    // which means only non-split items, so appending the full
                                    // Quantity matches what a new package would have listed.
                                    existingPackage?.Items.Add(new RemotePrintingItem
                                    {
                                        Observation = itemOrder.Observation,
                                        ProductCodeBar = itemOrder.ProductBarCode,
                                        ProductName = itemOrder.ProductShortName,
                                        Quantity = itemOrder.Quantity,
                                        ComboName = itemOrder.ComboName,
                                        ComboId = itemOrder.ComboId.GetValueOrDefault(),
                                        ComboQuantity = itemOrder.ComboQuantity,
                                        ComboObservation = itemOrder.ComboObservation,
                                        ProductNoteList = itemOrder.ProductNotes?.Select(n => new ProductNote
                                        {
                                            ProductNoteName = n.ProductNoteName,
                                            ProductNoteType = n.ProductNoteType
                                        }).ToList()
                                    });
                                }
                            }
                        }
                    }
                    // Carries this item's split flag to the next iteration; together with the OR
                    // at the top of the loop and the sort, it keeps group_blocked false for
                    // non-split items and true for split ones.
                    group_blocked = itemOrder.IsSplitOnSale;
                }

                // Pauses about one millisecond once the whole active pass is done; no list is
                // touched by it.
                await Task.Delay(1);
            }

            // Final list handed to saving: active-item packages first, then the canceled-item
            // packages appended after the second pass.
            var printingPackages = new List<RemotePrintingPackage>();
            // The same package objects move into the final list; packages is then pointed at a
            // fresh list for the canceled pass.
            if (packages.Count > 0)
                packages.ForEach(printingPackages.Add);

            //Reset da lista de pacotes
            packages = new List<RemotePrintingPackage>();

            // Second pass, for canceled printable items. Because packages was reset, lookups here
            // see only this pass's packages, so a canceled item never joins an active item's
            // package. There is no group_blocked or split handling: each printer gets at most one
            // package per origin kind, and each item is listed with its full Quantity.
            if (package.OrderCheck.Items.Any(n => n.IsCanceled && n.PrintOut))
            {
                // Items keep their original order here, with no sort by the split flag.
                foreach (var itemOrder in package.OrderCheck.Items.Where(n => n.PrintOut && n.IsCanceled).ToList())
                {
                    //Procura pelas impressoras padrão
                    var printers = itemOrder.Printers?.Where(n => n.OrderOriginName == posOrigin && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();
                    //Caso seja a via de preparo
                    if (printers?.Count > 0 && posOrigin != null)
                    {
                        // Same origin filter as the active pass: origin equal to the request's,
                        // non-empty type, and a non-null request origin.
                        foreach (var printer in printers)
                        {
                            // TELA printers get no cancellation package either.
                            if (printer.PrinterTypeName.ToUpper() != "TELA")
                            {
                                // A new package is created only when none exists yet for this
                                // printer id and origin; otherwise the item is appended to it
                                // below.
                                if ((packages.Count == 0) || packages.FirstOrDefault(n => n.Printer.Id == printer.PrinterId && n.Origin == printer.OrderOriginName) == null)
                                {
                                    // IsCancel is true on every package of this pass and is the
                                    // only package field set differently from the active pass;
                                    // Title and ConsumerName follow the same rules.
                                    packages.Add(new RemotePrintingPackage
                                    {
                                        Title = package.OrderCheck.TableNumber > 0 ? $"Cartao: {package.OrderCheck.OrderCheckCode}  - Mesa: {package.OrderCheck.TableNumber}" : !package.OrderCheck.IsGroupCheck ? $"Cartão: {package.OrderCheck.OrderCheckCode}" : $"Mesa: {package.OrderCheck.OrderCheckCode}",
                                        PackageType = package.PackageType.ToString(),
                                        Origin = printer.OrderOriginName,
                                        Printer = new PrinterModel()
                                        {
                                            WindowsPrinterName = printer?.WindowsPrinterName,
                                            Id = printer?.PrinterId ?? Guid.Empty,
                                            IpAddress = printer.IpAddress,
                                            Name = printer.PrinterName,
                                            Port = printer.Port.GetValueOrDefault().ToString(),
                                            PrinterModelName = printer.PrinterModelName,
                                            PrinterTypeName = printer.PrinterTypeName
                                        },
                                        OrderCheckCode = package.OrderCheck.OrderCheckCode,
                                        OrderCheckTableCode = package.OrderCheck.TableNumber.GetValueOrDefault(),
                                        IsCancel = true,
                                        PosCode = package.PosCode,
                                        CreatedBy = package.CreatedBy,
                                        CreatedOn = DateTime.Now,
                                        Observation = package.OrderCheck.Observation,
                                        ConsumerName = package.OrderCheck.IsGroupCheck ? itemOrder.ClientName : package.OrderCheck.CustomerName,
                                        Items = new List<RemotePrintingItem>
                                        {
                                            new RemotePrintingItem
                                            {
                                                // A canceled item always lists its full Quantity,
                                                // even when it is split on sale.
                                                Observation = itemOrder.Observation,
                                                ProductCodeBar = itemOrder.ProductBarCode,
                                                ProductName = itemOrder.ProductShortName,
                                                Quantity = itemOrder.Quantity,
                                                ComboName = itemOrder.ComboName,
                                                ComboId = itemOrder.ComboId.GetValueOrDefault(),
                                                ComboQuantity = itemOrder.ComboQuantity,
                                                ComboObservation = itemOrder.ComboObservation,
                                                ProductNoteList = itemOrder.ProductNotes?.Select(n => new ProductNote
                                                {
                                                    ProductNoteName = n.ProductNoteName,
                                                    ProductNoteType = n.ProductNoteType
                                                }).ToList()
                                            }
                                        }
                                    });
                                }
                                else
                                {
                                    // Finds the package the check above found; the canceled item
                                    // joins it, and fields such as ConsumerName stay those of the
                                    // creating item.
                                    var existingPackage = packages.First(n => n.Printer.Id == printer.PrinterId && n.Origin == printer.OrderOriginName);
                                    existingPackage?.Items.Add(new RemotePrintingItem
                                    {
                                        Observation = itemOrder.Observation,
                                        ProductCodeBar = itemOrder.ProductBarCode,
                                        ProductName = itemOrder.ProductShortName,
                                        Quantity = itemOrder.Quantity,
                                        ComboName = itemOrder.ComboName,
                                        ComboId = itemOrder.ComboId.GetValueOrDefault(),
                                        ComboQuantity = itemOrder.ComboQuantity,
                                        ComboObservation = itemOrder.ComboObservation,
                                        ProductNoteList = itemOrder.ProductNotes?.Select(n => new ProductNote
                                        {
                                            ProductNoteName = n.ProductNoteName,
                                            ProductNoteType = n.ProductNoteType
                                        }).ToList()
                                    });
                                }
                            }
                        }
                    }


                    //Caso a via de preparo não atenda, procura na via ""
                    var printersNull = itemOrder.Printers?.Where(n => string.IsNullOrEmpty(n.OrderOriginName) && !string.IsNullOrEmpty(n.PrinterTypeName))?.ToList();
                    // Printers with no origin are processed for every canceled item too,
                    // independent of the origin branch.
                    if (printersNull?.Count > 0)
                    {
                        foreach (var printer in printersNull)
                        {
                            // TELA printers are skipped; the filter above has already ruled out a
                            // null or empty type before ToUpper.
                            if (printer.PrinterTypeName.ToUpper() != "TELA")
                            {
                                // Matches existing packages by printer id and a null Origin,
                                // keeping these packages apart from origin-matched ones.
                                if ((packages.Count == 0) || packages.FirstOrDefault(n => n.Printer.Id == printer.PrinterId && (n.Origin) == null) == null)
                                {
                                    // One cancellation package per printer with no origin, with
                                    // IsCancel set and the item at full quantity.
                                    packages.Add(new RemotePrintingPackage
                                    {
                                        Title = package.OrderCheck.TableNumber > 0 ? $"Cartao: {package.OrderCheck.OrderCheckCode}  - Mesa: {package.OrderCheck.TableNumber}" : !package.OrderCheck.IsGroupCheck ? $"Cartão: {package.OrderCheck.OrderCheckCode}" : $"Mesa: {package.OrderCheck.OrderCheckCode}",
                                        PackageType = package.PackageType.ToString(),
                                        Origin = printer.OrderOriginName,
                                        Printer = new PrinterModel()
                                        {
                                            WindowsPrinterName = printer?.WindowsPrinterName,
                                            Id = printer?.PrinterId ?? Guid.Empty,
                                            IpAddress = printer.IpAddress,
                                            Name = printer.PrinterName,
                                            Port = printer.Port.GetValueOrDefault().ToString(),
                                            PrinterModelName = printer.PrinterModelName,
                                            PrinterTypeName = printer.PrinterTypeName
                                        },
                                        OrderCheckCode = package.OrderCheck.OrderCheckCode,
                                        OrderCheckTableCode = package.OrderCheck.TableNumber.GetValueOrDefault(),
                                        IsCancel = true,
                                        PosCode = package.PosCode,
                                        CreatedBy = package.CreatedBy,
                                        CreatedOn = DateTime.Now,
                                        Observation = package.OrderCheck.Observation,
                                        ConsumerName = package.OrderCheck.IsGroupCheck ? itemOrder.ClientName : package.OrderCheck.CustomerName,
                                        Items = new List<RemotePrintingItem>
                                        {
                                            new RemotePrintingItem
                                            {
                                                Observation = itemOrder.Observation,
                                                ProductCodeBar = itemOrder.ProductBarCode,
                                                ProductName = itemOrder.ProductShortName,
                                                Quantity = itemOrder.Quantity,
                                                ComboName = itemOrder.ComboName,
                                                ComboId = itemOrder.ComboId.GetValueOrDefault(),
                                                ComboQuantity = itemOrder.ComboQuantity,
                                                ComboObservation = itemOrder.ComboObservation,
                                                ProductNoteList = itemOrder.ProductNotes?.Select(n => new ProductNote
                                                {
                                                    ProductNoteName = n.ProductNoteName,
                                                    ProductNoteType = n.ProductNoteType
                                                }).ToList()
                                            }
                                        }
                                    });
                                }
                                else
                                {
                                    // Like the order fallback, this looks up by null origin, the
                                    // same match as the check above.
                                    var existingPackage = packages.First(n => n.Printer.Id == printer.PrinterId && (n.Origin) == null);
                                    // Appends the canceled item, at full quantity, to the package
                                    // this printer already has in this pass.
                                    existingPackage?.Items.Add(new RemotePrintingItem
                                    {
                                        Observation = itemOrder.Observation,
                                        ProductCodeBar = itemOrder.ProductBarCode,
                                        ProductName = itemOrder.ProductShortName,
                                        Quantity = itemOrder.Quantity,
                                        ComboName = itemOrder.ComboName,
                                        ComboId = itemOrder.ComboId.GetValueOrDefault(),
                                        ComboQuantity = itemOrder.ComboQuantity,
                                        ComboObservation = itemOrder.ComboObservation,
                                        ProductNoteList = itemOrder.ProductNotes?.Select(n => new ProductNote
                                        {
                                            ProductNoteName = n.ProductNoteName,
                                            ProductNoteType = n.ProductNoteType
                                        }).ToList()
                                    });
                                }
                            }
                        }
                    }
                }
            }

            // Canceled-item packages go after the active ones, so they are saved and printed in
            // that order.
            if (packages.Any())
                packages.ForEach(printingPackages.Add);

            // Saving and printing run on a thread-pool task that this method awaits, so the
            // caller's await completes only after every package has been logged and a print
            // attempted; an exception from saving reaches the caller, and ConfigureAwait(false)
            // keeps the continuation off any captured context.
            if (printingPackages.Count > 0)
                await Task.Run(async () => await SaveRemotePrintingPackages(printingPackages)).ConfigureAwait(false);
        }

        /// <summary>
        /// Prints a cancellation slip for the request's check or for a set of linked checks, and
        /// returns what the printer service reports. With a non-empty OrderChecksCodeLinked, every
        /// model in orderChecks is sent with the request check's code, group flag and total;
        /// otherwise the request check is sent alone. The copied items include canceled ones.
        /// </summary>
        public async Task<bool> PrintCancel(OrderCheckListRequestModel package, List<Draberix.OrderCheck.Application.Model.OrderCheckModel> orderChecks)
        {
            // A null request printer gives a model of type None, which ChoosePrinter turns into
            // the no-op service; a null Id becomes Guid.Empty and a null Port becomes "0".
            IPrinterService printer = package.Printer != null ? 
                ChoosePrinter(new PrinterModel()
                {
                    PrinterTypeName = package.Printer.PrinterTypeName,
                    WindowsPrinterName = package.Printer.WindowsPrinterName,
                    Id = package.Printer.Id ?? Guid.Empty,
                    IpAddress = package.Printer.IpAddress,
                    Name = package.Printer.Name,
                    PrinterModelName = package.Printer.PrinterModelName,
                    Port = package.Printer.Port.GetValueOrDefault().ToString()
                }) : ChoosePrinter(new PrinterModel()
                {
                    PrinterTypeName = "None",
                    WindowsPrinterName = "",
                    Id = Guid.Empty,
                    IpAddress = "",
                    Name = "None",
                    PrinterModelName = "None",
                    Port = ""
                });

            // Stays an empty model when the request has no check; the single-check call then
            // prints an empty model, and the linked call passes its default code, group flag and
            // total.
            OrderCheckModel order = new OrderCheckModel();

            if (package.OrderCheck != null)
            {
                // Copies the check field by field into the printer library's model. Status becomes
                // Canceled only when the check's status is Canceled and Printed for any other
                // status; null Items or Payments stay null.
                order = new OrderCheckModel()
                {
                    CancellationJustification = package.OrderCheck.CancellationJustification,
                    CancellationTime = package.OrderCheck.CancellationTime,
                    CompanyId = package.OrderCheck.CompanyId,
                    ConsumptionValue = package.OrderCheck.ConsumptionValue,
                    CouvertValue = package.OrderCheck.CouvertValue,
                    HeadCount = package.OrderCheck.HeadCount,
                    Historic = package.OrderCheck.Historic,
                    IsBloqued = package.OrderCheck.IsBlocked,
                    IsGroupCheck = package.OrderCheck.IsGroupCheck,
                    LastItemTime = package.OrderCheck.LastItemTime,
                    LimitValue = package.OrderCheck.LimitValue,
                    OrderCheckClousingTime = package.OrderCheck.OrderCheckClousingTime,
                    OrderCheckCode = package.OrderCheck.OrderCheckCode,
                    OrderCheckId = package.OrderCheck.OrderCheckId,
                    OrderCheckOpeningTime = package.OrderCheck.OrderCheckOpeningTime,
                    PointOfSaleId = package.OrderCheck.PointOfSaleId,
                    TableNumber = package.OrderCheck.TableNumber,
                    TimeOfStay = package.OrderCheck.TimeOfStay,
                    TotalValue = package.OrderCheck.TotalValue,
                    SubTotalValue = package.OrderCheck.SubTotalValue,                         
                    Status = package.OrderCheck.Status == OrderCheckStatus.Canceled ? PrintStatus.Canceled : PrintStatus.Printed,
                    Items = package.OrderCheck.Items?.ToList()?.Select(n => new OrderCheckItemModel()
                    {
                        CancelationJustification = n.CancelationJustification,
                        CancelationTime = n.CancelationTime,
                        ClientName = n.ClientName,
                        ComboId = n.ComboId,
                        ComboName = n.ComboName,
                        IsCanceled = n.IsCanceled,
                        IsCombo = n.IsCombo,
                        ItemId = n.ItemId,
                        MarketingClassificationId = n.MarketingClassificationId,
                        Observation = n.Observation,
                        OrderCheckId = n.OrderCheckId,
                        OrderCheckItemId = n.OrderCheckItemId,
                        OrderCheckItemTime = n.OrderCheckItemTime,
                        OwnerProductId = n.OwnerProductId,
                        ProductBarCode = n.ProductBarCode,
                        ProductId = n.ProductId,
                        ProductShortName = n.ProductShortName,
                        Quantity = n.Quantity,
                        SellerCode = n.SellerCode,
                        SellerLogin = n.SellerLogin,
                        SellValue = n.SellValue,
                        TotalValue = n.TotalValue
                    })?.ToList(),
                    Payments = package.OrderCheck.Payments?.Select(n => new OrderCheckPaymentModel()
                    {
                        AdditionValue = n.AdditionValue,
                        ChangeValue = n.ChangeValue,
                        DiscountValue = n.DiscountValue,
                        Name = n.Name,
                        OrderCheckId = n.OrderCheckId,
                        OrderCheckPaymentModelId = n.OrderCheckPaymentModelId,
                        OrderCheckPaymentTime = n.OrderCheckPaymentTime,
                        PaymentFormId = n.PaymentFormId,
                        PaymentGroupName = n.PaymentGroupName,
                        Value = n.Value
                    })?.ToList()
                };
            }

			// The codes list only decides the branch; the checks printed come from orderChecks,
			// which must be non-null on this path.
			if (package.OrderChecksCodeLinked?.Count > 0)
			{
                // Each linked check is mapped like the request check, canceled items and the
                // Canceled-or-Printed status rule included.
                var orders = orderChecks.Select(o => new OrderCheckModel()
                {
                    CancellationJustification = o.CancellationJustification,
                    CancellationTime = o.CancellationTime,
                    CompanyId = o.CompanyId,
                    ConsumptionValue = o.ConsumptionValue,
                    CouvertValue = o.CouvertValue,
                    HeadCount = o.HeadCount,
                    Historic = o.Historic,
                    IsBloqued = o.IsBlocked,
                    IsGroupCheck = o.IsGroupCheck,
                    LastItemTime = o.LastItemTime,
                    LimitValue = o.LimitValue,
                    OrderCheckClousingTime = o.OrderCheckClousingTime,
                    OrderCheckCode = o.OrderCheckCode,
                    OrderCheckId = o.OrderCheckId,
                    OrderCheckOpeningTime = o.OrderCheckOpeningTime,
                    PointOfSaleId = o.PointOfSaleId,
                    TableNumber = o.TableNumber,
                    TimeOfStay = o.TimeOfStay,
                    TotalValue = o.TotalValue,
                    SubTotalValue = o.SubTotalValue,                    
                    Status = o.Status == OrderCheckStatus.Canceled ? PrintStatus.Canceled : PrintStatus.Printed,
                    Items = o.Items?.ToList()?.Select(n => new OrderCheckItemModel()
                    {
                        CancelationJustification = n.CancelationJustification,
                        CancelationTime = n.CancelationTime,
                        ClientName = n.ClientName,
                        ComboId = n.ComboId,
                        ComboName = n.ComboName,
                        IsCanceled = n.IsCanceled,
                        IsCombo = n.IsCombo,
                        ItemId = n.ItemId,
                        MarketingClassificationId = n.MarketingClassificationId,
                        Observation = n.Observation,
                        OrderCheckId = n.OrderCheckId,
                        OrderCheckItemId = n.OrderCheckItemId,
                        OrderCheckItemTime = n.OrderCheckItemTime,
                        OwnerProductId = n.OwnerProductId,
                        ProductBarCode = n.ProductBarCode,
                        ProductId = n.ProductId,
                        ProductShortName = n.ProductShortName,
                        Quantity = n.Quantity,
                        SellerCode = n.SellerCode,
                        SellerLogin = n.SellerLogin,
                        SellValue = n.SellValue,
                        TotalValue = n.TotalValue
                    })?.ToList(),
                    Payments = o.Payments?.Select(n => new OrderCheckPaymentModel()
                    {
                        AdditionValue = n.AdditionValue,
                        ChangeValue = n.ChangeValue,
                        DiscountValue = n.DiscountValue,
                        Name = n.Name,
                        OrderCheckId = n.OrderCheckId,
                        OrderCheckPaymentModelId = n.OrderCheckPaymentModelId,
                        OrderCheckPaymentTime = n.OrderCheckPaymentTime,
                        PaymentFormId = n.PaymentFormId,
                        PaymentGroupName = n.PaymentGroupName,
                        Value = n.Value
                    })?.ToList()
                }).ToList();
                    
                // Header and footer come from the request's trading name, company document, POS
                // code and seller, and EmissionDate is the local time of the call; the request
                // check supplies only its code, group flag and total.
                return await printer.PrintCancelMultipleOrderCheck(new HeaderInformation()
                {
                    Header = new HeaderModel()
                    {
                        TradingName = package.TradingName,
                        Cnpj = package.CompanyDocument
                    },
                    Footer = new FooterModel()
                    {
                        PosCode = package.PosCode,
                        OperatorLogin = package.SellerLogin,
                        OperatorName = package.SellerName
                    },
                    EmissionDate = DateTime.Now
                }, order.OrderCheckCode, order.IsGroupCheck, order.TotalValue, orders);
            }
			else if (package.OrderChecksCodeLinked?.Count <= 0 || package.OrderChecksCodeLinked == null)
			{
                // Runs for a null or empty codes list; the request check is printed alone with the
                // same header and footer.
                return await printer.PrintCancelOrderCheck(new HeaderInformation()
                {
                    Header = new HeaderModel()
                    {
                        TradingName = package.TradingName,
                        Cnpj = package.CompanyDocument
                    },
                    Footer = new FooterModel()
                    {
                        PosCode = package.PosCode,
                        OperatorLogin = package.SellerLogin,
                        OperatorName = package.SellerName
                    },
                    EmissionDate = DateTime.Now
                }, order);
            }
            return false;
        }

        /// <summary>
        /// Goes through every stored package once, in the order the repository returns them.
        /// Packages created within the last five minutes are printed unless their printer has
        /// already failed in this pass: each success is deleted, and a failure marks its printer so
        /// later packages for it stay stored for another call. Packages older than five minutes are
        /// deleted without printing.
        /// </summary>
        public async Task PrintRemotePackages()
        {
            // A null Queryable makes this null; the list then stays empty and nothing is done.
            var remotePrintingPackages = await GetRemotePrintingPackages();
            var listRemotePrintingPackage = new List<RemotePrintingPackage>();
            if (remotePrintingPackages != null)
            {
                // Materializing the list up front lets the catch block reach earlier packages by
                // position.
                listRemotePrintingPackage = remotePrintingPackages.ToList();
            }

            // Counts packages handled without an exception; the catch block uses it as the end of
            // the range of earlier packages to delete.
            var counter = 0;
            // Identifiers of printers that failed in this pass: the IP address for Ethernet types,
            // otherwise the Windows printer name. The list lives only for this call, so a failed
            // printer is tried again on the next call.
            var listPrinterError = new List<string>();
            foreach (var package in listRemotePrintingPackage)
            {
                try
                {
                    // CreatedOn is set from DateTime.Now and is compared here with local time, so
                    // a package is dropped once it is more than five minutes old.
                    if (package.CreatedOn >= DateTime.Now.AddMinutes(-5))
                    {
                        // A package is skipped when either its IP address or its Windows printer
                        // name is in the failure list, so a failure recorded under one identifier
                        // blocks every package sharing it; a null Windows name is looked up as an
                        // empty string. Skipped packages are not deleted, and a null Printer
                        // throws here and lands in the catch block.
                        if (!listPrinterError.Contains(package.Printer.IpAddress) && !listPrinterError.Contains(package.Printer.WindowsPrinterName ?? ""))
                        {
                            // A false return counts as a failure without any exception; each call
                            // builds its own printer service.
                            if (!await PrintRemotePackage(package))
                            {
                                // Type text containing ETHERNET, in any letter case, records the
                                // IP address and any other type records the Windows printer name.
                                // Example: once an Ethernet printer fails, the remaining packages
                                // with its IP are skipped for the rest of this pass.
                                listPrinterError.Add(
                                    package.Printer.PrinterTypeName.ToUpper().Contains("ETHERNET") ?
                                    package.Printer.IpAddress : package.Printer.WindowsPrinterName);
                            }
                            else
                            {
                                // Only a successful print removes the package, using the Key set
                                // when it was saved.
                                _remotePrintingPersistRepository.Delete(package.Key);
                            }
                        }
                    }
                    else
                    {
                        // Expired packages are removed without printing, even when their printer
                        // is in the failure list.
                        _remotePrintingPersistRepository.Delete(package.Key);
                    }

                    // Incremented for printed, failed, skipped and expired packages alike; only a
                    // throw leaves it unchanged.
                    counter++;
                }
                catch
                {
                    // When any package throws, every package before it in the list is deleted,
                    // unless its printer failed in this pass. The package that threw is kept, and counter is
                    // not increased, so after a throw the same earlier range is deleted again.
                    if (counter > 0)
                    {
                        // Example: packages 0, 1 and 2 ran without throwing, package 1's printer
                        // failed, and package 3 throws; counter is 3, so Delete is called for
                        // packages 0 and 2, whether they printed or expired.
                        for (int cs = 0; cs < counter; cs++)
                        {
                            // A null Printer on an earlier package counts as not failed, so that
                            // package is deleted.
                            var earlierPrinter = listRemotePrintingPackage[cs].Printer;
                            if (earlierPrinter == null || (!listPrinterError.Contains(earlierPrinter.IpAddress) && !listPrinterError.Contains(earlierPrinter.WindowsPrinterName ?? "")))
                                _remotePrintingPersistRepository.Delete(listRemotePrintingPackage[cs].Key);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets each package's Key, logs it and attempts to print it, in list order and one package
        /// at a time, each print awaited before the next key is built. Print results are discarded,
        /// so a failed print is not reported to the caller.
        /// </summary>
        public async Task SaveRemotePrintingPackages(List<RemotePrintingPackage> packages)
        {
            foreach (var package in packages)
            {
                // Key is the fixed prefix, the title, a hyphen and the current local time in the
                // current culture's default DateTime format. Example: title "Mesa: 12" gives
                // "RemoteOrderCheckPrintingPackageMesa: 12-" followed by the time text.
                var key = "RemoteOrderCheckPrintingPackage" + package.Title + "-" + DateTime.Now.ToString();
                package.Key = key;

                // Logging comes before printing, so a package is logged even when its print fails
                // or throws.
                _logRemotePackageService.SaveLogRemotePackage(package);

                await PrintRemotePackage(package);
            }
        }

        /// <summary>
        /// Returns an already completed task. AsEnumerable keeps the query deferred, so it runs
        /// when the caller enumerates it, and a null Queryable gives a null result rather than an
        /// empty sequence.
        /// </summary>
        public Task<IEnumerable<RemotePrintingPackage>> GetRemotePrintingPackages()
        {
            var result = _remotePrintingRepositoryService.Queryable();

            return Task.FromResult(result?.AsEnumerable());
        }

        /// <summary>
        /// Maps a printer model to a printer service. The type text is upper-cased and searched:
        /// WINDOWS wins over ETHERNET, and text containing neither gives None. Example: "Ethernet
        /// Kitchen" gives Ethernet and "TELA" gives None. PrinterTypeName must not be null, since
        /// ToUpper is called on it.
        /// </summary>
        public IPrinterService ChoosePrinter(PrinterModel printerParameters)
        {
            // The services below receive p, while the settings are written through the
            // PrinterParameters-typed variable.
            PrinterConfiguration p = new PrinterConfiguration();
            PrinterParameters parameters = p;
            parameters.PrinterName = printerParameters.Name;
            parameters.Host = printerParameters.IpAddress;
            // Port is already text here; callers in this class turn a null numeric port into "0".
            parameters.Port = printerParameters.Port;
            // The printer model name is passed as the manufacturer setting.
            parameters.PrinterManufactor = printerParameters.PrinterModelName;
            parameters.WindowsPrinterName = printerParameters.WindowsPrinterName;
            parameters.Type = printerParameters.PrinterTypeName.ToUpper().Contains("WINDOWS") ? Printer.Application.Enums.PrinterType.Windows : printerParameters.PrinterTypeName.ToUpper().Contains("ETHERNET") ? Printer.Application.Enums.PrinterType.Ethernet : Printer.Application.Enums.PrinterType.None;

            // Windows and Ethernet share one service type, which reads the chosen Type from its
            // configuration, and None gets the no-op service; the default arm builds the same
            // service as Windows and Ethernet.
            switch (parameters.Type)
            {
                case Printer.Application.Enums.PrinterType.Windows:
                case Printer.Application.Enums.PrinterType.Ethernet:
                    // A new LogService is created with each service.
                    return new PrinterService(p, logService: new Draberix.Printer.EthernetWin.Infrastructure.Services.LogService());
                case Printer.Application.Enums.PrinterType.None:
                    return new NonePrinterService(p);
                default:
                    return new PrinterService(p, logService: new Draberix.Printer.EthernetWin.Infrastructure.Services.LogService());
            }
        }
        #endregion

        /// <summary>
        /// Prints one package on a service built from the package's own printer settings and
        /// returns the service's result; a package without a printer goes to the None service. Id
        /// and Port pass through unchanged, since the package's printer already holds them as a
        /// Guid and text.
        /// </summary>
        public async Task<bool> PrintRemotePackage(RemotePrintingPackage package)
        {
            IPrinterService printer = package.Printer != null ? ChoosePrinter(new PrinterModel() { 
                PrinterTypeName = package.Printer.PrinterTypeName,
                WindowsPrinterName = package.Printer.WindowsPrinterName,
                Id=package.Printer.Id,
                IpAddress= package.Printer.IpAddress,
                Name= package.Printer.Name,
                PrinterModelName=package.Printer.PrinterModelName,
                Port=package.Printer.Port}) :
                ChoosePrinter(new PrinterModel()
                {
                    PrinterTypeName = "None",
                    WindowsPrinterName = "",
                    Id=Guid.Empty,
                    IpAddress="",                    
                    Name="None",
                    PrinterModelName="None",
                    Port=""
                });

            return await printer.PrintRemotePackage(package);
        }

        /// <summary>
        /// Prints the payment list for the request check, its linked checks or both, and returns
        /// the result of the last print call made. Unlike PrintCancel, the copied items leave out
        /// canceled items and composition members, and the models also carry observation, discount
        /// and service charges.
        /// </summary>
        public async Task<bool> PrintPaymentList(OrderCheckListRequestModel package, List<Draberix.OrderCheck.Application.Model.OrderCheckModel> orderChecks, List<Draberix.OrderCheck.Application.Model.ServiceChargeModel> totalServiceCharge)
        {
            // Overwritten by each print call below; the method returns the last value written.
            bool result = false;
            // Printer selection matches PrintCancel: no request printer means the None service, a
            // null Id becomes Guid.Empty and a null Port becomes "0".
            IPrinterService printer = package.Printer != null ?
                ChoosePrinter(new PrinterModel()
                {
                    PrinterTypeName = package.Printer.PrinterTypeName,
                    WindowsPrinterName = package.Printer.WindowsPrinterName,
                    Id = package.Printer.Id ?? Guid.Empty,
                    IpAddress = package.Printer.IpAddress,
                    Name = package.Printer.Name,
                    PrinterModelName = package.Printer.PrinterModelName,
                    Port = package.Printer.Port.GetValueOrDefault().ToString()
                }) : ChoosePrinter(new PrinterModel()
                {
                    PrinterTypeName = "None",
                    WindowsPrinterName = "",
                    Id = Guid.Empty,
                    IpAddress = "",
                    Name = "None",
                    PrinterModelName = "None",
                    Port = ""
                });

            // Stays empty when the request carries no check, and the single-check print below then
            // sends an empty model.
            OrderCheckModel order = new OrderCheckModel();

            if (package.OrderCheck != null)
            {
                // Items keep only entries that are neither composition members nor canceled, so a
                // check with one component line and one canceled line lists neither of them.
                // Service charges are copied into new objects, and a null list stays null.
                order = new OrderCheckModel()
                {
                    CancellationJustification = package.OrderCheck.CancellationJustification,
                    CancellationTime = package.OrderCheck.CancellationTime,
                    CompanyId = package.OrderCheck.CompanyId,
                    ConsumptionValue = package.OrderCheck.ConsumptionValue,
                    CouvertValue = package.OrderCheck.CouvertValue,
                    HeadCount = package.OrderCheck.HeadCount,
                    Historic = package.OrderCheck.Historic,
                    IsBloqued = package.OrderCheck.IsBlocked,
                    IsGroupCheck = package.OrderCheck.IsGroupCheck,
                    LastItemTime = package.OrderCheck.LastItemTime,
                    LimitValue = package.OrderCheck.LimitValue,
                    OrderCheckClousingTime = package.OrderCheck.OrderCheckClousingTime,
                    OrderCheckCode = package.OrderCheck.OrderCheckCode,
                    OrderCheckId = package.OrderCheck.OrderCheckId,
                    OrderCheckOpeningTime = package.OrderCheck.OrderCheckOpeningTime,
                    PointOfSaleId = package.OrderCheck.PointOfSaleId,
                    TableNumber = package.OrderCheck.TableNumber,
                    TimeOfStay = package.OrderCheck.TimeOfStay,
                    TotalValue = package.OrderCheck.TotalValue,
                    SubTotalValue = package.OrderCheck.SubTotalValue,
                    Observation = package.OrderCheck.Observation,
                    DiscountValue = package.OrderCheck.DiscountValue,
                    ServiceCharge = package.OrderCheck.ServiceCharge?.Select(s => new ServiceChargeModel
                    {
                        CalculatedValue = s.CalculatedValue,
                        CalculatedTotalValue = s.CalculatedTotalValue,
                        CalculatedHeadValue = s.CalculatedHeadValue,
                        CalculatedHeadTotalValue = s.CalculatedHeadTotalValue,
                        Name = s.Name,
                        Value = s.Value,
                    }).ToList(),                    
                    Items = package.OrderCheck.Items?.Where(x => !x.ProductIsCompositionMember && !x.IsCanceled)?.ToList()?.Select(n => new OrderCheckItemModel()
                    {
                        CancelationJustification = n.CancelationJustification,
                        CancelationTime = n.CancelationTime,
                        ClientName = n.ClientName,
                        ComboId = n.ComboId,
                        ComboName = n.ComboName,
                        IsCanceled = n.IsCanceled,
                        IsCombo = n.IsCombo,
                        ItemId = n.ItemId,
                        MarketingClassificationId = n.MarketingClassificationId,
                        Observation = n.Observation,
                        OrderCheckId = n.OrderCheckId,
                        OrderCheckItemId = n.OrderCheckItemId,
                        OrderCheckItemTime = n.OrderCheckItemTime,
                        OwnerProductId = n.OwnerProductId,
                        ProductBarCode = n.ProductBarCode,
                        ProductId = n.ProductId,
                        ProductShortName = n.ProductShortName,
                        Quantity = n.Quantity,
                        SellerCode = n.SellerCode,
                        SellerLogin = n.SellerLogin,
                        SellValue = n.SellValue,
                        TotalValue = n.TotalValue
                    })?.ToList(),
                    Payments = package.OrderCheck.Payments?.Select(n => new OrderCheckPaymentModel()
                    {
                        AdditionValue = n.AdditionValue,
                        ChangeValue = n.ChangeValue,
                        DiscountValue = n.DiscountValue,
                        Name = n.Name,
                        OrderCheckId = n.OrderCheckId,
                        OrderCheckPaymentModelId = n.OrderCheckPaymentModelId,
                        OrderCheckPaymentTime = n.OrderCheckPaymentTime,
                        PaymentFormId = n.PaymentFormId,
                        PaymentGroupName = n.PaymentGroupName,
                        Value = n.Value
                    })?.ToList()
                };
            }

			// Three independent steps follow. Linked codes present sends everything in one
			// multiple-list print; otherwise, more than one check in orderChecks prints each one
			// separately; then, whenever the codes list is null or empty, the request check is
			// printed alone. So with no codes and three checks, four prints run and the result is
			// that of the last one.
			if (package.OrderChecksCodeLinked?.Count > 0)
			{
                // Each check in orderChecks gets the same item filter and service-charge copy as
                // the request check.
                var orders = orderChecks.Select(o => new OrderCheckModel()
                {
                    CancellationJustification = o.CancellationJustification,
                    CancellationTime = o.CancellationTime,
                    CompanyId = o.CompanyId,
                    ConsumptionValue = o.ConsumptionValue,
                    CouvertValue = o.CouvertValue,
                    HeadCount = o.HeadCount,
                    Historic = o.Historic,
                    IsBloqued = o.IsBlocked,
                    IsGroupCheck = o.IsGroupCheck,
                    LastItemTime = o.LastItemTime,
                    LimitValue = o.LimitValue,
                    OrderCheckClousingTime = o.OrderCheckClousingTime,
                    OrderCheckCode = o.OrderCheckCode,
                    OrderCheckId = o.OrderCheckId,
                    OrderCheckOpeningTime = o.OrderCheckOpeningTime,
                    PointOfSaleId = o.PointOfSaleId,
                    TableNumber = o.TableNumber,
                    TimeOfStay = o.TimeOfStay,
                    TotalValue = o.TotalValue,
                    SubTotalValue = o.SubTotalValue,
                    Observation = o.Observation,
                    DiscountValue = o.DiscountValue,
                    ServiceCharge = o.ServiceCharge?.Select(s => new ServiceChargeModel
                    {
                        CalculatedValue = s.CalculatedValue,
                        CalculatedTotalValue = s.CalculatedTotalValue,
                        CalculatedHeadValue = s.CalculatedHeadValue,
                        CalculatedHeadTotalValue = s.CalculatedHeadTotalValue,
                        Name = s.Name,
                        Value = s.Value,
                    }).ToList(),
                    Items = o.Items?.Where(x => !x.ProductIsCompositionMember && !x.IsCanceled)?.ToList()?.Select(n => new OrderCheckItemModel()
                    {
                        CancelationJustification = n.CancelationJustification,
                        CancelationTime = n.CancelationTime,
                        ClientName = n.ClientName,
                        ComboId = n.ComboId,
                        ComboName = n.ComboName,
                        IsCanceled = n.IsCanceled,
                        IsCombo = n.IsCombo,
                        ItemId = n.ItemId,
                        MarketingClassificationId = n.MarketingClassificationId,
                        Observation = n.Observation,
                        OrderCheckId = n.OrderCheckId,
                        OrderCheckItemId = n.OrderCheckItemId,
                        OrderCheckItemTime = n.OrderCheckItemTime,
                        OwnerProductId = n.OwnerProductId,
                        ProductBarCode = n.ProductBarCode,
                        ProductId = n.ProductId,
                        ProductShortName = n.ProductShortName,
                        Quantity = n.Quantity,
                        SellerCode = n.SellerCode,
                        SellerLogin = n.SellerLogin,
                        SellValue = n.SellValue,
                        TotalValue = n.TotalValue
                    })?.ToList(),
                    Payments = o.Payments?.Select(n => new OrderCheckPaymentModel()
                    {
                        AdditionValue = n.AdditionValue,
                        ChangeValue = n.ChangeValue,
                        DiscountValue = n.DiscountValue,
                        Name = n.Name,
                        OrderCheckId = n.OrderCheckId,
                        OrderCheckPaymentModelId = n.OrderCheckPaymentModelId,
                        OrderCheckPaymentTime = n.OrderCheckPaymentTime,
                        PaymentFormId = n.PaymentFormId,
                        PaymentGroupName = n.PaymentGroupName,
                        Value = n.Value
                    })?.ToList()
                }).ToList();

                // One call receives the request check, all linked checks and the totals;
                // totalServiceCharge must be non-null on this path, and each entry is copied into
                // the printer library's model.
                result = await printer.PrintMultipleListOrderCheck(new HeaderInformation()
                {
                    Header = new HeaderModel()
                    {
                        TradingName = package.TradingName,
                        Cnpj = package.CompanyDocument
                    },
                    Footer = new FooterModel()
                    {
                        PosCode = package.PosCode,
                        OperatorLogin = package.SellerLogin,
                        OperatorName = package.SellerName
                    },
                    EmissionDate = DateTime.Now
                }, order, orders, totalServiceCharge.Select(t => new ServiceChargeModel()
                {
                    CalculatedTotalValue = t.CalculatedTotalValue,
                    Value = t.Value,
                    CalculatedValue = t.CalculatedValue,
                    CalculatedHeadValue = t.CalculatedHeadValue,
                    CalculatedHeadTotalValue = t.CalculatedHeadTotalValue,
                    Name = t.Name,
                }).ToList());
            }
			else if (orderChecks.Count > 1)
            {
                // Runs only without linked codes and needs orderChecks non-null; a single check in
                // orderChecks is not printed here.
                var orders = orderChecks.Select(o => new OrderCheckModel()
                {
                    CancellationJustification = o.CancellationJustification,
                    CancellationTime = o.CancellationTime,
                    CompanyId = o.CompanyId,
                    ConsumptionValue = o.ConsumptionValue,
                    CouvertValue = o.CouvertValue,
                    HeadCount = o.HeadCount,
                    Historic = o.Historic,
                    IsBloqued = o.IsBlocked,
                    IsGroupCheck = o.IsGroupCheck,
                    LastItemTime = o.LastItemTime,
                    LimitValue = o.LimitValue,
                    OrderCheckClousingTime = o.OrderCheckClousingTime,
                    OrderCheckCode = o.OrderCheckCode,
                    OrderCheckId = o.OrderCheckId,
                    OrderCheckOpeningTime = o.OrderCheckOpeningTime,
                    PointOfSaleId = o.PointOfSaleId,
                    TableNumber = o.TableNumber,
                    TimeOfStay = o.TimeOfStay,
                    TotalValue = o.TotalValue,
                    SubTotalValue = o.SubTotalValue,
                    Observation = o.Observation,
                    DiscountValue = o.DiscountValue,
                    ServiceCharge = o.ServiceCharge?.Select(s => new ServiceChargeModel
                    {
                        CalculatedValue = s.CalculatedValue,
                        CalculatedTotalValue = s.CalculatedTotalValue,
                        CalculatedHeadValue = s.CalculatedHeadValue,
                        CalculatedHeadTotalValue = s.CalculatedHeadTotalValue,
                        Name = s.Name,
                        Value = s.Value,
                    }).ToList(),

                    Items = o.Items?.Where(x => !x.ProductIsCompositionMember && !x.IsCanceled)?.ToList()?.Select(n => new OrderCheckItemModel()
                    {
                        CancelationJustification = n.CancelationJustification,
                        CancelationTime = n.CancelationTime,
                        ClientName = n.ClientName,
                        ComboId = n.ComboId,
                        ComboName = n.ComboName,
                        IsCanceled = n.IsCanceled,
                        IsCombo = n.IsCombo,
                        ItemId = n.ItemId,
                        MarketingClassificationId = n.MarketingClassificationId,
                        Observation = n.Observation,
                        OrderCheckId = n.OrderCheckId,
                        OrderCheckItemId = n.OrderCheckItemId,
                        OrderCheckItemTime = n.OrderCheckItemTime,
                        OwnerProductId = n.OwnerProductId,
                        ProductBarCode = n.ProductBarCode,
                        ProductId = n.ProductId,
                        ProductShortName = n.ProductShortName,
                        Quantity = n.Quantity,
                        SellerCode = n.SellerCode,
                        SellerLogin = n.SellerLogin,
                        SellValue = n.SellValue,
                        TotalValue = n.TotalValue
                    })?.ToList(),
                    Payments = o.Payments?.Select(n => new OrderCheckPaymentModel()
                    {
                        AdditionValue = n.AdditionValue,
                        ChangeValue = n.ChangeValue,
                        DiscountValue = n.DiscountValue,
                        Name = n.Name,
                        OrderCheckId = n.OrderCheckId,
                        OrderCheckPaymentModelId = n.OrderCheckPaymentModelId,
                        OrderCheckPaymentTime = n.OrderCheckPaymentTime,
                        PaymentFormId = n.PaymentFormId,
                        PaymentGroupName = n.PaymentGroupName,
                        Value = n.Value
                    })?.ToList()
                }).ToList();

                // Each check prints on its own and the loop keeps only the last result, so an
                // earlier failure does not show in the return value. These headers leave
                // EmissionDate unset, unlike the other print calls.
                foreach (var orderr in orders)
                {
                    result = await printer.PrintListOrderCheck(
                    new HeaderInformation()
                    {
                        Header = new HeaderModel()
                        {
                            TradingName = package.TradingName,
                            Cnpj = package.CompanyDocument
                        },
                        Footer = new FooterModel()
                        {
                            PosCode = package.PosCode,
                            OperatorLogin = package.SellerLogin,
                            OperatorName = package.SellerName
                        }
                    }, orderr);
                }
            }
            
			// Not an else of the branches above: it also runs after the per-check loop, printing
			// the request check last, and its result replaces any earlier one.
			if (package.OrderChecksCodeLinked?.Count <= 0 || package.OrderChecksCodeLinked == null)
			{
                result = await printer.PrintListOrderCheck(
                new HeaderInformation()
                {
                    Header = new HeaderModel()
                    {
                        TradingName = package.TradingName,
                        Cnpj = package.CompanyDocument
                    },
                    Footer = new FooterModel()
                    {
                        PosCode = package.PosCode,
                        OperatorLogin = package.SellerLogin,
                        OperatorName = package.SellerName
                    },
                    EmissionDate = DateTime.Now
                }, order);
            }
            return result;
        }
    }
}
