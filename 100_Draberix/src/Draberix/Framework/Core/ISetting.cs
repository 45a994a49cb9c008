/*
 * Declares loading and saving, each also in a Try form returning bool.
 */
namespace Draberix.Framework.Core
{
    public interface ISetting
    {
        bool TryLoad();
        void Load();
        bool TrySave();
        void Save();
    }
}
