/*
 * Signs a user in with the OAuth password grant against AuthAddress and keeps the returned access
 * token in AccessToken. The request runs synchronously, so the returned Task is already complete.
 */
using System.Threading.Tasks;
using Draberix.OrderCheck.Application.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace Draberix.OrderCheck.Infrastructure.Services
{
    public class LoginService : ILoginService
    {
        public string AccessToken { get; set; }

        private const string ClientId = "YOUR_CLIENT_ID";

        private const string ClientSecret =
            "YOUR_CLIENT_SECRET";

        private const string Audience = "https://erp.example";

        /// <summary>The sign-in service's address.</summary>
        public static string AuthAddress { get; set; } = "https://auth.example";

        public Task<bool> DoLogin(string email, string password)
        {
            var client = new RestClient(AuthAddress + "/oauth/token");
            var request = new RestRequest(Method.POST);

            request.AddHeader("content-type", "application/json");
            // JsonConvert.ToString quotes and escapes the email and password, so quotes or
            // backslashes in them can't break the JSON body. The other values are inserted as they
            // are.
            request.AddParameter("application/json",
                "{\"grant_type\":\"password\"," +
                $"\"username\": {JsonConvert.ToString(email)}," +
                $"\"password\": {JsonConvert.ToString(password)}," +
                $"\"audience\": \"{Audience}\", " +
                $"\"scope\": \"openid profile email\", " +
                $"\"client_id\": \"{ClientId}\", " +
                $"\"client_secret\": \"{ClientSecret}\"}}",
                ParameterType.RequestBody);

            var response = client.Execute(request);

            // A failed request returns false and leaves any earlier AccessToken in place.
            if (!response.IsSuccessful)
            {
                return Task.FromResult(false);
            }
            
            // A successful response without access_token still returns true, with AccessToken set
            // to null. Content that isn't a JSON object makes JObject.Parse throw out of DoLogin.
            var jsonResponse = JObject.Parse(response.Content);
            var access_token = jsonResponse["access_token"]?.ToString();
            AccessToken = access_token;

            return Task.FromResult(true);
        }
    }
}
