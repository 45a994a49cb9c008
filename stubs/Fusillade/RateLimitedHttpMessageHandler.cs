// Stands in for Fusillade: a DelegatingHandler that sends each request through the inner handler,
// one at a time per handler, and hands the response to the optional cache function.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Punchclock;

namespace Fusillade
{
    /// <summary>
    /// Unlike Fusillade, which queues requests by priority on an OperationQueue, caps speculative
    /// downloads by maxBytesToRead and lets duplicate concurrent requests share one response, this
    /// handler ignores those arguments and only lets one request through at a time.
    /// </summary>
    public enum Priority
    {
        Explicit = 0,
        Speculative = 10,
        Background = 20,
        UserInitiated = 100
    }

    public class RateLimitedHttpMessageHandler : DelegatingHandler
    {
        private readonly SemaphoreSlim _gate = new SemaphoreSlim(1, 1);
        private readonly Func<HttpRequestMessage, HttpResponseMessage, string, CancellationToken, Task> _cacheResultFunc;

        public RateLimitedHttpMessageHandler(HttpMessageHandler handler, Priority basePriority, int priority = 0, long? maxBytesToRead = null, OperationQueue opQueue = null, Func<HttpRequestMessage, HttpResponseMessage, string, CancellationToken, Task> cacheResultFunc = null)
            : base(handler)
        {
            _cacheResultFunc = cacheResultFunc;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            await _gate.WaitAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
                if (_cacheResultFunc != null)
                {
                    await _cacheResultFunc(request, response, request.RequestUri.ToString(), cancellationToken).ConfigureAwait(false);
                }
                return response;
            }
            finally
            {
                _gate.Release();
            }
        }
    }
}
