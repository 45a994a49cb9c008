/*
 * Generic persistence into Akavache's user-account cache, keyed by each document's Key. Both
 * methods block on the cache observable with Wait until the insert or removal finishes.
 */
using Akavache;
using Draberix.Solus.Pdv.Core.Infrastructure;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System.Reactive.Linq;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class DataRepositoryService<T> : IPersistRepository<T> where T : IDomain
    {
        public void Delete(string key)
        {
            BlobCache.UserAccount.InvalidateObject<T>(key).Wait();
        }

        public void Save(T document)
        {
            BlobCache.UserAccount.InsertObject(document.Key, document).Wait();
        }
    }
}
