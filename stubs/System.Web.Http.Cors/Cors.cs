// Stands in for Microsoft.AspNet.WebApi.Cors: HttpConfiguration.EnableCors(EnableCorsAttribute) answering with the allowed origin/headers/methods.
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace System.Web.Http.Cors
{
    public class EnableCorsAttribute : Attribute
    {
        public string Origins { get; }
        public string Headers { get; }
        public string Methods { get; }
        public EnableCorsAttribute(string origins, string headers, string methods) { Origins = origins; Headers = headers; Methods = methods; }
    }
}

namespace System.Web.Http
{
    using System.Web.Http.Cors;

    public static class CorsHttpConfigurationExtensions
    {
        private class CorsHandler : DelegatingHandler
        {
            private readonly EnableCorsAttribute _cors;
            public CorsHandler(EnableCorsAttribute cors) { _cors = cors; }
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                var response = await base.SendAsync(request, cancellationToken);
                // Unlike Web API CORS, the request origin is not checked against the allowed list,
                // the configured strings are sent as given, and preflight OPTIONS requests are
                // passed on like any other.
                if (request.Headers.Contains("Origin"))
                {
                    response.Headers.TryAddWithoutValidation("Access-Control-Allow-Origin", _cors.Origins);
                    response.Headers.TryAddWithoutValidation("Access-Control-Allow-Headers", _cors.Headers);
                    response.Headers.TryAddWithoutValidation("Access-Control-Allow-Methods", _cors.Methods);
                }
                return response;
            }
        }

        public static void EnableCors(this HttpConfiguration httpConfiguration, EnableCorsAttribute defaultPolicyProvider)
        {
            httpConfiguration.MessageHandlers.Add(new CorsHandler(defaultPolicyProvider));
        }
    }
}
