using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Core.Validators;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public partial class LoginService : ILoginService
    {
        private const string ClientId = "YOUR_CLIENT_ID";
        private const string ClientSecret = "YOUR_CLIENT_SECRET";
        private const string Audience = "https://erp-api.example";

        private readonly IEncryptionValidator _encryptionValidation;

        public LoginService(IEncryptionValidator encryptionValidation)
        {
            _encryptionValidation = encryptionValidation;
        }

        public string AccessToken { get; set; }
        /// <summary>
        /// Sends an OAuth password grant as a JSON body and blocks until it answers. A failed
        /// response returns false and leaves AccessToken as it was. On success it returns true even
        /// when access_token is absent, and AccessToken becomes null.
        /// </summary>
        /// <summary>
        /// Address of the OAuth token service; the host points it at its server.
        /// </summary>
        public static string AuthAddress { get; set; } = "https://auth-tenant.example";

        public Task<bool> DoLogin(string email, string password)
        {
            var client = new RestClient(AuthAddress + "/oauth/token");
            var request = new RestRequest(Method.POST);
            request.AddHeader("content-type", "application/json");

            var body = new JObject
            {
                ["grant_type"] = "password",
                ["username"] = email,
                ["password"] = password,
                ["audience"] = Audience,
                ["scope"] = "openid profile email",
                ["client_id"] = ClientId,
                ["client_secret"] = ClientSecret
            };

            request.AddParameter("application/json", body.ToString(Formatting.None), ParameterType.RequestBody);

            IRestResponse response = client.Execute(request);

            if (!response.IsSuccessful)
                return Task.FromResult(false);

            // Throws if a successful response body is not JSON.
            JObject json = JObject.Parse(response.Content);

            var accessToken = json["access_token"]?.ToString();
            AccessToken = accessToken;

            return Task.FromResult(true);
        }

        public string PosBindId { get; set; }

        /// <summary>
        /// Asks the sign-in service to send the password change e-mail.
        /// </summary>
        public Task ForgotPassword(string email)
        {
            var client = new RestClient(AuthAddress + "/dbconnections/change_password");
            var request = new RestRequest(Method.POST);
            var body = new JObject
            {
                ["client_id"] = ClientId,
                ["email"] = email
            };
            request.AddParameter("application/json", body.ToString(Formatting.None), ParameterType.RequestBody);
            return client.ExecuteAsync(request);
        }

        /// <summary>
        /// Waits one second, then returns the first collaborator whose decrypted PIN exactly equals
        /// the typed one. If PINs repeat, list order decides. Collaborators without a PIN are
        /// skipped. Returns null when none match.
        /// </summary>
        public async Task<CollaboratorModel> ConfirmPinForVendor(string typedPin, List<CollaboratorModel> collaborators)
        {
            await Task.Delay(1000);

            foreach (var collaborator in collaborators)
            {
                if (string.IsNullOrEmpty(collaborator.SellerPin))
                    continue;

                var operatorPin = _encryptionValidation.DecryptString(collaborator.SellerPin);

                if (typedPin == operatorPin)
                    return collaborator;
            }

            return null;
        }
    }
}
