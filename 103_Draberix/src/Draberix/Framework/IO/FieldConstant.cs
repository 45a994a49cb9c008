/*
 * Declares an empty public class with no members.
 */
namespace Draberix.Framework.IO
{
    public class FieldConstant
    {
    }
}
