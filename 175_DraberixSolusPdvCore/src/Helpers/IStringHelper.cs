/*
 * Contract for two transforms, each taking one string and returning one string.
 */
namespace Draberix.Solus.Pdv.Core.Helpers
{
    public interface IStringHelper
    {
        string NormalizeAccentedChars(string value);
        string NormalizeAccentedAndSpecialChars(string value);
    }
}
