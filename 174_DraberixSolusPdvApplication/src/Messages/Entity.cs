/*
 * Lists the kinds of data whose loading progress a LoadingMessage can report.
 */
namespace Draberix.Solus.Pdv.Application.Messages
{
    public enum Entity
    {
        Product,
        Collaborator,
        MarketingClassification,
        PosConfiguration,
        PaymentTerm,
        PaymentForm,
        PaymentGroup,
        Promotions,
        MovementType,
        Combo,
        Printer,
    }
}
