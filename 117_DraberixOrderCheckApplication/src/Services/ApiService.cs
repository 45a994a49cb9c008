/*
 * Offers two ways to call the back end. The instance path builds three Refit clients of
 * ISolusService, one per Fusillade priority, each over an AuthenticatedHttpClientHandler that adds
 * the bearer token. All three wrap one shared HttpClientHandler, and each client is created on
 * first read of its property. The static path, ExecuteRequest, refreshes a cached token through
 * GetTokens, then builds a RestSharp JSON request and runs it on the static Client, which must be
 * assigned before the first call. NewtonsoftJsonSerializer writes request bodies and reads
 * responses for that path.
 */
using Fusillade;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Serializers;
using RestSharp.Deserializers;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net;
using System.Net.Http;

namespace Draberix.OrderCheck.Application.Services
{
    /// <summary>
    /// Service to perform operations from, or related to the api.
    /// </summary>
    public class ApiService : IApiService
    {
        /// <summary>
        /// Read only inside For, so a change affects only clients created after it; a client
        /// already built by one of the Lazy fields keeps its old base address.
        /// </summary>
        public static string ApiBaseAddress { get; set; } = "https://api.ordercheck.example/api";

        /// <summary>The sign-in service's address.</summary>
        public static string AuthAddress { get; set; } = "https://auth.ordercheck.example";

        #region Properties

        #region Services

        /// <summary>
        /// Cached bearer token for the static RestSharp path, kept apart from the handler's own
        /// Token field; every static caller shares it.
        /// </summary>
        public static string Token;

        public static DateTime TokenExpiresAt;
        public static RestClient Client;

        public const string Audience = "https://erp.ordercheck.example";
        public const string ClientId = "<client-id>";
        public const string ClientSecret = "<client-secret>";

        /// <summary>
        /// Wraps the given handler in an HttpClient with the base address and a 60-second timeout,
        /// so every call made through the Refit-generated ISolusService passes through that
        /// handler.
        /// </summary>
        internal static ISolusService For(HttpMessageHandler messageHandler)
        {
            var httpClient = new HttpClient(messageHandler)
            {
                BaseAddress = new Uri(ApiBaseAddress),
                Timeout = TimeSpan.FromSeconds(60),
            };
            return Refit.RestService.For<ISolusService>(httpClient);
        }

        #endregion

        #endregion

        #region Fields

        private readonly Lazy<ISolusService> _background;
        private readonly Lazy<ISolusService> _speculative;
        private readonly Lazy<ISolusService> _userInitiated;

        #endregion

        #region Constructors

