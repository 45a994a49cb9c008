/*
 * Handles the cart side of the point-of-sale screen. It reads order check codes, adds scanned
 * products and credit lines to the cart, records sales, takes a payment for the current operation,
 * switches the operation from a picked order, and keeps freight and the service charge in step.
 * Nearly every method reads and writes the shared OperationState, the CartItems collection and
 * view flags such as HasChange and NotifyOrderCheck. Several methods end by saving OperationState
 * without awaiting the save and then navigating to LoadingViewModel. ReceivePayment branches on
 * OperationState.Operation, runs one validation chain in each branch, and builds a SaleViewModel
 * from the cart and state for a branch-specific submit call. AddProductScanner builds CartModel
 * lines and routes them through AddCartItem, which resets the pending quantity to 1 after each
 * normal add.
 */
using Draberix.Fiscal.Application;
using Draberix.Payment.Application;
using Draberix.Payment.Application.Enums;
using Draberix.Printer.Application;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Application.ViewModels.ModelsView;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Draberix.Balance.Application;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>,
        IObserver<IEnumerable<ProductComboModel>>,
        IObserver<IEnumerable<MarketingClassificationModel>>,
        IObserver<IEnumerable<ProductModel>>,
        IObserver<IEnumerable<PromotionModel>>,
        IObserver<IEnumerable<PrinterModel>>,
        IObserver<IEnumerable<ServiceChargeModel>>,
        INotificationScreen<string>
    {
        #region AddOrderCheckCode

        /// <summary>
        /// Decides how a chosen order check takes effect: either through a full state reload, or by
        /// passing its code to UpdateOrderCheck. The reload path is taken only when order checks
        /// are enabled, something is in progress (cart lines, query sales tied to an order check,
        /// or a customer entry), and no cart line carries an OrderCheckItemId yet.
        /// AddProductScanner and the credit branch of AddCartItem always give lines a fresh
        /// OrderCheckItemId. Once such a line is in the cart, the call therefore falls through to
        /// UpdateOrderCheck.
        /// </summary>
        private void ValidatorUpdateCheckOrder(OrderCheckModel order)
        {
            if (OperationState.Pos.UseOrderChecks)
            {
                // The customer test is a lifted comparison. When CurrentCustomer is null the left
                // side is null, which is not equal to Guid.Empty, so a missing customer alone
                // makes this condition true. The query test uses the | operator, so both the code
                // check and the visibility check are evaluated for each sale.
                if (CartItems.Any() ||
                    (OperationState.Query != null &&
                     OperationState.Query.Sales.Any(n => n.OrderCheckCode != null | n.OrderCheckIsVisible)) ||
                    CurrentCustomer?.CustomerEntryId != Guid.Empty)
                {
                    // A cart holding lines already linked to order check items skips the reload
                    // and goes to UpdateOrderCheck at the end of the method.
                    if (!CartItems.Any(n => n.OrderCheckItemId != null))
                    {
                        // The code is looked up in OrderCheckModelList instead of using the passed
                        // model directly. A code not present in the list therefore clears
                        // CurrentOrderCheck. The blank model from CloseOrderCheckCode finds a
                        // match only if some list entry has that model's default code.
                        var code = OrderCheckModelList.FirstOrDefault(n => n.OrderCheckCode == order.OrderCheckCode);
                        if (code != null)
                        {
                            OperationState.CurrentOrderCheck = code;
                        }
                        else
                        {
                            OperationState.CurrentOrderCheck = null;
                        }
                        // The toast uses the code and Head of the passed model, not of the
                        // looked-up entry, and it is shown even when the lookup cleared the
                        // current check.
                        _modalService.ShowToast($"Comanda {order.OrderCheckCode} => Id={order.Head}");

                        // These flags mark the state as selected and changed, and ask the view to
                        // refresh order check data; ChangeOperation ends with the same sequence.
                        // Task.Run starts the save on the thread pool and the task is not awaited,
                        // so LoadingViewModel is shown without waiting for the state to be
                        // persisted.
                        OperationState.IsSelect = true;
                        HasChange = true;
                        NotifyOrderCheck = true;
                        Task.Run(() => _operationStateService.SaveOperationState(OperationState));
                        ShowViewModel<LoadingViewModel>();
                        // Returning here skips UpdateOrderCheck, so on this path the state reload
                        // is the only effect.
                        return;
                    }
                }
            }
            // Reached when order checks are disabled, when nothing is in progress, or when the
            // cart already holds lines linked to order check items.
            UpdateOrderCheck(order.OrderCheckCode);
        }

        /// <summary>
        /// Handles an order check code typed or scanned on the order check screen. The code must
        /// fall inside at least one OrderCheckRegister range, with both bounds inclusive (a range
        /// of 1 to 100 accepts both 1 and 100). It must also match an entry in OrderCheckModelList.
        /// With ExtraData true, the code selects the order check through ValidatorUpdateCheckOrder;
        /// otherwise the check is only previewed. Unlike AddOrderCheckCodeInSale, this method
        /// throws when order checks are disabled or none are loaded.
        /// </summary>
        public void AddOrderCheckCode(int code)
        {
            
            // Both conditions must hold. A PDV that has order checks enabled but an empty
            // OrderCheckModelList reaches the exception at the end, just like a PDV with order
            // checks switched off.
            if (OperationState.Pos.UseOrderChecks && OrderCheckModelList.Any())
            {
                if (OrderCheckRegister.Any(n => n.StartNumber <= code && n.EndNumber >= code))
                {
                    var order = OrderCheckModelList.FirstOrDefault(n => n.OrderCheckCode == code);
                    if (order != null)
                    {
                        // ExtraData is unboxed as bool, so whenever it is not null it must hold a
                        // boolean. A null ExtraData takes the preview path.
                        if (ExtraData != null && (bool) ExtraData)
                        {
                            ValidatorUpdateCheckOrder(order);
                        }
                        else
                        {

                            // Preview mode discards the previous search text, order check list and
                            // filter, and keeps only the scanned model in ScanOrderCheck.
                            // OperationState.CurrentOrderCheck is not touched on this path, so
                            // previewing never changes the active order check.
                            Search.SearchData = string.Empty;
                            CurrentOrderChecks.Clear();
                            SetOrderCheckFilter(string.Empty);
                            ScanOrderCheck = order;
                            EnableCloseScreen = true;
                            EnableLoadData = false;
                            // When the PDV has a non-empty OrderCheckPreviewMessage, that text
                            // replaces the built-in one in both branches, with a leading space
                            // added. Only the fallback text differs between the Pending or Preview
                            // filters and every other filter.
                            if (Filter == "Pending" || Filter == "Preview")
                            {
                                _modalService.ShowToast(OperationState.Pos.OrderCheckPreviewMessage != null && OperationState.Pos.OrderCheckPreviewMessage != ""
                                    ? $" {OperationState.Pos.OrderCheckPreviewMessage}" : $"Comanda {code} em pré-visualização.")
                                    ;
                            }
                            else
                            {
                                _modalService.ShowToast(OperationState.Pos.OrderCheckPreviewMessage != null &&
                                                        OperationState.Pos.OrderCheckPreviewMessage != ""
                                    ? $" {OperationState.Pos.OrderCheckPreviewMessage}"
                                    : $"Comanda {code} visualizada.");                            }

                        }
                        // Returning here keeps the not-available toast below from firing for a
                        // code that was found.
                        return;
                    }
                    // A code inside a valid range but missing from OrderCheckModelList ends here.
                    // In select mode, the toast goes through the top-left panel's modal service.
                    // In preview mode, the local modal service shows the toast, and two messenger
                    // messages follow once the toast task completes.
                    if (ExtraData != null && (bool)ExtraData)
                    {
                        _topLeftPanelViewModel._modalService.ShowToast($"Comanda {code} não disponível!");
                    }
                    else
                    {
                        _modalService.ShowToast($"Comanda {code} não disponível!")
                            .ContinueWith(n =>
                            {
                                // Sent only after the toast task finishes: first a
                                // cancel-operation menu message with CloseAction false, then a
                                // BaseMessage of type Disable.
                                MessegerService.Publish(new ToggleCancelOperationMenuSMessage(this) { CloseAction = false });
                                MessegerService.Publish(new BaseMessage(this) { MessageType = MessageFilterType.Disable });
                            });
                    }
                }
                else
                {
                    // Codes outside every register range never reach the list lookup and get only
                    // this toast.
                    _modalService.ShowToast($"Comanda {code} fora das faixas válidas!");
                }
                return;
            }
            // Reached when order checks are disabled or no order checks are loaded. Callers of
            // this method must be prepared to catch the exception.
            throw new ApplicationException("Escolha uma comanda");
        }

        /// <summary>
        /// In-sale variant of AddOrderCheckCode. It applies the same range and list checks, but a
        /// found code always goes straight to UpdateOrderCheck, bypassing both
        /// ValidatorUpdateCheckOrder and preview mode. When order checks are disabled or the list
        /// is empty, it returns silently instead of throwing. A missing code gets a toast but no
        /// messenger messages.
        /// </summary>
        public void AddOrderCheckCodeInSale(int code)
        {
            if (OperationState.Pos.UseOrderChecks && OrderCheckModelList.Any())
            {
                if (OrderCheckRegister.Any(n => n.StartNumber <= code && n.EndNumber >= code))
                {
                    var order = OrderCheckModelList.FirstOrDefault(n => n.OrderCheckCode == code);
                    if (order != null)
                    {
                        // The code comes from the matched list entry, so it equals the code passed
                        // in, since the lookup matched on it.
                        UpdateOrderCheck(order.OrderCheckCode);
                        return;
                    }
                    if (ExtraData != null && (bool)ExtraData)
                    {
                        _topLeftPanelViewModel._modalService.ShowToast($"Comanda {code} não disponível!");
                    }
                    else
                    {
                        _modalService.ShowToast($"Comanda {code} não disponível!");

                    }
                }
                else
                {
                    _modalService.ShowToast($"Comanda {code} fora das faixas válidas!");
                }
            }
        }

        /// <summary>
        /// Clears the active order check by validating a blank OrderCheckModel.
        /// ValidatorUpdateCheckOrder then either resets CurrentOrderCheck through the reload path
        /// or passes the blank model's code to UpdateOrderCheck.
        /// </summary>
        public void CloseOrderCheckCode()
        {
            ValidatorUpdateCheckOrder(new OrderCheckModel());
        }

        #endregion AddOrderCheckCode

        #region Addproducts

        /// <summary>
        /// Turns a scanned product into a cart line after a chain of gates: sale not disabled, at
        /// least one availability, at least one availability that allows POS operation, and the
        /// product is not a composition member. Each failing gate shows a toast and leaves the cart
        /// unchanged. balanceLabel chooses whether the quantity comes from the pending
        /// OperationState.Quantity or from the scale label weight.
        /// </summary>
        public void AddProductScanner(ProductModel product, bool balanceLabel)
        {
            if (!product.DisableSale)
            {
                if (product.Availabilities.Any())
                {
                    //Verifica se a disponibilidade do produto permite que ele seja exibido no caixa.
                    if (product.Availabilities.Any(availabilitie => availabilitie.PosOperation))
                    {
                        // A composition member that does have POS availability skips both adds. It
                        // falls through to the same not-available-for-PDV toast as a product with
                        // no POS availability.
                        if (!product.IsCompositionMember)
                        {
                            //Verifica se o produto que o atendente está digitando é o mesmo que o anterior, e se é menor ou igual a 0,000 (caso seja ele apenas acrecesta um quantidade ao item)
                            if (LastProduct != null &&
                                product.Id == LastProduct.ProductId &&
                                CartItems.Any(n => n.ProductId == LastProduct.ProductId && n.IsActive) &&
                                (CartItems.LastOrDefault(n => n.ProductId == LastProduct.ProductId && n.IsActive)
                                     ?.Quantity <= 0.000 && product.ProductUnitCanBeFractioned == false))
                            {
                                // The repeat branch re-adds a copy of LastProduct, keeping its
                                // ItemId, quantity and values. A null ProductUnitCanBeFractioned
                                // makes the == false test false, so products with an unknown unit
                                // always take the normal add below.
                                AddCartItem(new CartModel
                                {
                                    ProductId = LastProduct.ProductId,
                                    ItemId = LastProduct.ItemId,
                                    ProductName = LastProduct.ProductName,
                                    Quantity = LastProduct.Quantity,
                                    TotalValue = LastProduct.TotalValue,
                                    SellValue = LastProduct.SellValue,
                                    ProductUnitCanBeFractioned = LastProduct.ProductUnitCanBeFractioned,
                                    ApplyServiceCharge = LastProduct.ApplyServiceCharge
                                });
                                return;
                            }
                            // Normal add. ItemId is the cart count plus one, so the first line
                            // gets 1. Each line also gets a fresh OrderCheckItemId and the current
                            // local time. With balanceLabel, the quantity is LabelWeight divided
                            // by 1000 in double arithmetic, so a label weight of 1250 gives 1.25
                            // rather than 1. Otherwise the pending OperationState.Quantity is
                            // used, which AddCartItem then resets to 1. Printers are copied into
                            // new ProductPrinter objects. Composition members map to their product
                            // ids, with Guid.Empty for missing ids.
                            AddCartItem(new CartModel
                            {
                                ProductId = product.Id,
                                ItemId = CartItems.Count + 1,
                                ProductName = product.ShortName,
                                ProductGoalName = product.ProductGoalName,
                                MarketingClassificationId = product.MarketingClassificationId,
                                RootMarketingClassificationName = product.RootMarketingClassificationName,
                                Quantity = !balanceLabel ? OperationState.Quantity : (double)OperationState.Balance.LabelWeight / 1000,
                                SellValue = product.MainPrice?.SellPrice,
                                StatusColor = "#070673",
                                PrintOut = true,
                                IsActive = true,
                                OrderCheckItemId = Guid.NewGuid(),
                                OrderCheckItemTime = DateTime.Now,
                                SellerCode = Guid.Empty,
                                SellerLogin = " ",
                                ProductIsCompositionMember = false,
                                ProductNotes = null,
                                CestCode = product.CestCode,
                                ProductUnitCanBeFractioned = product.ProductUnitCanBeFractioned ?? false,
                                ApplyServiceCharge = product.ApplyServiceCharge,
                                NcmCode = product.NcmCode,
                                ProductUnitAcronym = product.ProductUnitAcronym,
                                CostValue = product.MainPrice?.Cost,
                                MainBarcode = product.MainBarcode,
                                ProductFiscalRule = product.MainFiscalRule,
                                Printers = product.Printers?.Select(p => new ProductPrinter()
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
                                    OrderOriginId = p.OrderOriginId,
                                    PrinterModelId = p.PrinterModelId,
                                    PrinterTypeId = p.PrinterTypeId,
                                    PrintIndividual = p.PrintIndividual
                                }).ToList(),
                                CompositionMembers = product.CompositionMembers?.Select(n => n.ProductId ?? Guid.Empty).ToList(),
                                ProductCompositionMembers = product.CompositionMembers?.ToList()

                            });

                            // Records the product id after the add. LastProduct, which the repeat
                            // branch above reads, is not assigned in this method.
                            LastScannedProductId = product.Id;

                            return; //retorno que para a execução do álgoritimo;
                        }
                    }
                    // The three rejection toasts follow one pattern: the would-be item number
                    // (cart count plus one), the short name, and a reason. Messages longer than 50
                    // characters are cut to their first 49. A 62-character message therefore shows
                    // 49 characters, while one of exactly 50 is shown whole.
                    var message = $"{CartItems.Count + 1} - {product.ShortName} => Indispon. para o PDV";
                    _modalService.ShowToast(message.Length > 50 ? message.Substring(0, 49) : message);
                    return;
                }
                var message1 = $"{CartItems.Count + 1} - {product.ShortName} => Indispon. para venda.";
                _modalService.ShowToast(message1.Length > 50 ? message1.Substring(0, 49) : message1);
                return;
            }
            var message2 = $"{CartItems.Count + 1} - {product.ShortName} => Venda desativada.";
            _modalService.ShowToast(message2.Length > 50 ? message2.Substring(0, 49) : message2);
        }

        /// <summary>
        /// Adds a line to CartItems. For Operation.InsertCustomerCard, only the passed model's
        /// Operation is read: a credit line is built from the company's credit product and valued
        /// at the current Freight. For every other operation, the passed model is checked with
        /// CheckData and appended, and the pending quantity is reset to 1 for the next scan.
        /// </summary>
        public void AddCartItem(CartModel product)
        {
            // Resolves the credit product from the company parameterization. The result is null
            // when the parameterization is missing or no loaded product has that id.
            var productCredit = Products
                .Items
                .FirstOrDefault(n => n.Id == OperationState.Company.Parameterization?.ProductCreditId);

            if (product.Operation == Operation.InsertCustomerCard)
            {
                var card = CurrentCustomer?.CustomerCards
                    ?.FirstOrDefault(n => n.CardId == OperationState.CustomerCardId);

                // The credit line needs both a customer card matching
                // OperationState.CustomerCardId and the credit product. Without either, a toast is
                // shown, HasChange is set and nothing is added.
                if (card == null || productCredit == null)
                {
                    _modalService.ShowToast("Método de pagamento para cartão de crédito, não configurado para o pdv.");
                    HasChange = true;
                    return;
                }

                // The credit amount is the current Freight, or 0 when none is set. For example, a
                // Freight of 25.50 yields a quantity-1 line whose TotalValue and SellValue are
                // both 25.5.
                double creditValue = (double)(Freight ?? 0);

                int? orderCode = CurrentOrderCheck?.OrderCheckCode;

                // Only a current order check whose list entry has status InPayment blocks the
                // credit line. With no current order check, or no list entry for its code, the
                // line is added.
                if (orderCode != null)
                {
                    var orderCheck = OrderCheckModelList.FirstOrDefault(n => n.OrderCheckCode == orderCode);
                    if (orderCheck?.Status == Status.InPayment)
                    {
                        _modalService.ShowToast("Operações não permitidas para comandas baixadas");
                        return;
                    }
                }

                // Added straight to CartItems, without CheckData and without resetting
                // OperationState.Quantity as the normal path does.
                CartItems.Add(new CartModel
                {
                    ProductId = productCredit?.Id,
                    IsCombo = false,
                    Quantity = 1,
                    TotalValue = creditValue,
                    SellValue = creditValue,
                    StatusColor = "#070673",
                    PrintOut = true,
                    IsActive = true,
                    ItemId = CartItems.Count + 1,
                    OrderCheckItemId = Guid.NewGuid(),
                    OrderCheckItemTime = DateTime.Now,
                    SellerCode = Guid.Empty,
                    SellerLogin = " ",
                    ProductIsCompositionMember = false,
                    ProductNotes = null,
                    CestCode = productCredit?.CestCode,
                    ProductUnitCanBeFractioned = productCredit?.ProductUnitCanBeFractioned ?? false,
                    ApplyServiceCharge = productCredit?.ApplyServiceCharge,
                    NcmCode = productCredit?.NcmCode,
                    ProductUnitAcronym = productCredit?.ProductUnitAcronym,
                    CostValue = productCredit?.MainPrice?.Cost,
                    MainBarcode = productCredit?.MainBarcode,
                    MarketingClassificationId = productCredit?.MarketingClassificationId,
                    ProductName = productCredit?.ShortName,
                    ProductGoalName = productCredit?.ProductGoalName,
                    RootMarketingClassificationName = productCredit?.RootMarketingClassificationName,
                    ProductFiscalRule = productCredit?.MainFiscalRule,
                    Printers = productCredit?.Printers?.Select(p => new ProductPrinter()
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
                        OrderOriginId = p.OrderOriginId,
                        PrinterModelId = p.PrinterModelId,
                        PrinterTypeId = p.PrinterTypeId,
                        PrintIndividual = p.PrintIndividual
                    }).ToList(),
                    CompositionMembers = productCredit?.CompositionMembers
                        ?.Select(n => n.ProductId ?? Guid.Empty).ToList(),
                    ProductCompositionMembers = productCredit?.CompositionMembers?.ToList()
                });

                return;
            }

            OperationState.Pos.Printers?.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId);

            product.CheckData();

            CartItems.Add(product);

            // Resetting to 1 makes the next scan default to a single unit, so a quantity entered
            // before a scan applies only to that one add.
            OperationState.Quantity = 1;
        }

        #endregion Addproducts

        #region Sales

        /// <summary>
        /// Appends the sale to LastSales with no null or duplicate check in this method.
        /// </summary>
        public void AddSale(SaleModel sale)
        {
            LastSales.Add(sale);
        }

        #endregion Sales

        #region ReceivePayment

        /// <summary>
        /// Takes one payment for the current operation and submits the sale.
        /// OperationState.Operation picks the branch: Sale and UpFreightType, Saleperco,
        /// SaleTransport, or any other operation. Each branch stops with false at the first failed
        /// check, often after an alert or toast. The method returns true only after SalePayment,
        /// SalePaymentPerco or SalePaymentTransport is called. The open-query receipt path and the
        /// default branch both complete their work and still return false.
        /// </summary>
        public bool ReceivePayment(PaymentFormViewModel payment)
        {
            // The entry of EnumerablePaymentGroup matching the payment's form group id. It is null
            // when nothing matches, when the payment has no group, or when EnumerablePaymentGroup
            // itself is null.
            var groupPayment = EnumerablePaymentGroup?
                .FirstOrDefault(m => m.PaymentGroupId == payment.PaymentGroup?.PaymentFormGroupId);

            // With no matching group, Id stays null and Active is false; the Sale branch later
            // maps a null Id to PaymentGroup.CustomerCredit. Name is never set here, so the
            // GroupName copied from it later keeps the model's default.
            var paymentGroupModel = new PaymentFormGroupModel
            {
                Active = groupPayment?.Active ?? false,
                Id = groupPayment?.PaymentFormGroupId,
                GroupIntegrationTypeId = GroupIntegrationType.NoIntegration
            };
            switch (OperationState.Operation)
            {
                // UpFreightType falls through into the Sale branch. Inside it, the only difference
                // is the amount due: Freight for UpFreightType, the cart total otherwise.
                case Operation.UpFreightType:           
                case Operation.Sale:
                    {
                        {
                            // An empty cart returns false without any message.
                            if (!CartItems.Any())
                            {
                                return false;
                            }

                            #region Validadores

                            // Raises the received amount to at least the amount the caller passed:
                            // 50 received on a 60 payment becomes 60, while 100 received on 60
                            // stays 100. This uses payment.Value as passed in, because Value is
                            // replaced by the amount due further down.
                            payment.ValueReceived = payment.ValueReceived >= payment.Value ? payment.ValueReceived : payment.Value;

                            if(paymentGroupModel.Id == null)
                            {
                                if (payment.ValueReceived > payment.Value)
                                {
                                    if (payment.PaymentGroupList
                                        .Any(m => m.Payments
                                            .Any(p1 => p1.Groups
                                                .Any(g => g.PaymentFormGroupId == paymentGroupModel.Id))))
                                    {
                                        ShowViewModel<AlertViewModel>();
                                        _modalService.ShowToast("Somente a forma de pagamento em dinheiro aceita valor maior que o valor da venda");
                                        return false;
                                    }
                                }
                            }

                            #region Validação Pagamento por ifood

                            // The payment's form group id is parsed into the PaymentGroup enum
                            // through its string form, so payment.PaymentGroup must be set at this
                            // point. Enum.Parse accepts a numeric string even when no named member
                            // has that value.
                            var ifoodPaymentGroup = Enum.Parse(typeof(PaymentGroup), payment.PaymentGroup.PaymentFormGroupId.ToString());

                            // When the open query's customer origin id equals 10, only the Ifood
                            // payment group is accepted, and any other group stops the payment
                            // with an alert and a toast. Without an open query this check is
                            // skipped.
                            if (OperationState.Query != null && OperationState.Query.CustomerOriginId == 10 && (PaymentGroup)ifoodPaymentGroup != PaymentGroup.Ifood)
                            {
                                ShowViewModel<AlertViewModel>();
                                _modalService.ShowToast("Pedido ifood somente pode ser pagamento pela forma ifood");
                                return false;
                            }
                            #endregion

                            // From here on, payment.Value is the amount due: Freight (0 when
                            // unset) for UpFreightType, otherwise the total field.
                            payment.Value = OperationState.Operation == Operation.UpFreightType
                                ? Freight ?? default
                                : total;

                            // The service charge, freight and voucher checks apply only to a
                            // positive amount. A zero or negative amount instead folds an
                            // automatic service charge into the discount.
                            if (payment.Value > 0)
                            {
                                // Under any of the three service charge modes, a pending service
                                // charge state blocks the payment with a toast, and
                                // NotifySaveServiceChargeValue is cleared.
                                if (OperationState.Pos.ServiceChargeRemove ||
                                    OperationState.Pos.ServiceChargeNoPay ||
                                    OperationState.Pos.ServiceChargeNotHonored)
                                {
                                    var serviceCharge = ApplyServiceChargeState;

                                    if (serviceCharge)
                                    {
                                        NotifySaveServiceChargeValue = false;
                                        _modalService.ShowToast("Pagamento com couvert artístico necessária.");
                                        return false;
                                    }
                                }

                                // When freight is required and equals 0, payment stops with a
                                // toast and NotifyDelivery stays false. A null Freight does not
                                // compare equal to 0, so only an explicit zero triggers this stop.
                                if (NotifyDelivery == false && OperationState.Pos.FreightRequired && Freight == 0)
                                {
                                    NotifyDelivery = false;
                                    _modalService.ShowToast("O valor de entrega deve ser informado!");

                                    return false;
                                }

                                // With NoVoucher set, the first attempt switches the operation to
                                // ConfirmDelivery and returns false. It also sets NotifyDelivery,
                                // so a later attempt passes this check.
                                if (NoVoucher && !NotifyDelivery)
                                {
                                    NotifyDelivery = true;
                                    OperationState.Operation = Operation.ConfirmDelivery;

                                    return false;
                                }

                            }
                            else
                            {
                                // Worked example: cart lines summing 200 with a 10 percent charge
                                // give a charge of 20. A current discount of 50 becomes 30, while
                                // 15 would become -5 and is clamped to 0. Nothing changes when the
                                // PDV has no ServiceCharge configured.
                                if (OperationState.Pos.ServiceChargeAutomatic)
                                {
                                    var value = CartItems.Sum(n => n.TotalValue);
                                    if (OperationState.Pos.ServiceCharge != null)
                                    {
                                        var serviceCharge = (OperationState.Pos.ServiceCharge.ChargePercentage / 100) * value;
                                        currentDiscount -= serviceCharge ?? decimal.Zero;
                                        currentDiscount = currentDiscount < 0 ? 0 : currentDiscount;
                                    }
                                }
                            }
                            #endregion Validadores

                            // A null group id maps to CustomerCredit; any other id is parsed into
                            // PaymentGroup through its string form.
                            var paymentGroup = paymentGroupModel.Id == null
                                ? PaymentGroup.CustomerCredit
                                : (PaymentGroup)Enum.Parse(typeof(PaymentGroup), paymentGroupModel.Id.ToString()!);

                            var paymentGroupApp = new PaymentFormGroupViewModel
                            {
                                Id = paymentGroupModel.Id,
                                GroupName = paymentGroupModel.Name
                            };

                            // The tip is a percentage of the amount due: a Value of 80 with
                            // TipPercentage 10 gives a tip of 8. It is computed after Value was
                            // replaced, so it follows the total rather than the amount typed.
                            if (payment.GrantTip)
                            {
                                payment.Tip = payment.Value * (OperationState.Pos.TipPercentage / 100);
                            }

                            paymentGroupApp.Payments.Add(payment);

                            paymentGroup = paymentGroupModel.Id == null
                                ?
                                PaymentGroup.CustomerCredit
                                : paymentGroup;


                            // With an open query, this payment receives the query's items. Every
                            // item of every query sale is copied into a CartModel and posted to
                            // the current order check. The cart is then cleared and the method
                            // returns false without calling SalePayment.
                            if(OperationState.Query != null)
                            {

                                // The items come from OperationState.Query.Sales, not from
                                // CartItems; the cart's own lines are simply dropped by the clear
                                // further down.
                                var itemsReceivedParcial = OperationState.Query.Sales.SelectMany(n => n.Items);
                                var listParcial = new List<CartModel>();
                                foreach (var cartModel in itemsReceivedParcial)
                                {
                                    // CreatedByMobile is set when the PDV station code is 99.
                                    // PrintOut is true when the item has no printer id, an empty
                                    // one, or the PDV's own printer.
                                    listParcial.Add(new CartModel
                                    {
                                        SaleItemId = cartModel?.Id,
                                        IsCombo = false,
                                        IsActive = true,
                                        OrderCheckItemId = cartModel?.Id ?? Guid.Empty,
                                        ProductId = cartModel?.ProductId,
                                        ProductName = cartModel?.ProductName,
                                        ProductUnitCanBeFractioned = cartModel?.ProductUnitCanBeFractioned ?? false,
                                        Quantity = cartModel?.Quantity ?? default,
                                        CreatedByMobile = OperationState.Pos.StationCode == 99,
                                        OrderCheckItemTime = cartModel?.OrderCheckItemTime ?? DateTime.Now,
                                        SellerCode = cartModel?.SellerCode ?? Guid.Empty,
                                        SellerLogin = cartModel?.SellerLogin,
                                        ProductIsCompositionMember = false,
                                        PrintOut = cartModel?.PrinterId == null || cartModel?.PrinterId == Guid.Empty || cartModel?.PrinterId == OperationState.Pos.PrinterId,
                                        MarketingClassificationId = cartModel?.MarketingClassificationId,
                                        StatusColor = "#FFFFFF",
                                        CestCode = cartModel?.CestCode,
                                        ProductNotes = cartModel?.ProductNotes,
                                        RootMarketingClassificationName = cartModel?.RootMarketingClassificationName,
                                        ApplyServiceCharge = cartModel?.ApplyServiceCharge,
                                        NcmCode = cartModel?.NcmCode,
                                        ProductUnitAcronym = cartModel?.ProductUnitAcronym,
                                        CostValue = cartModel?.CostValue,
                                        MainBarcode = cartModel?.MainBarcode,
                                        ProductFiscalRule = cartModel?.ProductFiscalRule,
                                        Printers = cartModel?.Printers,
                                        CompositionMembers = cartModel?.CompositionMembers,
                                        ProductCompositionMembers = cartModel?.ProductCompositionMembers
                                    });
                                }
                                // Posts the copied items with no parent id, using code 0 when
                                // there is no current order check. GetAwaiter().GetResult() blocks
                                // the calling thread until the service returns.
                                var retCheck = _orderCheckService.AddCartItemToOrderCheckAsync(
                                        OperationState.Pos.Id, null, OperationState.CurrentOrderCheck?.OrderCheckCode ?? 0,
                                        OperationState.Pos.StationCode, listParcial)
                                    .GetAwaiter().GetResult();
                                // Each combo line's members would be posted as a further call
                                // under the id returned by the previous call, replacing retCheck
                                // on each pass.
                                var onlyCombos = listParcial.Where(n => n.IsCombo).ToList();
                                foreach (var cartModel in onlyCombos)
                                {
                                    retCheck = _orderCheckService.AddCartItemToOrderCheckAsync(
                                            OperationState.Pos.Id, retCheck.Id, OperationState.CurrentOrderCheck?.OrderCheckCode ?? 0,
                                            OperationState.Pos.StationCode, cartModel.CompositionMembersItem)
                                        .GetAwaiter().GetResult();
                                }
                                // The save task is started but not awaited, so the toast and flag
                                // changes that follow run without waiting for it.
                                CartItems.Clear();
                                _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false);
                                // TemporaryAlert stays true while the toast runs and is cleared by
                                // the toast task's continuation. IsLoading is cleared right away.
                                TemporaryAlert = true;
                                _modalService.ShowToast("Recebimento de conta à receber realizado!", "#04e762", TextAlign.Center)
                                    .ContinueWith(f => TemporaryAlert = false);
                                IsLoading = false;
                                return false;
                            }
                            // A customer card payment replaces the group with
                            // CustomerCardsRestaurantCard and rebuilds the group view model from
                            // the selected payment term's parametrization. A payment term matching
                            // SelectPaymentTerm must exist, because the lookup result is
                            // dereferenced without a null check.
                            if (OperationState.CustomerCardId != null)
                            {
                                var paymentTerm = EnumerablePaymentTerm
                                    .FirstOrDefault(n => n.Id == SelectPaymentTerm?.PaymentTermId);
                                paymentGroup = PaymentGroup.CustomerCardsRestaurantCard;
                                paymentGroupApp = new PaymentFormGroupViewModel
                                {
                                    Id = paymentTerm.PaymentTermParametrization.I,
                                    GroupName = paymentTerm.PaymentTermParametrization.N
                                };
                            }
                            // Adds the iFood marketplace discount to the current discount (5 plus
                            // 2.5 gives 7.5) and converts the sum to double for SaleViewModel.
                            var discount = (double)(currentDiscount + OperationState.IfoodMarketplaceDiscount);
                            // A snapshot of the cart and operation state for SalePayment. Freight
                            // falls back from the view model's Freight to OperationState.Freight
                            // and then to null. The payment map holds a single entry keyed by the
                            // chosen group. CustomerPhone is filled from CustomerDocument.
                            SalePayment(new SaleViewModel
                            {
                                PaymentGroup = paymentGroup,
                                SaleDiscount = discount,
                                SaleFreight = Freight ?? OperationState.Freight ?? default(decimal?),
                                SaleItems = CartItems.Select(n => n as CartModel).ToList(),
                                SalePayment = new SortedList<PaymentGroup, IList<PaymentFormGroupViewModel>>
                                {
                                    { paymentGroup, new List<PaymentFormGroupViewModel> { paymentGroupApp } }
                                },
                                CurrentOrderCheck = OperationState.CurrentOrderCheck,
                                DeliveryAddress = _selectDeliveryAddress,
                                DeliveryDriverVoucherValue = (double?)(CurrentDelivery?.Value ?? 0),
                                DeliveryDriverVoucherId = SelectedStaff?.PosStaffId ?? CurrentDelivery?.DeliveryDriverId,
                                DeliveryIsFree = OperationState.Pos.IsFree,
                                CustomerName = OperationState.CustomerName,
                                CustomerPhone = OperationState.CustomerDocument,
                                TipOnQuery = false,
                                OrderCheckIsVisible = OperationState.CurrentOrderCheck != null && OperationState.CurrentOrderCheck.DeliveryId == null,
                                QueryUpdated = CurrentCustomer?.IdQueryUpdate != Guid.Empty,
                                CustomerCardSerial = OperationState.CustomerCardSerial,
                                CustomerCardId = OperationState.CustomerCardId,
                                CustomerEntryId = CurrentCustomer?.CustomerEntryId,
                                PosStaffName = OperationState.PosStaffName,
                                IfoodMarkeplaceServiceFee = OperationState.IfoodMarkeplaceServiceFee,
                                IfoodMarkeplaceComission = OperationState.IfoodMarkeplaceComission,
                                OperationState = OperationState,
                                PaymentFormViewModel = payment
                            });
                            return true;
                        }
                    }
                // Pays the query's total from PayPerco instead of the cart total; a null or
                // non-positive PayPerco shows an alert and returns false. Unlike the Sale branch,
                // it needs no cart lines, skips the freight and voucher checks, and merges the
                // query's sale items into the cart before submitting.
                case Operation.Saleperco:
                    {
                        var totalPerco = PayPerco;
                        if (totalPerco != null && totalPerco.Value > 0)
                        {
                            {
                                #region Validadores

                                payment.ValueReceived = payment.ValueReceived >= payment.Value ? payment.ValueReceived : payment.Value;

                                if(groupPayment?.PaymentGroupId == null)
                                {
                                    if (payment.ValueReceived > payment.Value)
                                    {
                                        if (payment.PaymentGroupList
                                            .Any(m => m.Payments
                                                .Any(p1 => p1.Groups
                                                    .Any(g => g.PaymentFormGroupId == paymentGroupModel.Id))))
                                        {
                                            ShowViewModel<AlertViewModel>();
                                            _modalService.ShowToast("Somente a forma de pagamento em dinheiro aceita valor maior que o valor da venda");
                                            return false;
                                        }
                                    }
                                }

                                // The amount due is PayPerco's value, so both the tip and the
                                // submitted payment follow it.
                                payment.Value = totalPerco.Value;

                                if (payment.Value > 0)
                                {
                                    if (OperationState.Pos.ServiceChargeRemove ||
                                        OperationState.Pos.ServiceChargeNoPay ||
                                        OperationState.Pos.ServiceChargeNotHonored)
                                    {
                                        var changeValue = ApplyServiceChargeState;

                                        if (changeValue)
                                        {
                                            NotifySaveServiceChargeValue = false;
                                            _modalService.ShowToast("Pagamento com couvert artístico necessária.");
                                            return false;
                                        }
                                    }
                                }
                                #endregion Validadores

                                var paymentGroup = (PaymentGroup)Enum.Parse(typeof(PaymentGroup), paymentGroupModel.Id.ToString()!);

                                var paymentGroupApp = new PaymentFormGroupViewModel
                                {
                                    Id = paymentGroupModel.Id,
                                    GroupName = paymentGroupModel.Name
                                };

                                if (payment.GrantTip)
                                {
                                    payment.Tip = payment.Value * (OperationState.Pos.TipPercentage / 100);
                                }

                                paymentGroupApp.Payments.Add(payment);

                                paymentGroup = paymentGroupModel.Id == null
                                    ?
                                    PaymentGroup.CustomerCredit
                                    : paymentGroup;

                                if (OperationState.CustomerCardId != null)
                                {
                                    var paymentTerm = EnumerablePaymentTerm
                                        .FirstOrDefault(n => n.Id == SelectPaymentTerm?.PaymentTermId);
                                    paymentGroup = PaymentGroup.CustomerCardsRestaurantCard;
                                    paymentGroupApp = new PaymentFormGroupViewModel
                                    {
                                        Id = paymentTerm.PaymentTermParametrization.I,
                                        GroupName = paymentTerm.PaymentTermParametrization.N
                                    };
                                }
                                // Each query sale item is adapted into a CartModel, so
                                // OperationState.Query must be set for this operation.
                                var saleItemsPerco = OperationState.Query.Sales.SelectMany(n => n.Items.Select(p => Adapter.Adapt<CartModel>(p)));
                                // Items whose SaleItemId already appears in the cart are skipped,
                                // so a second payment attempt does not add the same query item
                                // twice.
                                foreach (var cartModel in saleItemsPerco.Where(cartModel => CartItems.All(n => n.SaleItemId != cartModel.SaleItemId)))
                                {
                                    CartItems.Add(cartModel);
                                }

                                var discount = (double)(currentDiscount + OperationState.IfoodMarketplaceDiscount);
                                // Submitted through SalePaymentPerco with the merged cart. The
                                // other fields are filled the same way as in the Sale branch.
                                SalePaymentPerco(new SaleViewModel
                                {
                                    PaymentGroup = paymentGroup,
                                    SaleDiscount = discount,
                                    SaleFreight = Freight ?? OperationState.Freight ?? default(decimal?),
                                    SaleItems = CartItems.Select(n => n as CartModel).ToList(),
                                    SalePayment = new SortedList<PaymentGroup, IList<PaymentFormGroupViewModel>>
                                    {
                                        { paymentGroup, new List<PaymentFormGroupViewModel> { paymentGroupApp } }
                                    },
                                    CurrentOrderCheck = OperationState.CurrentOrderCheck,
                                    DeliveryAddress = _selectDeliveryAddress,
                                    DeliveryDriverVoucherValue = (double?)(CurrentDelivery?.Value ?? 0),
                                    DeliveryDriverVoucherId = SelectedStaff?.PosStaffId ?? CurrentDelivery?.DeliveryDriverId,
                                    DeliveryIsFree = OperationState.Pos.IsFree,
                                    CustomerName = OperationState.CustomerName,
                                    CustomerPhone = OperationState.CustomerDocument,
                                    TipOnQuery = false,
                                    OrderCheckIsVisible = OperationState.CurrentOrderCheck != null && OperationState.CurrentOrderCheck.DeliveryId == null,
                                    QueryUpdated = CurrentCustomer?.IdQueryUpdate != Guid.Empty,
                                    CustomerCardSerial = OperationState.CustomerCardSerial,
                                    CustomerCardId = OperationState.CustomerCardId,
                                    CustomerEntryId = CurrentCustomer?.CustomerEntryId,
                                    PosStaffName = OperationState.PosStaffName,
                                    IfoodMarkeplaceServiceFee = OperationState.IfoodMarkeplaceServiceFee,
                                    IfoodMarkeplaceComission = OperationState.IfoodMarkeplaceComission,
                                    OperationState = OperationState,
                                    PaymentFormViewModel = payment
                                });
                                return true;
                            }
                        }
                        else
                        {
                            ShowViewModel<AlertViewModel>();
                            _modalService.ShowToast("Não existem itens para fazer o pagamento!");
                        }
                        return false;
                    }
                // Transport sale. It applies the Sale branch's checks and builds the same
                // snapshot, but without the origin rule for iFood orders and without the
                // open-query receipt path, and it submits through SalePaymentTransport.
                case Operation.SaleTransport:
                    {
                        {
                            #region Validadores
                            if (!CartItems.Any())
                            {
                                return false;
                            }

                            payment.ValueReceived = payment.ValueReceived >= payment.Value ? payment.ValueReceived : payment.Value;

                            if(paymentGroupModel.Id == null)
                            {
                                if (payment.ValueReceived > payment.Value)
                                {
                                    if (payment.PaymentGroupList
                                        .Any(m => m.Payments
                                            .Any(p1 => p1.Groups
                                                .Any(g => g.PaymentFormGroupId == paymentGroupModel.Id))))
                                    {
                                        ShowViewModel<AlertViewModel>();
                                        _modalService.ShowToast("Somente a forma de pagamento em dinheiro aceita valor maior que o valor da venda");
                                        return false;
                                    }
                                }
                            }

                            // Inside this branch the operation is SaleTransport, so the amount due
                            // is the total field.
                            payment.Value = OperationState.Operation == Operation.UpFreightType
                                ? Freight ?? default
                                : total;

                            if (payment.Value > 0)
                            {
                                if (OperationState.Pos.ServiceChargeRemove ||
                                    OperationState.Pos.ServiceChargeNoPay ||
                                    OperationState.Pos.ServiceChargeNotHonored)
                                {
                                    var changeValue = ApplyServiceChargeState;

                                    if (changeValue)
                                    {
                                        NotifySaveServiceChargeValue = false;
                                        _modalService.ShowToast("Pagamento com couvert artístico necessária.");
                                        return false;
                                    }
                                }

                                if (NotifyDelivery == false && OperationState.Pos.FreightRequired && Freight == 0)
                                {
                                    NotifyDelivery = false;
                                    _modalService.ShowToast("O valor de entrega deve ser informado!");

                                    return false;
                                }

                                if (NoVoucher && !NotifyDelivery)
                                {
                                    NotifyDelivery = true;
                                    OperationState.Operation = Operation.ConfirmDelivery;

                                    return false;
                                }

                            }
                            else
                            {
                                // Folds an automatic service charge into the discount, with the
                                // same percentage and clamp at zero as in the Sale branch.
                                if (OperationState.Pos.ServiceChargeAutomatic)
                                {
                                    var value = CartItems.Sum(n => n.TotalValue);
                                    var serviceCharge = (OperationState.Pos.ServiceCharge.ChargePercentage / 100) * value;
                                    currentDiscount -= serviceCharge ?? decimal.Zero;
                                    currentDiscount = currentDiscount < 0 ? 0 : currentDiscount;
                                }
                            }
                            #endregion Validadores

                            var paymentGroup = (PaymentGroup)Enum.Parse(typeof(PaymentGroup), paymentGroupModel.Id.ToString()!);

                            var paymentGroupApp = new PaymentFormGroupViewModel
                            {
                                Id = paymentGroupModel.Id,
                                GroupName = paymentGroupModel.Name
                            };

                            if (payment.GrantTip)
                            {
                                payment.Tip = payment.Value * (OperationState.Pos.TipPercentage / 100);
                            }

                            paymentGroupApp.Payments.Add(payment);

                            paymentGroup = paymentGroupModel.Id == null
                                ?
                                PaymentGroup.CustomerCredit
                                : paymentGroup;

                            if (OperationState.CustomerCardId != null)
                            {
                                var paymentTerm = EnumerablePaymentTerm
                                    .FirstOrDefault(n => n.Id == SelectPaymentTerm?.PaymentTermId);
                                paymentGroup = PaymentGroup.CustomerCardsRestaurantCard;
                                paymentGroupApp = new PaymentFormGroupViewModel
                                {
                                    Id = paymentTerm.PaymentTermParametrization.I,
                                    GroupName = paymentTerm.PaymentTermParametrization.N
                                };
                            }
                            var discount = (double)(currentDiscount + OperationState.IfoodMarketplaceDiscount);
                            SalePaymentTransport(new SaleViewModel
                            {
                                PaymentGroup = paymentGroup,
                                SaleDiscount = discount,
                                SaleFreight = Freight ?? OperationState.Freight ?? default(decimal?),
                                SaleItems = CartItems.Select(n => n as CartModel).ToList(),
                                SalePayment = new SortedList<PaymentGroup, IList<PaymentFormGroupViewModel>>
                                {
                                    { paymentGroup, new List<PaymentFormGroupViewModel> { paymentGroupApp } }
                                },
                                CurrentOrderCheck = OperationState.CurrentOrderCheck,
                                DeliveryAddress = _selectDeliveryAddress,
                                DeliveryDriverVoucherValue = (double?)(CurrentDelivery?.Value ?? 0),
                                DeliveryDriverVoucherId = SelectedStaff?.PosStaffId ?? CurrentDelivery?.DeliveryDriverId,
                                DeliveryIsFree = OperationState.Pos.IsFree,
                                CustomerName = OperationState.CustomerName,
                                CustomerPhone = OperationState.CustomerDocument,
                                TipOnQuery = false,
                                OrderCheckIsVisible = OperationState.CurrentOrderCheck != null && OperationState.CurrentOrderCheck.DeliveryId == null,
                                QueryUpdated = CurrentCustomer?.IdQueryUpdate != Guid.Empty,
                                CustomerCardSerial = OperationState.CustomerCardSerial,
                                CustomerCardId = OperationState.CustomerCardId,
                                CustomerEntryId = CurrentCustomer?.CustomerEntryId,
                                PosStaffName = OperationState.PosStaffName,
                                IfoodMarkeplaceServiceFee = OperationState.IfoodMarkeplaceServiceFee,
                                IfoodMarkeplaceComission = OperationState.IfoodMarkeplaceComission,
                                OperationState = OperationState,
                                PaymentFormViewModel = payment
                            });

                            return true;
                        }
                    }
                // Every other operation. The same checks run against the total field. The sale
                // then goes straight to _salePaymentService, and afterwards the cart is registered
                // with the fiscal service and with _wifireaderPayment before being cleared. The
                // method returns false even when all these steps complete.
                default:
                    {
                        {
                            #region Validadores

                            if (!CartItems.Any())
                            {
                                return false;
                            }

                            payment.ValueReceived = payment.ValueReceived >= payment.Value ? payment.ValueReceived : payment.Value;

                            if(paymentGroupModel.Id == null)
                            {
                                if (payment.ValueReceived > payment.Value)
                                {
                                    if (payment.PaymentGroupList
                                        .Any(m => m.Payments
                                            .Any(p1 => p1.Groups
                                                .Any(g => g.PaymentFormGroupId == paymentGroupModel.Id))))
                                    {
                                        ShowViewModel<AlertViewModel>();
                                        _modalService.ShowToast("Somente a forma de pagamento em dinheiro aceita valor maior que o valor da venda");
                                        return false;
                                    }
                                }
                            }

                            // The amount due here is always the total field; there is no freight
                            // variant.
                            payment.Value = total;

                            if (payment.Value > 0)
                            {
                                if (OperationState.Pos.ServiceChargeRemove ||
                                    OperationState.Pos.ServiceChargeNoPay ||
                                    OperationState.Pos.ServiceChargeNotHonored)
                                {
                                    var changeValue = ApplyServiceChargeState;

                                    if (changeValue)
                                    {
                                        NotifySaveServiceChargeValue = false;
                                        _modalService.ShowToast("Pagamento com couvert artístico necessária.");
                                        return false;
                                    }
                                }

                                if (NotifyDelivery == false && OperationState.Pos.FreightRequired && Freight == 0)
                                {
                                    NotifyDelivery = false;
                                    _modalService.ShowToast("O valor de entrega deve ser informado!");

                                    return false;
                                }

                                if (NoVoucher && !NotifyDelivery)
                                {
                                    NotifyDelivery = true;
                                    OperationState.Operation = Operation.ConfirmDelivery;

                                    return false;
                                }

                            }
                            else
                            {
                                if (OperationState.Pos.ServiceChargeAutomatic)
                                {
                                    var value = CartItems.Sum(n => n.TotalValue);
                                    var serviceCharge = (OperationState.Pos.ServiceCharge.ChargePercentage / 100) * value;
                                    currentDiscount -= serviceCharge ?? decimal.Zero;
                                    currentDiscount = currentDiscount < 0 ? 0 : currentDiscount;
                                }
                            }

                            #endregion Validadores

                            var paymentGroup = (PaymentGroup)Enum.Parse(typeof(PaymentGroup), paymentGroupModel.Id.ToString()!);

                            var paymentGroupApp = new PaymentFormGroupViewModel
                            {
                                Id = paymentGroupModel.Id,
                                GroupName = paymentGroupModel.Name
                            };

                            if (payment.GrantTip)
                            {
                                payment.Tip = payment.Value * (OperationState.Pos.TipPercentage / 100);
                            }

                            paymentGroupApp.Payments.Add(payment);
                            var serviceCharge1 = OperationState.Type.Name.ToLower().Contains("delivery")
                                ? ServiceCharge
                                : 0;

                            // With an open query, the group for the sale comes from the first
                            // query sale's PaymentGroup, parsed through its string form; otherwise
                            // it is the group derived from this payment. In the query case, the
                            // first sale must exist and have PaymentGroup set.
                            var pg = OperationState.Query == null ? paymentGroup : (PaymentGroup)Enum.Parse(typeof(PaymentGroup), OperationState.Query.Sales.FirstOrDefault()!.PaymentGroup!.ToString()!);

                            // Unlike the other branches, the discount here is currentDiscount
                            // alone, without the iFood marketplace discount.
                            _salePaymentService.SalePayment(new SaleViewModel
                            {
                                PaymentGroup = pg,
                                SaleDiscount = (double)currentDiscount,
                                SaleFreight = Freight ?? OperationState.Freight ?? default(decimal?),
                                SaleItems = CartItems.Select(n => n as CartModel).ToList(),
                                SalePayment = new SortedList<PaymentGroup, IList<PaymentFormGroupViewModel>>
                                {
                                    { pg, new List<PaymentFormGroupViewModel> { paymentGroupApp } }
                                },
                                CurrentOrderCheck = OperationState.CurrentOrderCheck,
                                DeliveryAddress = _selectDeliveryAddress,
                                DeliveryDriverVoucherValue = (double?)(CurrentDelivery?.Value ?? 0),
                                DeliveryDriverVoucherId = SelectedStaff?.PosStaffId ?? CurrentDelivery?.DeliveryDriverId,
                                DeliveryIsFree = OperationState.Pos.IsFree,
                                CustomerName = OperationState.CustomerName,
                                CustomerPhone = OperationState.CustomerDocument,
                                TipOnQuery = false,
                                OrderCheckIsVisible = OperationState.CurrentOrderCheck != null && OperationState.CurrentOrderCheck.DeliveryId == null,
                                QueryUpdated = CurrentCustomer?.IdQueryUpdate != Guid.Empty,
                                CustomerCardSerial = OperationState.CustomerCardSerial,
                                CustomerCardId = OperationState.CustomerCardId,
                                CustomerEntryId = CurrentCustomer?.CustomerEntryId,
                                PosStaffName = OperationState.PosStaffName,
                                IfoodMarkeplaceServiceFee = OperationState.IfoodMarkeplaceServiceFee,
                                IfoodMarkeplaceComission = OperationState.IfoodMarkeplaceComission,
                                OperationState = OperationState,
                                PaymentFormViewModel = payment
                            });

                            // Only non-combo lines go to the transaction step, while the query
                            // step receives every cart line.
                            var productsBalance = CartItems.Where(n => n.IsCombo == false).ToList();

                            // The three calls below run in order and each one blocks. The
                            // receivable register's Id is needed by AddCartItemToQueryAsync, and
                            // both that Id and the returned query item Id feed
                            // CreateTransactionItem. A missing station code becomes 1 for the
                            // query step but 0 for the transaction step.
                            var queryRegister = _fiscalService.ReceivedPaymentReceivableAsync(Guid.Empty, null).GetAwaiter().GetResult();
                            var itemCreating = CartItems.Select(n => n as CartModel);
                            //cria os itens de transação que poderão ser usados pelos post de fechamento (seja wait parcial, parcial ou total
                            var ret = _fiscalService.AddCartItemToQueryAsync(OperationState.Pos.Id, null, itemCreating, queryRegister.Id, OperationState.Pos.StationCode ?? 1).GetAwaiter().GetResult();

                            var addTransaction = _wifireaderPayment.CreateTransactionItem(productsBalance, ret.Id, OperationState.Pos.StationCode ?? 0, queryRegister.Id, OperationState.Pos.Id).GetAwaiter().GetResult();

                            // Same close-out as the query receipt path: clear the cart, start an
                            // unawaited save, show a success toast and clear IsLoading.
                            CartItems.Clear();
                            _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false);
                            TemporaryAlert = true;
                            _modalService.ShowToast("Venda confirmada com sucesso!", "#04e762", TextAlign.Center)
                                .ContinueWith(f => TemporaryAlert = false);
                            IsLoading = false;

                            return false;
                        }
                    }
            }
        }

        #endregion ReceivePayment

        #region ChangeOperation

        /// <summary>
        /// Applies an operation picked from a list to the shared state; a null operation resets to
        /// a plain Sale. A pick for a different open query switches to ScanOrder for its order
        /// check, provided neither numeral is 0 and the pick is not a wait selection. Otherwise the
        /// type name drives the customer, query and delivery setup. Every path ends by flagging the
        /// change, saving the state in the background and showing LoadingViewModel.
        /// </summary>
        public void ChangeOperation(OperationModel operation)
        {
            if (operation == null)
            {
                OperationState.Operation = Operation.Sale;
            }
            else if (OperationState.Query?.Numeral != 0 && CurrentQueryNumeral != 0 &&
                      OperationState.Query?.Numeral != operation.Query?.Numeral &&
                      operation.IsWaitSelected != true)
            {
                // With an order check code, the matching list entry becomes current, or null when
                // the code is absent. The opening toast includes the check's Head only when Head
                // is non-empty.
                if (operation.OrderCheckCode != null)
                {
                    var check = OrderCheckModelList
                        .FirstOrDefault(n => n.OrderCheckCode == operation.OrderCheckCode);
                    OperationState.CurrentOrderCheck = check;
                    var strTest = $"Abertura da Comanda {operation.OrderCheckCode} / {check?.Head}";
                    _modalService.ShowToast(string.IsNullOrEmpty(check?.Head) ? $"Abertura da Comanda {operation.OrderCheckCode}" : strTest);
                }

                OperationState.Operation = Operation.ScanOrder;
            }
            else
            {
                #region DeliveryType
                // With no Type, the switch is skipped and only the common assignments below run,
                // leaving Operation unchanged.
                if (operation.Type != null)
                {
                    switch (operation.Type.Name)
                    {
                        // Type names are matched exactly and case-sensitively. An unlisted name
                        // takes the default case, which only sets Operation to Query.
                        case "Garçom":
                            {
                                OperationState.CustomerName = operation.CustomerName;
                                OperationState.CustomerPhone = operation.CustomerDocument;
                                OperationState.Operation = Operation.Query;

                                CurrentCustomer = null;
                                break;
                            }
                        case "Delivery":
                            {
                                // The staff value returned by the dialog is matched against
                                // Matriculation; no match leaves PosStaffName and StaffId null.
                                var buscaStaffWf = UDialog.AskList("Busca staff", StaffWidget.GetStaff(), CurrentStaffDelivery);

                                var staff = EnumerableStaffs.Items.FirstOrDefault(n => n.Matriculation == buscaStaffWf);

                                OperationState.PosStaffName = staff?.Name;
                                OperationState.StaffId = staff?.PosStaffId;

                                // With a customer address, a delivery type is built from it and
                                // the screen moves to QueryListViewModel. The explicit casts
                                // require the address's Id, DeliveryTypeId, DriverId and Value to
                                // be non-null.
                                if (operation.CustomerAddress != null)
                                {
                                    DeliveryType = new DeliveryTypeModel
                                    {
                                        Id = (Guid)operation.CustomerAddress?.Id,
                                        CommissionsValue = operation.CustomerAddress?.CommissionsValue,
                                        DeliveryOrder = operation.CustomerAddress?.DeliveryOrder,
                                        DeliveryTypeId = (Guid)operation.CustomerAddress?.DeliveryTypeId,
                                        DriverId = (Guid)operation.CustomerAddress?.DriverId,
                                        PlatformFee = operation.CustomerAddress?.PlatformFee,
                                        Value = (decimal)operation.CustomerAddress?.Value,
                                        CustomerAddress = operation.CustomerAddress,
                                        CustomerAddressId = (Guid)operation.CustomerAddress?.Id,
                                        DeliveryTypeName = operation.CustomerAddress?.DeliveryTypeName,
                                        SmallCarLimit = operation.CustomerAddress?.SmallCarLimit,
                                        MotoTaxi = operation.CustomerAddress?.MotoTaxi,
                                        Motorcycle = operation.CustomerAddress?.Motorcycle,
                                        Bicycle = operation.CustomerAddress?.Bicycle,
                                        Foot = operation.CustomerAddress?.Foot,
                                        SmallCar = operation.CustomerAddress?.SmallCar,
                                        AverageCarOrVan = operation.CustomerAddress?.AverageCarOrVan,
                                        Minibus = operation.CustomerAddress?.Minibus,
                                        Truck = operation.CustomerAddress?.Truck
                                    };

                                    OperationState.Operation = Operation.CustomerDelivery;

                                    // Both Freight and the state's freight take the address value.
                                    // The query is taken from the operation only when none is
                                    // open, and it must be non-null here. For any login other than
                                    // the iFood delivery login, the operation's customer name is
                                    // used; otherwise the query's customer name is used.
                                    Freight = OperationState.Freight = operation.CustomerAddress?.Value;
                                    OperationState.Query ??= operation.Query;
                                    OperationState.CustomerName = OperationState.Query.CustomerLogin != "Delivery iFood"
                                        ? operation.CustomerName
                                        : operation.Query.CustomerName;
                                    OperationState.CustomerPhone = operation.CustomerDocument;

                                    CurrentCustomer = null;
                                    ScreenData = OperationState.CustomerName;

                                    // break leaves only the switch, so the common assignments
                                    // after it still run before the final save and navigation.
                                    ShowViewModel<QueryListViewModel>();
                                    break;
                                }
                                OperationState.CustomerName = operation.CustomerName;
                                OperationState.CustomerPhone = operation.CustomerDocument;
                                OperationState.Operation = Operation.Query;
                                OperationState.Query ??= operation.Query;

                                CurrentCustomer = null;
                                break;
                            }
                        case "Retirada":
                            {
                                OperationState.CustomerName = operation.CustomerName;
                                OperationState.CustomerPhone = operation.CustomerDocument;
                                OperationState.Operation = Operation.Query;
                                OperationState.Query ??= operation.Query;

                                CurrentCustomer = null;
                                break;
                            }
                        case "Transport":
                            {
                                OperationState.CustomerName = operation.CustomerName;
                                OperationState.CustomerPhone = operation.CustomerDocument;
                                OperationState.Operation = Operation.Query;

                                CurrentCustomer = null;
                                break;
                            }
                        default:
                            {
                                OperationState.Operation = Operation.Query;
                                break;
                            }
                    }
                }
                #endregion

                // These assignments run after every case of the switch and replace the customer
                // name, phone and freight that the cases set. Only OperationState.Freight is
                // written here, not the view model's Freight; an operation without an address
                // therefore leaves OperationState.Freight null.
                OperationState.Customer = operation.Customer;
                OperationState.Freight = operation.CustomerAddress?.Value;
                OperationState.Type = operation.Type;
                OperationState.Query ??= operation.Query;
                OperationState.CustomerName = operation.CustomerName;
                OperationState.CustomerPhone = operation.CustomerDocument;
            }

            // The save runs on the thread pool without being awaited, and LoadingViewModel is
            // shown immediately.
            OperationState.IsSelect = true;
            HasChange = true;
            NotifyOrderCheck = true;
            Task.Run(() => _operationStateService.SaveOperationState(OperationState));

            ShowViewModel<LoadingViewModel>();
        }

        #endregion ChangeOperation

        #region UpdateDelivery

        /// <summary>
        /// Recomputes the delivery label, the enabled addresses, the freight and the operation from
        /// the selected address. A customer whose type has Credit only gets the "Faturar" label;
        /// freight and addresses stay as they were.
        /// </summary>
        private void UpdateDeliveryAddressSelected()
        {
            if (OperationState.Customer?.Type?.Credit ?? false)
            {
                DeliveryTypeLabel = "Faturar";
            }
            else if (SelectDeliveryAddress != null)
            {
                // A positive address value shows "Sim", becomes the freight and sets the operation
                // to Sale. A value of zero or less shows "Grátis", resets freight to default and
                // switches to UpDeliveryType. In both cases only the selected address stays
                // enabled.
                DeliveryTypeLabel = SelectDeliveryAddress.Value > 0 ? "Sim" : "Grátis";
                DeliveryAddress.ForEach(n => n.IsEnabled = n.DeliveryAddressId == SelectDeliveryAddress?.DeliveryAddressId);

                var deliveryValue = SelectDeliveryAddress?.Value > 0;

                Freight = OperationState.Freight = deliveryValue ? SelectDeliveryAddress?.Value : default;

                OperationState.Operation = deliveryValue
                    ? Operation.Sale
                    : Operation.UpDeliveryType;
            }
            else
            {
                // With no selection, every non-default address is disabled, and default addresses
                // are compared against the missing selection. Freight is then cleared on both the
                // view model and the state.
                DeliveryAddress.ForEach(n =>
                {
                    if (n.Default)
                    {
                        n.IsEnabled = n.DeliveryAddressId == SelectDeliveryAddress?.DeliveryAddressId;
                    }
                    else { n.IsEnabled = false; }
                });

                Freight = OperationState.Freight = default;
            }
        }

        #endregion UpdateDelivery

        #region ServiceCharge

        /// <summary>
        /// Removes the service charge from the sale. The operation returns to Query when a query is
        /// open, otherwise to Sale. The charge is the configured percentage of the summed
        /// TotalValue, so lines summing 150 at 10 percent give 15. That amount is subtracted from
        /// currentDiscount, with a floor of 0. OperationState.Pos.ServiceCharge must be set,
        /// because it is read without a null check.
        /// </summary>
        private void SetServiceCharge()
        {
            OperationState.Operation = OperationState.Query != null
                ? Operation.Query
                : Operation.Sale;
            var value = CartItems.Sum(n => n.TotalValue);
            var serviceCharge = (OperationState.Pos.ServiceCharge.ChargePercentage / 100) * value;
            currentDiscount -= serviceCharge ?? decimal.Zero;
            currentDiscount = currentDiscount < 0 ? 0 : currentDiscount;
            // Removes the first line whose TotalValue equals the computed charge, for example a
            // line of 15 when the charge is 15. The charge was computed from the sum taken before
            // any line is removed.
            CartItems.Remove(CartItems.FirstOrDefault(n => n.TotalValue == serviceCharge));

            // The first line carrying the configured service charge product is removed as well,
            // whether or not the value match above already took it out.
            if (CartItems.Any(x => x.ProductId == OperationState.Pos.ServiceCharge.ProductId))
            {
                CartItems.Remove(CartItems.FirstOrDefault(x => x.ProductId == OperationState.Pos.ServiceCharge.ProductId));
            }
            
            // total is recalculated only when it is already positive and the charge is not marked
            // as not honored. In Sale it becomes the remaining lines minus the discount; otherwise
            // freight is included.
            if (total > 0 && !OperationState.Pos.ServiceChargeNotHonored)
            {
                if (OperationState.Operation == Operation.Sale)
                {
                    total = CartItems.Sum(n => n.TotalValue) - currentDiscount;
                }
                else { total = (CartItems.Sum(n => n.TotalValue) + Freight ?? 0) - currentDiscount; }
            }
        }

        #endregion ServiceCharge
    }
}
