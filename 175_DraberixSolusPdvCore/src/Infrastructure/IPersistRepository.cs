/*
 * Write side of storage: save a document, or delete one by string key; the in modifier lets a
 * repository of a base type stand in for one of a derived type.
 */
namespace Draberix.Solus.Pdv.Core.Infrastructure
{
    public interface IPersistRepository<in T>
    {
        void Save(T document);

        void Delete(string key);
    }
}
