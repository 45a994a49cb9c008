using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Application.ViewModels.ModelsView;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel
    {
        #region Public Methods

        /// <summary>
        /// Picks the typed table from the current order checks and, if it is valid, loads its
        /// movement and shows it as the transfer destination. Every rejection path clears the typed
        /// value, raises AddTableError and resets CurrentOrderCheck to null, so no half-selected
        /// destination is left behind.
        /// </summary>
        public async Task OpenOrderCheckViewToAdd()
        {
            var orderCheck = OperationState.CurrentOrderChecks?.FirstOrDefault(MatchesOrderCheckToAdd);

            if (orderCheck == null)
            {
                MessageTableError = "mesa não encontrada";
                TypedValue = "";
                AddTableError = true;
                OperationState.CurrentOrderCheck = null;
                return;
            }

            // The movement is fetched from the remote or the local order check service, as chosen
            // by the operation state; the local copy only decides whether the table exists.
            var result = await _orderCheckService.GetOrderCheckMovement(orderCheck.OrderCheckCode, OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);

            if (result.ResultOk)
            {
                // A table whose code equals the transfer source cannot also be its destination, so
                // the same code falls through to "mesa já selecionada".
                if (result.OrderCheckCode != OrderCheckSource?.OrderCheckCode)
                {
                    // When the source already has linked tables, only a group check is accepted as
                    // the destination.
                    if (OrderCheckSource?.OrderCheckCodesLinked?.Count > 0 && !orderCheck.IsGroupCheck)
                    {
                        MessageTableError = "mesa não encontrada";
                        TypedValue = "";
                        AddTableError = true;
                        OperationState.CurrentOrderCheck = null;
                        return;
                    }

                    if (OrderCheckSource?.OrderCheckCodesLinked?.Count > 0)
                    {
                        // Under the same linked-source condition, a destination that already holds
                        // items is rejected, so grouped tables are only merged into an empty
                        // table.
                        if (result.Items?.Count > 0)
                        {
                            MessageTableError = "mesa contém itens";
                            TypedValue = "";
                            AddTableError = true;
                            OperationState.CurrentOrderCheck = null;
                            return;
                        }
                    }

                    // A returned code of zero or less means the service sent no usable movement,
                    // so the local order check is used instead.
                    OperationState.CurrentOrderCheck = result.OrderCheckCode > 0 ? result : orderCheck;

                    IsLoading = false;
                    OrderCheckDestination = OperationState.CurrentOrderCheck;
                    ObservableOrderChecksDestination = new CustomObservableCollection<OrderCheckMapModel>();
                    // The linked tables must be loaded before CurrentOrderChecksLinked is copied
                    // into the fresh destination collection on the next line.
                    await FillOrderChecksLinked();

                    CurrentOrderChecksLinked?.ToList().ForEach(ObservableOrderChecksDestination.Add);
                    OrderChecksDestinationIsVisible = true;
                    TransferDestinationIsVisible = false;
                    AddTableError = false;
                    OrderChecksDestinationTitle = $"Mesa {OrderCheckDestination.OrderCheckCode}";

                    // Both move-all commands are re-evaluated after the destination list changes,
                    // since either side may now be enabled or disabled.
                    CanExecuteMoveAllOrderCheckDestination();
                    CanExecuteMoveAllOrderCheckSource();
                }
                else
                {
                    MessageTableError = "mesa já selecionada";
                    TypedValue = "";
                    AddTableError = true;
                    OperationState.CurrentOrderCheck = null;
                }
            }
            else
            {
                AlertMessage = "Falha na comunicação com o serviço de Cartão/Mesa!";
                // The alert is started on another task, then the calling thread is blocked for
                // about two seconds (two sleeps of 1000 ms) before the alert flag is cleared.
                await Task.Factory.StartNew<bool>(StartTemporaryAlert).ConfigureAwait(false);
                for (var i = 0; i < 2; i++)
                {
                    Thread.Sleep(1000);
                }
                TemporaryAlert = false;
            }
        }

        /// <summary>
        /// Checks the cart for fiscal errors, then prepares discounts, the service charge and the
        /// totals, and shows the payment view.
        /// </summary>
        public async Task ExecuteOpenOrderCheckView()
        {
            // The fiscal check only runs outside order mode.
            if (!OperationState.IsOrderMode)
            {
                var produtosComErroFiscal = "";
                var possuiProdutoComErroFiscal = false;
                foreach (var item in CartItems)
                {
                    // A product in the validated list passes at once. Any other product fails
                    // unless it is combo-exclusive and either the combo-exclusive validated list
                    // is empty or null, or it contains the product.
                    if (_allProductsValidated.Any(n => n.Id == item.ProductId)) continue;

                    var product = OperationState.AllProducts.FirstOrDefault(n => n.Id == item.ProductId);
                    if (product != null && product.IsComboExclusive)
                    {
                        if (_allProductsComboExclusiveValidated?.Count > 0 && !_allProductsComboExclusiveValidated.Any(n => n.Id == item.ProductId))
                        {
                            // Each name is appended after ", ", so the list starts with a
                            // separator, for example ", Suco, Pão".
                            produtosComErroFiscal = string.Concat(produtosComErroFiscal, ", ", item.ProductName);
                            possuiProdutoComErroFiscal = true;
                        }
                    }
                    else
                    {
                        produtosComErroFiscal = string.Concat(produtosComErroFiscal, ", ", item.ProductName);
                        possuiProdutoComErroFiscal = true;
                    }
                }

                if (possuiProdutoComErroFiscal)
                {
                    WarningAlert = true;
                    WarningMessage = $"A venda não pode ser concluida \n " +
                        $"Os Produtos a seguir possuem erros fiscais \n " +
                        $"{produtosComErroFiscal}\n " +
                        $"Verifique os cadastros na plataforma acessando https://app.erp-platform.example/materiais/produto \n" +
                        $" e reinicie o POS para concluir a venda!";
                    await Task.Delay(200).ConfigureAwait(false);
                    return;
                }
            }

            ConfirmOperationPaymentinProcess = false;
            IsLoading = false;
            await CheckPromotions().ConfigureAwait(false);
            OperationState.CartItems = CartItems.ToList();
            OperationState.TefInvoices?.Clear();
            // A negative or zero order check discount becomes 0; the percent coupon is always
            // reset.
            OperationState.CurrentDiscountCoupon = OperationState.CurrentDiscountOrderChecks > 0 ? OperationState.CurrentDiscountOrderChecks : 0;
            OperationState.CurrentPercentDiscountCoupon = 0;
            // This flag is set to true just before the check below, so the pending-TEF scan always
            // runs and then clears CurrentPayments.
            OperationState.IsCompleteTefTransaction = true;
            OperationState.NonStopConfirmPaymentResponse = new NonStopConfirmPaymentResponseModel();
            _initializeOk = true;
            if (OperationState.Company.Parameterization.IsSemPararIntegrationEnabled)
            {
                CheckPaymentGroups(OperationState.PaymentGroups.ToList(), NonStopPaymentIsVisible);
            }

            if (OperationState.IsCompleteTefTransaction)
            {
                foreach (var payment in OperationState.CurrentPayments)
                {
                    // Only one warning is shown, even when several payments still carry a TEF
                    // order code.
                    if (string.IsNullOrEmpty(payment.TefOrderCode)) continue;
                    WarningAlert = true;
                    WarningMessage = "ÚLTIMA TRANSAÇÃO TEF NÃO FOI EFETUADA";
                    await Task.Delay(200).ConfigureAwait(false);
                    break;
                }

                OperationState.IsCompleteTefTransaction = false;
                OperationState.CurrentPayments = new List<PaymentModel>();
            }

            Discount = OperationState.CurrentDiscountCoupon;
            DiscountApplied = Discount > 0;
            // A discount whose absolute value is below 1 forces percentage mode. Otherwise the
            // stored type is kept.
            OperationState.CurrentTypeDiscountApplied = Math.Abs(Discount) < 1 || OperationState.CurrentTypeDiscountApplied;
            PercentageDiscount = OperationState.CurrentTypeDiscountApplied;
            DiscountTypeText = PercentageDiscount ? "Por percentual %" : "Por valor R$";
            ToggleButtonIcon = PercentageDiscount ? "\uf205" : "\uf204";

            OperationState.PromotionsDiscount = PromotionDiscount;


            // Math.Max keeps the total non-negative even when the promotion discount exceeds it.
            // For example, 10.00 - 12.50 gives 0.
            TotalCartValue = Math.Max(0, Math.Round(TotalCartValue - PromotionDiscount, 2, MidpointRounding.ToEven));

            TotalPayments = 0;

            var isAServiceChargeFixosProduct = SelectServiceCharge?.ProductId != null && OperationState.AllProducts.Any(n => n.Id == (SelectServiceCharge?.ProductId));
            // A service charge tied to a known product is charged as a cart item, so it adds
            // nothing here. Otherwise a positive calculated value becomes the addition and
            // anything else becomes 0.
            OperationState.CurrentAddition = isAServiceChargeFixosProduct ? 0 : SelectServiceCharge != null && SelectServiceCharge.CalculatedValue > 0 ? SelectServiceCharge.CalculatedValue : 0;
            AdditionApplied = OperationState.CurrentAddition > 0;

            // For example, an addition of 5.00 plus a cart total of 100.00 minus a coupon of 10.00
            // gives 95.00, rounded to cents with banker's rounding.
            SubtotalValue = Math.Abs(Math.Round(OperationState.CurrentAddition + TotalCartValue - OperationState.CurrentDiscountCoupon, 2, MidpointRounding.ToEven));
            PaymentTypedValue = PercentageDiscount ? OperationState.CurrentPercentDiscountCoupon.ToString() : OperationState.CurrentDiscountCoupon.ToString();
            MissingValue = SubtotalValue;
            PaymentIsVisible = true;

            ShowMobileCart = false;
            ShowOrderCheckMobileCart = false;

            ExecuteGoBackMarketingClassificationCommand();
            IsLoading = false;
        }
    }
}
