/*
 * Reads the installer binding saved in the registry and uses it to send one sample service-version
 * record to the installer API. The other two static methods are alternative calls that Main can be
 * switched to, and each one discards the API's answer.
 */
using Draberix.Installer.Infrastructure.RequestModels;
using Draberix.Installer.Infrastructure.Services;
using System;

namespace Draberix.Installer.Infrastructure
{
    class Program
    {
        static void Main (string [ ] args)
        {
            var bindedId = InstallerConfigService.GetRegisteredBindedId ( );
            // The registered value goes through UtilityService.DecodeText before ToInt turns it
            // into the numeric company ID.
            var companyId = UtilityService.DecodeText (InstallerConfigService.GetRegisteredEncodedCompanyId ( )).ToInt ( ); ;


            // GetValueOrDefault passes Guid.Empty when the lookup yields null, for example when no
            // BindedId value is registered.
            TestAddInstalledServiceVersion (companyId, bindedId.GetValueOrDefault ( ));
        }

        #region Test methods
        private static void TestGetInstallerBindStatusByCompanyId (int companyId)
        {
            var result = InstallerConfigService.GetInstallerBindStatusByCompanyId (companyId);
        }

        private static void TestValidateInstallerBindedIdByCompanyId (int companyId, Guid bindedId)
        {
            var result = InstallerConfigService.ValidateInstallerBindedIdByCompanyId (companyId, bindedId);
        }

        private static void TestAddInstalledServiceVersion (int companyId, Guid bindedId)
        {
            var request = new AddInstalledServiceVersionRequest {
                CompanyId = companyId,
                BindedInstallerId = bindedId,
                Code = "KDS",
                Name = "DRABERIX.Service.KDS",
                Version = "3.1.0.0",
                UpdatedBy = "installer@installer-portal.example",
                UpdatedOn = DateTime.UtcNow
            };

            var retorno = InstallerConfigService.AddInstalledServiceVersion (request);
        }
        #endregion
    }
}
