/*
 * Turns a sale, a cancellation or a delivery order into non-fiscal print packages and passes them
 * to SaveRemotePrintingPackages or SaveDeliveryRemotePrintingPackages in one call per method.
 * Sales and cancellations get one package per printer, each stamped with the same company,
 * terminal, coupon and operator data, and the cart is flattened into numbered lines: priced
 * sub-items print as indented lines sharing the parent's number, zero-priced leaf sub-items nest
 * under the parent as observations, and the parent's unit price is derived from its priced
 * sub-items. Cancellations also filter lines per printer. A delivery order yields a single package
 * for its default printer, with a title built from platform, pickup and scheduling flags,
 * converted times and per-line ICMS figures.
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
    public partial class RemotePrintingService
    {

        /// <summary>
        /// Builds one package per entry in printers and saves them together, so an empty printers
        /// list saves an empty list. pos.Company, its Address, currentOperator.Login and items are
        /// read once per printer, so they have to be non-null whenever any printer is given.
        /// </summary>
        public async Task GenerateRemotePrintingPackages(List<CartModel> items, List<PrinterModel> printers, PosModel pos, CollaboratorModel currentOperator, DateTime movementDate, int couponNumber, bool isOrder, string observation, string passwordOrder, string consumerName)
        {
            var packages = new List<RemotePrintingPackage>();
            var package = new RemotePrintingPackage();

            // One package is built per printer, and each package carries the full item list. Every
            // printer therefore receives the whole order.
            foreach (var item in printers)
            {
                package = new RemotePrintingPackage
                {
                    Printer = new Printer.Application.Models.PrinterModel()
                    {
                        Name = item.Name,
                        IpAddress = item.IpAddress,
                        Port = Convert.ToString(item.Port),
                        PrinterModelName = item.PrinterModelName,
                        PrinterTypeName = item.PrinterTypeName,
                        Id = item.Id ?? Guid.Empty,
                        WindowsPrinterName = item.WindowsPrinterName
                    }
                };

                // Both branches stamp the same DateTime.Now; only the title depends on isOrder.
                // The lines that follow copy company, terminal and operator data, format the
                // document with Cnpj() only when the type name is exactly "CNPJ" and with Cpf()
                // otherwise, and set ProductImageType to 2 only for printer type "Uva51mm", else
                // 1.
                if (isOrder)
                {
                    package.Title = "PEDIDO DE VENDA";
                    package.EmissionDate = DateTime.Now;
                }
                else
                {
                    package.Title = "SOLICITAÇÃO DE AUTORIZAÇÃO";
                    package.EmissionDate = DateTime.Now;
                }

                package.CompanyName = pos.Company.Name;
                package.CompanyAddress = pos.Company.Address.AddressLine1;
                package.CompanyAddressNeighborhood = pos.Company.Address.Neighborhood;
                package.CompanyAddressDetails = pos.Company.Address.AddressNumber;
                package.CompanyAddressCity = pos.Company.Address.CityName;
                package.CompanyAddressState = pos.Company.Address.StateUfCode;
                package.CompanyDocument = pos.Company.CompanyDocumentTypeName == "CNPJ" ? pos.Company.DocumentNumber.Cnpj() : pos.Company.DocumentNumber.Cpf();
                package.Terminal = pos.Code;
                package.CouponNumber = couponNumber.ToString();
                package.User = currentOperator.Login.Light;
                package.MovementDate = new DateTime?(movementDate);
                package.IsCopy = false;
                package.ProductImageType = item.PrinterTypeName == "Uva51mm" ? 2 : 1;
                package.Observations = observation;
                package.Items = new List<PrintNonFiscalItemModel>();

                // The index starts at 1 because it becomes the printed item number; the list is
                // read at index - 1.
                for (int index = 1; index <= items.Count; ++index)
                {
                    var cartItem = items[index - 1];
                    // A null SubItems list takes the simple branch, which prints one line from the
                    // cart's own unit and total prices; an empty list takes this branch and prints
                    // the parent line with no sub-lines, handing an empty observation list to
                    // GenerateSubItems.
                    if (cartItem.SubItems != null)
                    {
                        var printingItemTotalPrice = 0.0M;
                        var printingItemUnityPrice = 0.0M;

                        // firstLevelSubItems collects the priced sub-items, which print as their
                        // own indented lines and later feed the parent's unit price;
                        // subItemObservations collects the zero-priced leaves, which are nested
                        // into the parent line.
                        var firstLevelSubItems = new List<CartModel>();
                        var subItemObservations = new List<CartModel>();

                        if (cartItem.SubItems != null)
                        {
                            foreach (var cartItemSubItem in cartItem.SubItems)
                            {
                                // A sub-item with no children of its own and a sell value of zero
                                // or less counts as an observation. It is printed nested under its
                                // parent. A sub-item with a null SellValue fails this comparison
                                // and is printed as a priced line instead.
                                if ((cartItemSubItem.SubItems == null || cartItemSubItem.SubItems.Count <= 0) && cartItemSubItem.SellValue <= 0.0M)
                                {
                                    subItemObservations.Add(cartItemSubItem);
                                }
                                else
                                {
                                    // Each priced sub-line takes the parent's index as its number
                                    // and the parent's PrinterIgnoreBarcode, but its own name,
                                    // quantity, SellValue, TotalValue, barcode, image and
                                    // ingredients, with null prices printed as 0.
                                    firstLevelSubItems.Add(cartItemSubItem);

                                    var secondLevelSubItems = (Draberix.Printer.Application.Models.PrintNonFiscalItemModel[])null;
                                    
                                    // Both price arguments are still 0 at this point, because they
                                    // are assigned only after this loop.
                                    if (cartItemSubItem.SubItems != null)
                                        secondLevelSubItems =
                                            GenerateSubItems(cartItemSubItem.SubItems, printingItemTotalPrice, printingItemUnityPrice);

                                    package.Items.Add(new PrintNonFiscalItemModel(
                                        number: index,
                                        quantity: cartItemSubItem.Quantity,
                                        name: "  " + cartItemSubItem.Name,
                                        unityPrice: cartItemSubItem.SellValue ?? 0.0M,
                                        totalPrice: cartItemSubItem.TotalValue ?? 0.0M,
                                        subItems: secondLevelSubItems,
                                        productBarcode: cartItemSubItem.ProductBarcode,
                                        productImageUrl: cartItemSubItem.ProductImageUrl,
                                        ignoreProductBarcode: cartItem.PrinterIgnoreBarcode.GetValueOrDefault())
                                        {
                                            PrintIngredients = !String.IsNullOrEmpty(cartItemSubItem.IngredientsDescription),
                                            Ingredients = cartItemSubItem.IngredientsDescription
                                        }
                                    );
                                }
                            }
                        }

                        // The parent line always prints the cart total. The unit price is derived
                        // from the sub-items when any are priced.
                        printingItemTotalPrice = cartItem.TotalPrice.GetValueOrDefault();

                        // The priced sub-lines were appended inside the loop, so in package.Items
                        // they come before their parent line, all carrying the same number.
                        // Example: item 1 with two priced sub-items yields three lines numbered 1,
                        // with the parent last.
                        if (firstLevelSubItems.Count > 0)
                        {
                            var totalPriceOfSubItems = 0.0M;

                            foreach (var firstLevelSubItem in firstLevelSubItems)
                            {
                                // The unit price adds each sub-item's TotalPrice, while the
                                // sub-lines above print TotalValue; a null TotalPrice counts as 0.
                                totalPriceOfSubItems += firstLevelSubItem.TotalPrice.GetValueOrDefault();
                            }

                            // The unit price is the sum of the priced sub-item totals divided by
                            // the parent quantity. Example: sub-items totalling 30 with quantity 2
                            // give 15. A zero quantity throws DivideByZeroException on decimal.
                            printingItemUnityPrice = totalPriceOfSubItems / cartItem.Quantity;
                        }
                        else
                        {
                            // With no priced sub-item the cart's UnityPrice is printed, with null
                            // as 0, and the total still comes from TotalPrice.
                            printingItemUnityPrice = cartItem.UnityPrice.GetValueOrDefault();
                        }

                        package.Items.Add(new PrintNonFiscalItemModel(index,
                            cartItem.Quantity,
                            cartItem.Name,
                            printingItemUnityPrice,
                            printingItemTotalPrice,
                            GenerateSubItems(subItemObservations),
                            ignoreProductBarcode: cartItem.PrinterIgnoreBarcode.GetValueOrDefault(),
                            productBarcode: cartItem.ProductBarcode,
                            productImageUrl: cartItem.ProductImageUrl) {
                                PrintIngredients = !String.IsNullOrEmpty(cartItem.IngredientsDescription),
                                Ingredients = cartItem.IngredientsDescription
                            }
                        );
                    }
                    else
                    {
                        package.Items.Add(new PrintNonFiscalItemModel(
                            index,
                            cartItem.Quantity,
                            cartItem.Name,
                            cartItem.UnityPrice.GetValueOrDefault(),
                            cartItem.TotalPrice.GetValueOrDefault(),
                            null,
                            productBarcode: cartItem.ProductBarcode,

                            ignoreProductBarcode: cartItem.PrinterIgnoreBarcode.GetValueOrDefault(),
                            productImageUrl: cartItem.ProductImageUrl) {
                                PrintIngredients = !String.IsNullOrEmpty(cartItem.IngredientsDescription),
                                Ingredients = cartItem.IngredientsDescription
                            }
                        );
                    }
                }
                // The password is attached only for authorisation requests, not for sales orders.
                if (!isOrder)
                    package.PasswordOrder = passwordOrder;

                // The same per-printer package is added once; the loop creates a fresh instance
                // for each printer, so packages never share items.
                packages.Add(package);
            }            

            // Printing and persisting happen only after packages exist for every printer.
            await SaveRemotePrintingPackages(packages);
            
        }

        /// <summary>
        /// Follows the sale version step by step but reads SaleItemModel. It prints the
        /// cancellation title and ProductImageType 1 for every printer, takes quantities from
        /// ConfirmQuantity and prices from TotalValue. Parent lines here carry no image URL or
        /// ingredients, while priced sub-lines still do. The same non-null requirements on pos, its
        /// company and address, and currentOperator hold whenever printers is non-empty.
        /// </summary>
        public async Task GenerateRemoteCanceledPrintingPackages(List<SaleItemModel> items, List<PrinterModel> printers, PosModel pos, CollaboratorModel currentOperator, DateTime movementDate, int couponNumber, bool isOrder, string observation, string passwordOrder, string consumerName)
        {
            var packages = new List<RemotePrintingPackage>();
            var package = new RemotePrintingPackage();

            // Unlike the sale version, the item list is filtered per printer by its Description,
            // so two printers can receive different lines for the same cancellation; a package
            // whose printer skips every item is still added, with an empty Items list.
            foreach (var item in printers)
            {
                package = new RemotePrintingPackage
                {
                    Printer = new Printer.Application.Models.PrinterModel()
                    {
                        Name = item.Name,
                        IpAddress = item.IpAddress,
                        Port = Convert.ToString(item.Port),
                        PrinterModelName = item.PrinterModelName,
                        PrinterTypeName = item.PrinterTypeName,
                        Id = item.Id ?? Guid.Empty,
                        WindowsPrinterName = item.WindowsPrinterName
                    }
                };

                package.Title = "PEDIDO DE CANCELAMENTO";
                package.EmissionDate = DateTime.Now;

                package.CompanyName = pos.Company.Name;
                package.CompanyAddress = pos.Company.Address.AddressLine1;
                package.CompanyAddressNeighborhood = pos.Company.Address.Neighborhood;
                package.CompanyAddressDetails = pos.Company.Address.AddressNumber;
                package.CompanyAddressCity = pos.Company.Address.CityName;
                package.CompanyAddressState = pos.Company.Address.StateUfCode;
                package.CompanyDocument = pos.Company.CompanyDocumentTypeName == "CNPJ" ? pos.Company.DocumentNumber.Cnpj() : pos.Company.DocumentNumber.Cpf();
                package.Terminal = pos.Code;
                package.CouponNumber = couponNumber.ToString();
                package.User = currentOperator.Login.Light;
                package.MovementDate = new DateTime?(movementDate);
                package.IsCopy = false;
                package.ProductImageType = 1;
                package.Observations = observation;

                package.Items = new List<PrintNonFiscalItemModel>();

                for (int index = 1; index <= items.Count; ++index)
                {
                    var cartItem = items[index - 1];
                    // A 150mm printer skips two specific products, and a 50mm printer prints only
                    // those two. Printers with any other description receive every item. Skipped
                    // items still use up their index, so printed numbers can have gaps.
                    if (!(item.Description == "150mm" && (cartItem.ProductId == "300529bd-0b84-43eb-b0a3-508ecaff914d" || cartItem.ProductId == "a01c0a39-c027-46a7-8d99-8c398ecc932e")) &&
                        !(item.Description == "50mm" && cartItem.ProductId != "300529bd-0b84-43eb-b0a3-508ecaff914d" && cartItem.ProductId != "a01c0a39-c027-46a7-8d99-8c398ecc932e"))
                    {
                        if (cartItem.SubItems != null)
                        {
                            var printingItemTotalPrice = 0.0M;
                            var printingItemUnityPrice = 0.0M;

                            var firstLevelSubItems = new List<SaleItemModel>();
                            var subItemObservations = new List<SaleItemModel>();

                            if (cartItem.SubItems != null)
                            {
                                foreach (var cartItemSubItem in cartItem.SubItems)
                                {
                                    // Same split as the sale version: a zero-priced leaf becomes
                                    // an observation under the parent, anything else an indented
                                    // line numbered like the parent.
                                    if ((cartItemSubItem.SubItems == null || cartItemSubItem.SubItems.Count <= 0) && cartItemSubItem.SellValue <= 0.0M)
                                    {
                                        subItemObservations.Add(cartItemSubItem);
                                    }
                                    else
                                    {
                                        firstLevelSubItems.Add(cartItemSubItem);

                                        var secondLevelSubItems = (Draberix.Printer.Application.Models.PrintNonFiscalItemModel[])null;

                                        if (cartItemSubItem.SubItems != null)
                                            secondLevelSubItems =
                                                GenerateSubItems(cartItemSubItem.SubItems, printingItemTotalPrice, printingItemUnityPrice);

                                        package.Items.Add(new PrintNonFiscalItemModel(
                                            number: index,
                                            quantity: cartItemSubItem.Quantity,
                                            name: "  " + cartItemSubItem.Name,
                                            unityPrice: cartItemSubItem.SellValue ?? 0.0M,
                                            totalPrice: cartItemSubItem.TotalValue ?? 0.0M,
                                            subItems: secondLevelSubItems,
                                            productBarcode: cartItemSubItem.ProductBarcode,
                                            productImageUrl: cartItemSubItem.ProductImageUrl,
                                            ignoreProductBarcode: cartItem.PrinterIgnoreBarcode.GetValueOrDefault())
                                        {
                                            PrintIngredients = !String.IsNullOrEmpty(cartItemSubItem.IngredientsDescription),
                                            Ingredients = cartItemSubItem.IngredientsDescription
                                        });
                                    }
                                }
                            }

                            // Cancellation lines use TotalValue and ConfirmQuantity, not the
                            // cart's TotalPrice and Quantity.
                            printingItemTotalPrice = cartItem.TotalValue.GetValueOrDefault();

                            // Example: priced sub-items with TotalValue 12 and 8 and a
                            // ConfirmQuantity of 4 give a unit price of 5, while the parent line's
                            // total is its own TotalValue, not the sum 20.
                            if (firstLevelSubItems.Count > 0)
                            {
                                var totalPriceOfSubItems = 0.0M;

                                foreach (var firstLevelSubItem in firstLevelSubItems)
                                {
                                    totalPriceOfSubItems += firstLevelSubItem.TotalValue.GetValueOrDefault();
                                }

                                // This division has no zero guard, unlike the fallback below. A
                                // ConfirmQuantity of zero with priced sub-items throws
                                // DivideByZeroException.
                                printingItemUnityPrice = totalPriceOfSubItems / cartItem.ConfirmQuantity;
                            }
                            else
                            {
                                // With a positive confirmed quantity the unit price is the total
                                // divided by the quantity, for example 20 / 4 = 5. Otherwise the
                                // unit price is the total itself, and a null total gives 0.
                                printingItemUnityPrice = (cartItem.ConfirmQuantity > 0 ? cartItem.TotalValue / cartItem.ConfirmQuantity : cartItem.TotalValue).GetValueOrDefault();
                            }

                            package.Items.Add(new PrintNonFiscalItemModel(index,
                                cartItem.ConfirmQuantity,
                                cartItem.Name,
                                printingItemUnityPrice,
                                printingItemTotalPrice,
                                GenerateSubItems(subItemObservations),
                                ignoreProductBarcode: cartItem.PrinterIgnoreBarcode.GetValueOrDefault(),
                                productBarcode: cartItem.ProductBarcode
                            ));
                        }
                        else
                        {
                            package.Items.Add(new PrintNonFiscalItemModel(
                                index,
                                cartItem.ConfirmQuantity,
                                cartItem.Name,
                                (cartItem.ConfirmQuantity > 0 ? cartItem.TotalValue / cartItem.ConfirmQuantity : cartItem.TotalValue).GetValueOrDefault(),
                                cartItem.TotalValue.GetValueOrDefault(), null,
                                productBarcode: cartItem.ProductBarcode,
                                ignoreProductBarcode: cartItem.PrinterIgnoreBarcode.GetValueOrDefault()
                            ));
                        }
                    }
                }
                // As in the sale version, the password is attached only when isOrder is false; the
                // title is the cancellation title either way.
                if (!isOrder)
                    package.PasswordOrder = passwordOrder;

                packages.Add(package);
            }

            // Saving happens once, after every printer's package has been built.
            await SaveRemotePrintingPackages(packages);

        }

        /// <summary>
        /// Produces exactly one package for the whole order, with no loop over printers, and saves
        /// it as a one-element list. The order's own items, totals, customer, company and delivery
        /// address fill it, and both times pass through _timeZoneConverter before they are stored.
        /// </summary>
        public async Task GenerateDeliveryRemotePrintingPackages(OrderCenterModel package, string posOriginName)
        {
            var deliveryRemotePrintingPackages = new List<DeliveryRemotePrintingPackage>();
            var deliveryRemotePrintingPackage = new DeliveryRemotePrintingPackage();

            // This reflection test asks whether the OrderCenterModel type declares PrinterDefault
            // at all, not whether the value is set. When the property exists but is null, the next
            // line throws.
            if (package.GetType().GetProperty("PrinterDefault") != null)
            {
                // Only the printer fields listed here are copied from PrinterDefault; a null Id is
                // stored as Guid.Empty and the port is converted to text.
                deliveryRemotePrintingPackage = new DeliveryRemotePrintingPackage
                {
                    Printer = new Printer.Application.Models.PrinterModel()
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
            }

            var plataformName = package.PlatformName;
            // Example: PlatformName "app" gives "PEDIDO DE APP". Only this default title
            // upper-cases the name; the scheduled and pickup titles insert PlatformName as it is,
            // and a null name leaves "PEDIDO DE " with a trailing space.
            var title = $"PEDIDO DE {plataformName?.ToUpper()}";

            // For a scheduled order the title first gets the scheduled wording, but the to-go
            // check below overwrites it for to-go orders. So a scheduled to-go order shows the
            // plain pickup title.
            if (package.IsScheduled)
            {
                if (package.IsToGo == true)
                    title = $"PEDIDO DE RETIRADA AGENDADO {plataformName}";
                else
                    title = $"PEDIDO DE DELIVERY AGENDADO {plataformName}";
            }

            if (package.IsToGo == true)
                title = $"PEDIDO DE RETIRADA {plataformName}";

            // When an integration id exists, the short integration id is appended to the title.
            // Example: "PEDIDO DE RETIRADA X" becomes "PEDIDO DE RETIRADA X 1234".
            title = package.IntegrationId != null ? title = $"{title} {package.ShortIntegrationId}" : title;

            // Both the order date and the emission time pass through the time zone converter, so
            // the ticket shows store-local times.
            var movementDate = await _timeZoneConverter.ConvertDateTime(package.OrderDate);
            var sysdate = await _timeZoneConverter.ConvertDateTime(DateTime.Now);

            // The title and the other fields are assigned only after both conversions are awaited,
            // so an exception from the converter ends the call with nothing saved.
            deliveryRemotePrintingPackage.Title = title;

            deliveryRemotePrintingPackage.EmissionDate = sysdate;

            // The trading name is read through ?., so a null Company leaves CompanyName null.
            deliveryRemotePrintingPackage.CompanyName = package.Company?.TradingName;
            // Here MainAddress is dereferenced without "?.", so a company without a main address
            // throws. A null Company yields ", " instead.
            deliveryRemotePrintingPackage.CompanyAddress = $"{package.Company?.MainAddress.AddressLine1}, {package.Company?.MainAddress?.AddressNumber}";
            // These parts use ?. all the way, so a missing company or main address leaves them
            // null.
            deliveryRemotePrintingPackage.CompanyAddressNeighborhood = package.Company?.MainAddress?.Neighborhood;
            deliveryRemotePrintingPackage.CompanyAddressCity = package.Company?.MainAddress?.CityName;
            deliveryRemotePrintingPackage.CompanyAddressState = package.Company?.MainAddress?.StateUfCode;
            deliveryRemotePrintingPackage.CompanyDocument = package.Company?.DocumentNumber;
            deliveryRemotePrintingPackage.Terminal = package.CashierCode.ToString();
            // Delivery tickets carry no coupon number; the short integration id is used for
            // identification.
            deliveryRemotePrintingPackage.CouponNumber = null;
            deliveryRemotePrintingPackage.ShortIntegrationId = package.ShortIntegrationId;
            // No operator is passed in, so the printed user is the order's CreatedBy value.
            deliveryRemotePrintingPackage.User = package.CreatedBy;
            deliveryRemotePrintingPackage.MovementDate = movementDate;
            deliveryRemotePrintingPackage.IsCopy = false;
            deliveryRemotePrintingPackage.ProductImageType = 1;
            deliveryRemotePrintingPackage.Observations = null;
            deliveryRemotePrintingPackage.PosOriginName = posOriginName;
            // With an address, street name and number are joined with a comma, for example "Rua A,
            // 10"; without one, every user address field is set to null explicitly.
            if (package.DeliveryAddress != null)
            {
                deliveryRemotePrintingPackage.UserAddressLine1 = $"{package.DeliveryAddress.StreetName}, {package.DeliveryAddress.StreetNumber}";
                deliveryRemotePrintingPackage.UserAddressNeighborhood = package.DeliveryAddress.Neighborhood;
                deliveryRemotePrintingPackage.UserAddressDetails = package.DeliveryAddress.Complement;
                deliveryRemotePrintingPackage.UserAddressCity = package.DeliveryAddress.City;
                deliveryRemotePrintingPackage.UserAddressState = package.DeliveryAddress.State;
                deliveryRemotePrintingPackage.UserAddressPostalCode = package.DeliveryAddress.PostalCode;
            }
            else
            {
                deliveryRemotePrintingPackage.UserAddressLine1 = null;
                deliveryRemotePrintingPackage.UserAddressNeighborhood = null;
                deliveryRemotePrintingPackage.UserAddressDetails = null;
                deliveryRemotePrintingPackage.UserAddressCity = null;
                deliveryRemotePrintingPackage.UserAddressState = null;
                deliveryRemotePrintingPackage.UserAddressPostalCode = null;
            }
            if (package.OrderCustomer != null)
            {
                // The user document and name stay unset when there is no customer.
                deliveryRemotePrintingPackage.UserDocument = package.OrderCustomer?.Document;
                deliveryRemotePrintingPackage.UserName = package.OrderCustomer?.Name;
            }
            // The order total comes straight from TotalValue, not from a sum of the printed lines.
            deliveryRemotePrintingPackage.TotalValueOrder = package.TotalValue;

            deliveryRemotePrintingPackage.Items = new List<DeliveryPrintNonFiscalItemModel>();
            deliveryRemotePrintingPackage.Payments = new List<DeliveryPrintNonFiscalPaymentModel>();

            var index = 0;
            // Items are numbered from 1 in list order.
            foreach (var cartItem in package.Items)
            {
                ++index;
                // Each line's tax values depend on IcmsKey and Tax: pCICMS is Tax divided by 100
                // and vlICMS is Tax times TotalValue divided by 100, both 0 when either is null.
                // Example: Tax 18 on a TotalValue of 50 gives 0.18 and 9. Observations fall back
                // to PackageObservations, and the line's own PackageObservations is then set to
                // null. Sub-items receive the parent's TotalValue and SellValue, with null read as
                // 0.
                var printNonFiscalItem = new DeliveryPrintNonFiscalItemModel(
                        number: index,
                        quantity: cartItem.Quantity,
                        name: cartItem.Name,
                        unityPrice: cartItem.SellValue,
                        totalPrice: cartItem.TotalValue,
                        observations: cartItem.Observations ?? cartItem.PackageObservations,
                        productBarcode: cartItem.ProductBarcode,
                        productCode: cartItem.ProductCode,
                        cFOP: cartItem.Cfop.Code,
                        iCMS: cartItem.IcmsKey,
                        pCICMS: cartItem.IcmsKey != null ? cartItem.Tax != null ? cartItem.Tax.Value / 100 : 0 : 0,
                        vlICMS: cartItem.IcmsKey != null ? cartItem.Tax != null ? (cartItem.Tax.Value * cartItem.TotalValue) / 100 : 0 : 0,
                        subItems: cartItem.SubItems != null ?
                                    GenerateDeliverySubItems(cartItem.SubItems,
                                        cartItem.TotalValue.GetValueOrDefault(),
                                        cartItem.SellValue.GetValueOrDefault())
                                    : null)
                    { PackageObservations = null }
                    ;

                deliveryRemotePrintingPackage.Items.Add(printNonFiscalItem);
            }

            // Payments replace the empty list created above with whatever the helper returns.
            deliveryRemotePrintingPackage.Payments = GenerateDeliveryPrintingPayments(package.PaymentForms);

            // Only this single package is ever added before saving.
            deliveryRemotePrintingPackages.Add(deliveryRemotePrintingPackage);

            await SaveDeliveryRemotePrintingPackages(deliveryRemotePrintingPackages);
        }
    }
}
