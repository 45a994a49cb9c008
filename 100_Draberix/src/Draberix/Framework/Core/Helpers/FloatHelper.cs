/*
 * Declares a class with no members.
 */
namespace Draberix.Framework.Core.Helpers
{
    public class FloatHelper
    {
    }
}
