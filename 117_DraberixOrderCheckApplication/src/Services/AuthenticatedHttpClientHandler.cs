/*
 * Fusillade rate-limited message handler that sends each request through its base priority queue
 * and adds a bearer token unless one is already set. The token comes from the login service when
 * it holds one; otherwise a password-grant token is fetched and cached in static fields. All of
 * this state is static, so every instance shares it, including the three that one ApiService
 * creates.
 */
using Fusillade;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Punchclock;
using Refit;
using RestSharp;
using RestSharp.Authenticators;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Draberix.OrderCheck.Application.Services
{
    class AuthenticatedHttpClientHandler : RateLimitedHttpMessageHandler
    {
        public static string Token;

        public static DateTime TokenExpiresAt;
        public static RestClient Client;

        /// <summary>
        /// Static, so the most recently constructed handler's login service is the one every
        /// instance uses.
        /// </summary>
        private static ILoginService _loginService;

        public const string Audience = "https://erp.ordercheck.example";
        public const string ClientId = "<client-id>";
        public const string ClientSecret = "<client-secret>";

        #region Constructors

        /// <summary>
        /// Optional arguments go unchanged to RateLimitedHttpMessageHandler, which handles priority
        /// and queueing.
        /// </summary>
        public AuthenticatedHttpClientHandler
        (
            HttpMessageHandler handler,
            Fusillade.Priority basePriority,
            ILoginService loginService,
            int priority = 0,
            long? maxBytesToRead = null,
            OperationQueue opQueue = null,
            Func<HttpRequestMessage, HttpResponseMessage, string, CancellationToken, Task> cacheResultFunc = null
        )
        : base(handler, basePriority, priority, maxBytesToRead, opQueue, cacheResultFunc)
        {
            _loginService = loginService;
        }

        #endregion

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            try
            {
                // A user token from the login service takes precedence; without one, the cached
                // password-grant token is used or refreshed.
                if (_loginService == null || string.IsNullOrWhiteSpace(_loginService.AccessToken))
                {
                    GetTokens();
                }
                else
                {
                    Token = _loginService.AccessToken;
                    // Marks the user token as expired so that, if the login service later has no
                    // token, GetTokens fetches its own token rather than reusing this one.
                    TokenExpiresAt = DateTime.MinValue;
                }

                var auth = request.Headers.Authorization;
                // A caller-supplied Authorization header is kept as is, although the token fields
                // above were still updated.
                if (auth != null)
                {
                    return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
                }

                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", Token);
                var result = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
                return result;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same token fetch as ApiService.GetTokens but stored in this class's own static fields.
        /// Example: expires_in 1800 gives an expiry 1500 seconds from now, and an unparsable value
        /// gives 0, so the token counts as expired at once.
        /// </summary>
        public static void GetTokens()
        {
            if (string.IsNullOrEmpty(Token) || TokenExpiresAt < DateTime.Now)
            {
                var authorizationClient = new RestClient(ApiService.AuthAddress + "/oauth/token");
                var request = new RestRequest(Method.POST);
                request.AddHeader("content-type", "application/json");
                request.AddParameter("application/json", "{\"grant_type\":\"password\",\"username\": \"system@ordercheck.example\",\"password\": \"<password>\",\"audience\": \"https://erp.ordercheck.example\", \"scope\": \"openid profile email\", \"client_id\": \"<client-id>\", \"client_secret\": \"<client-secret>\"}", ParameterType.RequestBody);

                var response = authorizationClient.Execute(request);

                Token = JObject.Parse(response.Content)["access_token"]?.ToString();
                int.TryParse(JObject.Parse(response.Content)["expires_in"]?.ToString(), out var expiresIn);

                TokenExpiresAt = DateTime.Now.AddSeconds(expiresIn - 300); // Token expires few seconds earlier to avoid sending expiring tokens
            }
        }
    }
}
