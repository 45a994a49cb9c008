/*
 * Two ways to reduce a value to fewer digits: Round or Truncate.
 */
namespace Draberix.Fiscal.Application.Enums
{
    public enum RoudingIndicator
    {
        Round,
        Truncate
    }
}