        /// <summary>
        /// Nothing is built here beyond the inner handler; each lambda runs once, on the first read
        /// of the matching property.
        /// </summary>
        public ApiService(ILoginService loginService)
        {
            var handler = new HttpClientHandler();

            _background = new Lazy<ISolusService>(() => For(new AuthenticatedHttpClientHandler(handler, Priority.Background, loginService)));
            _userInitiated = new Lazy<ISolusService>(() => For(new AuthenticatedHttpClientHandler(handler, Priority.UserInitiated, loginService)));
            _speculative = new Lazy<ISolusService>(() => For(new AuthenticatedHttpClientHandler(handler, Priority.Speculative, loginService)));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Lazy uses its default thread-safe mode, so concurrent first reads still create one
        /// client, and later reads reuse it.
        /// </summary>
        public ISolusService Background => _background.Value;

        public ISolusService UserInitiated => _userInitiated.Value;

        public ISolusService Speculative => _speculative.Value;

        #endregion

        /// <summary>
        /// Example: domain "orders" with isOdata false gives the resource "api/orders", resolved
        /// against Client's base address; parameters become query-string pairs. A 401 throws
        /// UnauthorizedAccessException with the domain as its message, and no other status is
        /// checked, so the caller gets whatever res.Data holds.
        /// </summary>
        public static TResponse ExecuteRequest<TResponse>(Method method, string domain, object body, Dictionary<string, string> parameters = null, bool isOdata = false) where TResponse : new()
        {
            // Must run before the header is built, so the header carries a token that has not
            // passed its cached expiry.
            GetTokens();

            var request = new RestRequest(method);
            request.AddHeader("content-type", "application/json");
            request.AddHeader("Authorization", $"Bearer {Token}");
            request.Resource = $"{(isOdata ? "odata" : "api")}/{domain}";
            // Null properties of the body are left out of the JSON, because the default serializer
            // ignores nulls.
            request.JsonSerializer = NewtonsoftJsonSerializer.Default;

            if (parameters != null)
            {
                foreach (var item in parameters)
                {
                    request.AddQueryParameter(item.Key, item.Value);
                }
            }
            request.RequestFormat = DataFormat.Json;

            if (body != null)
            {
                request.AddJsonBody(body);
            }

            var res = Client.Execute<TResponse>(request);
            if (res.StatusCode == HttpStatusCode.Unauthorized)
            {
                throw new UnauthorizedAccessException(domain);
            }

            return res.Data;
        }

        /// <summary>
        /// Fetches a new token only when none is cached or its expiry has passed, using a
        /// password-grant POST to AuthAddress plus "/oauth/token". Example: expires_in 3600 stores
        /// an expiry 3300 seconds from now. If expires_in is missing or not an integer, TryParse
        /// leaves 0, the expiry lands 300 seconds in the past, and the next call fetches again. A
        /// body that is not JSON makes JObject.Parse throw.
        /// </summary>
        public static void GetTokens()
        {
            if (string.IsNullOrEmpty(Token) || TokenExpiresAt < DateTime.Now)
            {
                var authorizationClient = new RestClient(AuthAddress + "/oauth/token");
                var request = new RestRequest(Method.POST);
                request.AddHeader("content-type", "application/json");
                request.AddParameter("application/json", "{\"grant_type\":\"password\",\"username\": \"system@ordercheck.example\",\"password\": \"<password>\",\"audience\": \"https://erp.ordercheck.example\", \"scope\": \"openid profile email\", \"client_id\": \"<client-id>\", \"client_secret\": \"<client-secret>\"}", ParameterType.RequestBody);

                var response = authorizationClient.Execute(request);

                Token = JObject.Parse(response.Content)["access_token"]?.ToString();
                int.TryParse(JObject.Parse(response.Content)["expires_in"]?.ToString(), out var expiresIn);

                TokenExpiresAt = DateTime.Now.AddSeconds(expiresIn - 300);
            }
        }
    }

    public class NewtonsoftJsonSerializer : ISerializer, IDeserializer
    {
        private readonly JsonSerializer _serializer;

        public NewtonsoftJsonSerializer(JsonSerializer serializer)
        {
            _serializer = serializer;
        }

        /// <summary>
        /// Expression-bodied, so each read returns a new instance.
        /// </summary>
        public static NewtonsoftJsonSerializer Default => new NewtonsoftJsonSerializer(new JsonSerializer { NullValueHandling = NullValueHandling.Ignore });

        public T Deserialize<T>(IRestResponse response)
        {
            string content = response.Content;

            using var stringReader = new StringReader(content);
            using var jsonTextReader = new JsonTextReader(stringReader);
            return _serializer.Deserialize<T>(jsonTextReader);
        }

        /// <summary>
        /// The setter discards its value, so the content type stays application/json whatever a
        /// caller assigns.
        /// </summary>
        public string ContentType { get => "application/json"; set => _ = value; }

        public string Namespace { get; set; }

        public string Serialize(object obj)
        {
            using var stringWriter = new StringWriter();
            using var jsonTextWriter = new JsonTextWriter(stringWriter);
            _serializer.Serialize(jsonTextWriter, obj);

            return stringWriter.ToString();
        }
    }
}
