/*
 * Answers asynchronously, as a bool, whether the connection is available.
 */
using System.Threading.Tasks;

namespace Draberix.OrderCheck.Application.Services
{
    public interface IConnectivityService
    {
        Task<bool> IsConnected();
    }
}
