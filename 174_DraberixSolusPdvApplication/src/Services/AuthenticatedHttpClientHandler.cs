/*
 * Adds credentials to outgoing requests before passing them to Fusillade's rate-limited handler,
 * which receives the priority, queue and caching options from the constructor unchanged. On each
 * send the login service is resolved from the MvvmCross container, so a changed credential is
 * picked up by the next request without rebuilding any client.
 */
using Fusillade;
using MvvmCross;
using Punchclock;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.Services
{
    internal class AuthenticatedHttpClientHandler : RateLimitedHttpMessageHandler
    {
        public AuthenticatedHttpClientHandler(
            HttpMessageHandler handler,
            Priority basePriority,
            int priority = 0,
            long? maxBytesToRead = default(long?),
            OperationQueue opQueue = null,
            Func<HttpRequestMessage, HttpResponseMessage, String, CancellationToken, Task> cacheResultFunc = null) :
            base(
                handler: handler,
                basePriority: basePriority,
                priority: priority,
                maxBytesToRead: maxBytesToRead,
                opQueue: opQueue,
                cacheResultFunc: cacheResultFunc)
        {

        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request,
            CancellationToken cancellationToken)
        {
            try
            {
                // A request that already carries an Authorization header is sent as it is; nothing
                // is added to it.
                if (request.Headers.Authorization != null)
                    return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);

                var settings = Mvx.IoCProvider.Resolve<ILoginService>();

                // A bound device id takes precedence: when PosBindId is set, only the Device
                // header is added and no bearer token is sent; otherwise the access token goes out
                // in a Bearer Authorization header.
                if (!string.IsNullOrEmpty(settings.PosBindId))
                {
                    request.Headers.Add("Device", settings.PosBindId);
                }else
                {
                    string accessToken = settings.AccessToken;
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                }

                return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
