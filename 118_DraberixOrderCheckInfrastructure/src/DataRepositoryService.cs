/*
 * Stores and removes objects of type T by string key in Akavache's UserAccount blob cache,
 * blocking the caller until each operation finishes.
 */
using System.Reactive.Linq;
using Akavache;
using Draberix.OrderCheck.Core.Infrastructure;
using Draberix.OrderCheck.Core.Exceptions;

namespace Draberix.OrderCheck.Infrastructure.Services
{
    /// <inheritdoc />
    public class DataRepositoryService<T> : IPersistRepository<T>
    {
        /// <inheritdoc />
        public void Delete(string key)
        {
            try
            {
                BlobCache.UserAccount.InvalidateObject<T>(key).GetAwaiter().GetResult();
            }
            catch
            {
                // Any failure, of any type, is rethrown as a DataRepositoryException, and the
                // original exception is not passed on with it.
                throw new DataRepositoryException();
            }
        }

        /// <inheritdoc />
        public void Save(T document, string key)
        {
            try
            {
                BlobCache.UserAccount.InsertObject(key, document).GetAwaiter().GetResult();
            }
            catch
            {
                throw new DataRepositoryException();
            }
        }
    }
}
