/*
 * Reports connectivity by resolving HostName through DNS within three seconds. IsConnected calls
 * ResolveHostTimeout, which runs the blocking lookup on the thread pool through ResolveAsync and
 * races it against a delay. A timeout, a failed lookup or any exception yields false.
 */
using System;
using System.Net;
using System.Threading.Tasks;

namespace Draberix.OrderCheck.Application.Services
{
    public class ConnectivityService : IConnectivityService
    {
        /// <summary>The host whose name the check resolves.</summary>
        public static string HostName { get; set; } = "www.google.com";

        public async Task<bool> IsConnected()
        {
            try
            {
                var isResolvingWww = await ResolveHostTimeout(HostName);

                return isResolvingWww;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private Task<System.Net.IPAddress> ResolveAsync(string hostName)
        {
            try
            {
                // AddressList[0] throws when the lookup returns no addresses, which faults the
                // task and so counts as not connected.
                return System.Threading.Tasks.Task.Run(() => Dns.GetHostEntry(hostName)?.AddressList[0]);
            }
            catch
            {
                return null;
            }
        }

        private async Task<bool> ResolveHostTimeout(string hostNameOrIpAddress)
        {
            try
            {
                var timeout = TimeSpan.FromSeconds(3);

                var task = ResolveAsync(hostNameOrIpAddress);

                // On timeout the lookup keeps running in the background, and its result is
                // ignored.
                if ((await Task.WhenAny(task, Task.Delay(timeout))) == task)
                {
                    // Task.Run is not given a cancellation token here, so a task that finished in
                    // time either ran to completion or faulted.
                    return task.Status != TaskStatus.Faulted;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }
    }
}
