/*
 * Derives an item quantity from its total and unit price, and checks that a quantity lies within
 * (0, 9999999999].
 */
using Draberix.Solus.Pdv.Core.Messages;
using System;

namespace Draberix.Solus.Pdv.Core.Validators
{
    public class QuantityValidator : IQuantityValidator
    {
        public double FillQuantityProduct(double priceValue, double totalValue)
        {
            if (totalValue > 0)
            {
                // Example: total 10 and price 3 give 3.333, and ties at the third decimal round to
                // even. A zero price yields Infinity, and a negative price is made positive by
                // Abs.
                return (Math.Abs(Math.Round(totalValue / priceValue, 3, MidpointRounding.ToEven)));
            }
            return (0);
        }

        public MessageModel QuantityValidation(double quantity)
        {
            var message = MessageResult.ReturnMessage(1);
            // A NaN quantity fails both comparisons and therefore passes.
            if (quantity <= 0 || quantity > 9999999999)
            {
                message = MessageResult.ReturnMessage(56);
            }
            return message;
        }
    }
}
