/*
 * Reports network connectivity through the Connectivity plugin; on platforms the plugin does not
 * support it reports connected, so callers still attempt requests.
 */
using Draberix.Solus.Pdv.Application.Services;
using Plugin.Connectivity;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class ConnectivityService : IConnectivityService
    {
        public Task<bool> IsConnected()
        {
            if (!CrossConnectivity.IsSupported)
                return Task.FromResult(true);

            return Task.FromResult(CrossConnectivity.Current.IsConnected);
        }
    }
}
