/*
 * Names four alignment choices for filling text, with no logic attached.
 */
namespace Draberix.Fiscal.Core.Enums
{
    public enum FillingAlignment
    {
        ToLeft,
        ToRight,
        ToCenter,
        ToRightLeft
    }
}
