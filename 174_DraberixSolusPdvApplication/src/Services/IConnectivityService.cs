/*
 * Reports asynchronously whether a connection is available.
 */
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IConnectivityService
    {
        Task<bool> IsConnected();
    }
}
