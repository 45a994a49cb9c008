/*
 * Two-valued enum; Reading is 0, so it is also the default.
 */
namespace Draberix.Framework.Data
{
    public enum TypeGenerator
    {
        Reading,
        Writing
    }
}
