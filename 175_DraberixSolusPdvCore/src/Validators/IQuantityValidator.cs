/*
 * Contract that pairs a MessageModel check of a quantity with a double computed from a price and a
 * total value.
 */
using Draberix.Solus.Pdv.Core.Messages;

namespace Draberix.Solus.Pdv.Core.Validators
{
    public interface IQuantityValidator
    {
        MessageModel QuantityValidation(double quantity);
        double FillQuantityProduct(double priceValue, double totalValue);
    }
}
