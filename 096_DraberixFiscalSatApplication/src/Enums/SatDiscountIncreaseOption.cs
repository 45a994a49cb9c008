namespace Draberix.Fiscal.Sat.Application.Enums
{
    public enum SatDiscountIncreaseOption
    {
        /// <summary>
        ///     Discount by Value.
        /// </summary>
        DiscountByValue = 1,

        /// <summary>
        ///     Discount by Percentage.
        /// </summary>
        DiscountByPercentage = 0,

        /// <summary>
        ///     Increase by Percentage.
        /// </summary>
        IncreaseByPercentage = 2,

        /// <summary>
        ///     Increase by Value.
        /// </summary>
        IncreaseByValue = 3
    }
}
