/*
 * Wraps RestSharp calls. Request builds a URL from a domain, a controller and an optional
 * parameters object, sends JSON with an optional bearer token, and turns non-200 responses into
 * exceptions. GetDraberixAdminToken fetches a password-grant token and caches it in static fields
 * until shortly before it expires; callers pass that token into Request.
 */
using Draberix.Delivery.Ifood.Application.Services;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;

namespace Draberix.Delivery.Ifood.Infrastructure.Services
{
    public class RestRequestService : IRestRequestService
    {
        private static string _adminToken = null;
        private static DateTime _adminTokenExpiresAt = DateTime.MinValue;

        /// <summary>
        /// Timeouts are in milliseconds: 90 seconds while a debugger is attached, 30 otherwise.
        /// </summary>
        private const double DevApiTimeout = 90000;
        private const double ProdApiTimeout = 30000;

        public async Task<IRestResponse> Request(Method method, string domain, string controller, object body, object parameters = null, string token = null)
        {
            // The controller is followed by a slash, so an id lands as a path segment: domain D,
            // controller Orders and parameters { Id = 5, Page = 2 } give D + Orders/5?Page=2.
            string path = domain + controller + "/";

            List<string> queryStringParameters = new List<string>();

            if (parameters != null)
            {
                PropertyInfo[] properties = parameters.GetType().GetProperties();

                // A property named id in any casing becomes the path segment. When there is none,
                // FirstOrDefault yields null and nothing is appended.
                string idParam = properties.Where(pi => pi.Name.ToLower() == "id").Select(pi => Uri.EscapeUriString(pi.GetValue(parameters).ToString()) ?? "").FirstOrDefault();
                if (idParam != null)
                {
                    path += idParam;
                }

                // Every other public property becomes an escaped name=value pair, with the value
                // formatted by GetUrlParam.
                queryStringParameters.AddRange(properties.Where(pi => pi.Name.ToLower() != "id").Select(pi => Uri.EscapeUriString(pi.Name) + "=" + Uri.EscapeUriString(GetUrlParam(pi, parameters))));
            }

            if (queryStringParameters.Any())
            {
                path = path + "?" + string.Join("&", queryStringParameters);
            }

            RestClient client = new RestClient(path)
            {
                Timeout = Convert.ToInt32(Debugger.IsAttached ? DevApiTimeout : ProdApiTimeout),
            };

            RestRequest request = new RestRequest(method);
            if (body != null)
            {
                request.AddJsonBody(body);
            }
            request.AddHeader("content-type", "application/json");

            if (!string.IsNullOrWhiteSpace(token))
            {
                request.AddHeader("Authorization", $"Bearer {token}");
            }

            var response = await client.ExecuteAsync(request);
            // A 401 becomes UnauthorizedAccessException carrying the domain. A 404 becomes
            // EntryPointNotFoundException with the body, or KeyNotFoundException when the body is
            // empty.
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                throw new UnauthorizedAccessException(domain);
            }
            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                if (!string.IsNullOrEmpty(response.Content))
                {
                    throw new EntryPointNotFoundException(response.Content);
                }
                else
                {
                    throw new KeyNotFoundException("KeyNotFound");
                }
            }
            // Only 200 passes; any other status, 201 or 204 included, throws with the status,
            // content and error details.
            if (response.StatusCode != HttpStatusCode.OK)
            {
                throw new Exception(
                    $"STATUS: {response.StatusDescription}; "
                    + $"CONTENT: {response.Content}; "
                    + $"ERRORMESSAGE: {response.ErrorMessage}; "
                    + $" ERROREXCEPTION: {response.ErrorException};.");
            }

            return response;
        }

		private static string GetUrlParam(PropertyInfo pi, object parameters)
		{
			if (parameters != null)
			{
				// A nullable DateTime is written in the sortable yyyy-MM-ddTHH:mm:ss form with
				// invariant culture, and a null one gives an empty string. Other types, plain
				// DateTime included, go through Convert.ToString.
				if (pi.PropertyType == typeof(DateTime?))
				{
					object value = pi.GetValue(parameters);
					if (value != null)
					{
						return ((DateTime)value).ToString("s", CultureInfo.InvariantCulture);
					}
				}
				else
				{
					return Convert.ToString(pi.GetValue(parameters));
				}
			}

			return "";
		}
        public async Task<string> GetDraberixAdminToken()
        {
            // The token is fetched again when nothing is cached or the stored expiry has passed.
            if (string.IsNullOrEmpty(_adminToken) || _adminTokenExpiresAt < DateTime.Now)
            {
                var client = new RestClient(System.Configuration.ConfigurationManager.AppSettings["AuthTokenUrl"] ?? "https://auth.example/oauth/token");

                var request = new RestRequest(Method.POST);
                request.AddHeader("content-type", "application/json");
                request.AddParameter(
                    "application/json",
                    "{\"grant_type\":\"password\"," +
                    "\"username\": \"sync@example.com\"," +
                    "\"password\": \"<PASSWORD>\"," +
                    "\"audience\": \"" + Globals.Audience + "\", " +
                    "\"scope\": \"openid profile email\", " +
                    "\"client_id\": \"" + Globals.ClientId + "\", " +
                    "\"client_secret\": \"" + Globals.ClientSecret + "\"}",
                    ParameterType.RequestBody);

                IRestResponse response = await client.ExecuteAsync(request);

                _adminToken = JObject.Parse(response.Content)["access_token"].ToString();
                int.TryParse(JObject.Parse(response.Content)["expires_in"]?.ToString(), out int expiresIn);
                // The expiry is set 300 seconds early, so expires_in 86400 means a refresh after
                // 86100 seconds. A missing or non-numeric expires_in leaves 0, which puts the
                // expiry in the past, so the next call fetches again.
                _adminTokenExpiresAt = DateTime.Now.AddSeconds(expiresIn - 300);
            }
            return _adminToken;
        }
    }
}
