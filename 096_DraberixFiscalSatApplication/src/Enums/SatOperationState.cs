/*
 * Operating states, with Unlocked as 0 followed by each block kind.
 */
namespace Draberix.Fiscal.Sat.Application.Enums
{
    public enum SatOperationState
    {
        Unlocked,
        SefazBlock,
        TaxpayerBlock,
        AutomaticBlock,
        DeactivateBlock
    }
}
