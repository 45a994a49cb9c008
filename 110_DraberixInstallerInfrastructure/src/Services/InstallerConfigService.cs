/*
 * Keeps this machine's installer binding in two places: three registry values handled through
 * RegistryService, and the portal's REST API reached through RestRequestService. BindInstaller is
 * the write path: it checks the request, stores it locally, then posts it. The getters feed later
 * API calls such as the one Program makes. The HTTP methods count only status 200 as success, but
 * they differ on failure: some return a default value and others rethrow after logging.
 */
using RestSharp;
using Draberix.Installer.Infrastructure.RequestModels;
using System;
using static Draberix.Installer.Infrastructure.Services.RegistryService;
using System.Net;

namespace Draberix.Installer.Infrastructure.Services
{
    public static class InstallerConfigService
    {
        #region private fields

        /// <summary>
        /// Each getter and setter pair shares one value name, so renaming one of these stops reads
        /// of values that are already stored.
        /// </summary>
        private const string BindedIdValueName = "BindedId";
        private const string EncodedCompanyIdValueName = "EncodedCompanyId";
        private const string IsTestVersionValueName = "IsTestVersion";

        #endregion

        /// <summary>The installer portal's API, from the InstallerApiUrl app setting.</summary>
        public static string ApiUrl { get; set; } = System.Configuration.ConfigurationManager.AppSettings ["InstallerApiUrl"] ?? "https://api.installer-portal.example/api";

        public static bool BindInstaller (SetInstallerBindRequest request)
        {
            try {
                // IDs of 1 or less are refused, so a CompanyId of 1 throws before anything is
                // stored.
                if (request.CompanyId <= 1) {
                    throw new Exception ($"Company ID not found {request.CompanyId}");
                }

                if (request.BindedId == Guid.Empty) {
                    throw new Exception ($"Binded ID not found {request.BindedId}");
                }

                // The registry is written before the API call, so these values remain even if
                // SetInstallerBind returns false or throws.
                SetRegisteredBindedId (request.BindedId);
                SetRegisteredEncodedCompanyId (request.EncodedCompanyId);
                SetRegisteredIsTestVersion (request.IsTestVersion);

                var retorno = SetInstallerBind (request);

                if (!retorno) {
                    throw new Exception ("Houve um erro ao salvar as informações. Tente novamente.");
                }
            }
            catch (Exception ex) {
                // Every failure is logged and rethrown, so the method either returns true or
                // throws; it never returns false.
                Console.WriteLine (ex);
                throw;
            }

            return true;
        }

        public static Guid? GetRegisteredBindedId ( )
        {
            // A missing key or value makes GetValue return null, and the ?. chain then yields null
            // without calling ToGuid.
            return GetValue (BindedIdValueName)?.ToString ( ).ToGuid ( );
        }

        public static void SetRegisteredBindedId (Guid bindedId)
        {
            SetValue (BindedIdValueName, bindedId.ToString ( ));
        }

        public static string GetRegisteredEncodedCompanyId ( )
        {
            return GetValue (EncodedCompanyIdValueName)?.ToString ( );
        }

        public static void SetRegisteredEncodedCompanyId (string encodedCompanyId)
        {
            SetValue (EncodedCompanyIdValueName, encodedCompanyId);
        }

        public static bool GetRegisteredIsTestVersion ( )
        {
            // Stored values are the strings "1" or "0". A missing value makes the chain yield
            // null, which does not equal 1, so the result is false.
            return GetValue (IsTestVersionValueName)?.ToString ( ).ToInt ( ) == 1;
        }

        public static void SetRegisteredIsTestVersion (bool isTestVersion)
        {
            // The setter stores 1 or 0, which SetValue converts to a string, matching the getter's
            // comparison with 1.
            int value = isTestVersion ? 1 : 0;
            SetValue (IsTestVersionValueName, value);
        }

        public static bool ValidateInstallerBindedIdByCompanyId (int companyId, Guid bindedId)
        {
            // Starts as false, so a non-200 status or any exception reports the binding as
            // invalid.
            var retorno = false;

            try {
                string uriPath = $"{ApiUrl}/InstallerService/Bind/{companyId}/Validate/{bindedId}";
                var response = RestRequestService.ExecuteRequest (Method.GET, uriPath);

                if (response.StatusCode == HttpStatusCode.OK) {
                    // The body is read as a JSON boolean; for example, a body of false gives
                    // false.
                    retorno = response.Content.DeserializeTo<bool> ( );
                }
            }
            catch (Exception ex) {
                Console.WriteLine (ex);
            }

            return retorno;
        }

        public static bool GetInstallerBindStatusByCompanyId (int companyId)
        {
            // Starts as true, unlike the validation call, so a non-200 status or an exception
            // reports a bind status of true.
            var retorno = true;

            try {
                string uriPath = $"{ApiUrl}/InstallerService/Bind/{companyId}/Status";
                var response = RestRequestService.ExecuteRequest (Method.GET, uriPath);

                if (response.StatusCode == HttpStatusCode.OK) {
                    retorno = response.Content.DeserializeTo<bool> ( );
                }
            }
            catch (Exception ex) {
                Console.WriteLine (ex);
            }

            return retorno;
        }

        public static bool SetInstallerBind (SetInstallerBindRequest request)
        {
            try {
                string uriPath = $"{ApiUrl}/InstallerService/Bind";
                var response = RestRequestService.ExecuteRequest (Method.POST, uriPath, null, request);

                // Any other status returns false. Exceptions are rethrown, and BindInstaller logs
                // and rethrows them again.
                if (response.StatusCode == HttpStatusCode.OK) {
                    return true;
                }
            }
            catch (Exception ex) {
                Console.WriteLine (ex);
                throw;
            }

            return false;
        }

        public static bool AddInstalledServiceVersion (AddInstalledServiceVersionRequest request)
        {
            try {
                string uriPath = $"{ApiUrl}/InstallerService/ServiceVersion";

                var response = RestRequestService.ExecuteRequest (Method.POST, uriPath, null, request);

                return response.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception ex) {
                // Exceptions here are logged and swallowed, so callers see only false.
                Console.WriteLine (ex);
            }

            return false;
        }

        public static bool LogDeleteServices (LogDeleteServiceRequest request)
        {
            try {
                string uriPath = $"{ApiUrl}/Weebhook/DevCallback/Installer";
                var response = RestRequestService.ExecuteRequest (Method.POST, uriPath, null, request);

                // Returns true only on status 200, and false on any other status or on an
                // exception.
                return response.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception ex) {
                Console.WriteLine (ex);
            }

            return false;
        }

        #region Private methods

        private static T DeserializeTo<T> (this string json)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T> (json);
        }

        #endregion
    }
}
