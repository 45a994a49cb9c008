/*
 * Selects the rounding applied by DecimalConvertType.ToDecimal; NearestAwayFromZero aliases
 * AwayFromZero.
 */
namespace Draberix.Fiscal.Core.Enums
{
    public enum RoundingRule
    {
        Truncate,
        ToEven,
        AwayFromZero,
        NearestAwayFromZero = AwayFromZero
    }
}
