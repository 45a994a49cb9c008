/*
 * Rounding options passed to ConfigureSat: Round is 0, Truncate 1 and Item 2.
 */
namespace Draberix.Fiscal.Sat.Application.Enums
{
    public enum SatRoundingRule
    {
        Round,
        Truncate,
        Item
    }
}
