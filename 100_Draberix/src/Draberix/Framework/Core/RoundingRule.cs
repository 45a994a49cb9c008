namespace Draberix.Framework.Core
{
    /// <summary>
    /// Choice of rounding mode; the order sets the underlying values 0, 1 and 2.
    /// </summary>
    public enum RoundingRule { Truncate, ToEven, AwayFromZero }
}
