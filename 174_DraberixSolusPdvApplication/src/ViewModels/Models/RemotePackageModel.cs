
/*
 * A generic wrapper pairing a package of any type T with a string key.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class RemotePackageModel<T> : IDomain
    {
        public T Package { get; set; }
        public string Key { get; set; }
    }
}
