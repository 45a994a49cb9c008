/*
 * Names the three horizontal positions: left, right and center.
 */
namespace Draberix.Framework.Core
{
    public enum HorizontalAlignment { Left, Right, Center }
}
