/*
 * Names three horizontal alignments: left, right and center.
 */
namespace Draberix.Fiscal.Core.Enums
{
    public enum HorizontalAlignment
    {
        Left,
        Right,
        Center
    }
}
