// Stands in for Plugin.Connectivity: IsConnected answers from the machine's network interfaces.
using System.Net.NetworkInformation;

namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; }
    }
}

namespace Plugin.Connectivity
{
    using Plugin.Connectivity.Abstractions;

    public static class CrossConnectivity
    {
        private static readonly IConnectivity _current = new ConnectivityImplementation();

        public static bool IsSupported => true;

        public static IConnectivity Current => _current;

        private class ConnectivityImplementation : IConnectivity
        {
            public bool IsConnected => NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
