/*
 * Names three rules for reading a number as a boolean.
 */
namespace Draberix.Framework.Core
{
    public enum BooleanRule
    {
        NumberOtherThanZeroIsTrue = 0,
        NumberGreaterThanZeroIsTrue = 1,
        NumberOtherThanOneIsFalse = 2
    }
}
