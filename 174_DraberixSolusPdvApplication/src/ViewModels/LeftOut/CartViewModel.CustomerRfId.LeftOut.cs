using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Core;
using MvvmCross.Commands;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel
    {

        /// <summary>
        /// Does nothing when RfIdValue is empty. It finds the first customer with a card whose
        /// number equals RfIdValue.
        /// </summary>
        public virtual async Task ExecuteValidateCustomerRfIdCommand()
        {
            if (!string.IsNullOrEmpty(RfIdValue))
            {
                // The first customer with a matching card is taken. If two customers share the
                // same card number, the later one is never chosen.
                Customer = OperationState.Customers?.Any(n => n.Cards.Any(x => x.Number == RfIdValue)) == true
                    ? OperationState.Customers.FirstOrDefault(n => n.Cards.Any(x => x.Number == RfIdValue))
                    : null;

                if (Customer != null)
                {
                    var customerCard = Customer.Cards.FirstOrDefault(n => n.Number == RfIdValue);
                    // A card that already has a tab number above zero counts as linked. A null
                    // card or a zero number falls through to the link prompt.
                    if (customerCard?.OrderCheckNumber > 0)
                    {
                        // With POS-paid EasyChopp enabled, a linked card cannot take credit. The
                        // alert is shown and the credit flow is closed.
                        if (OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled)
                        {
                            AlertMessage = "Cartão já vinculado! ";
                            // Blocks a thread-pool thread for about two seconds (2 × 1000 ms)
                            // while the alert is visible, then hides it.
                            await Task.Factory.StartNew(() =>
                            {
                                for (int i = 0; i < 2; i++)
                                {
                                    Thread.Sleep(1000);
                                }

                                return true;
                            }).ConfigureAwait(false);

                            TemporaryAlert = false;
                            // Uses the decimal-comma format shown in the input field.
                            TypedValue = "0,00";
                            LinkCardIsVisible = false;
                            OperationState.CustomerCreditInProgress = false;
                            CreditViewIsVisible = false;
                            return;
                        }
                        else
                        {
                            TypedValue = "0,00";
                            CreditValueIsVisible = true;
                            // Remembers the card so that the credit step that follows applies to
                            // it.
                            OperationState.CustomerCardId = RfIdValue;
                            LinkCardIsVisible = false;
                            // Marks credit as in progress. The POS-paid branch above clears this
                            // flag.
                            OperationState.CustomerCreditInProgress = true;
                            return;
                        }

                    }


                    // The card is known but has no tab yet, so the link prompt is shown instead of
                    // the credit entry.
                    CreditValueIsVisible = false;
                    LinkCardIsVisible = true;
                }
                else
                {
                    // The card has no customer, so the registration page is opened with the POS id
                    // and the card number as path segments. RfIdValue goes into the URL without
                    // any escaping.
                    OperationState.UrlCustomerRegistration = $"https://app.pos-registration.example/clientepos/{OperationState.Pos.BindedPosId}/{RfIdValue}";
                    CustomerViewIsVisible = true;
                }

                await Task.Delay(1);
            }
        }
    }
}
