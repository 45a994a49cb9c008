/*
 * JSON body that LogDeleteServices posts. It has no validation attributes, and its nullable
 * BindedInstallerId can be sent without any binding.
 */
using System;

namespace Draberix.Installer.Infrastructure.RequestModels
{
    public class LogDeleteServiceRequest
    {
        public int CompanyId { get; set; }
        public string EncodedCompanyId { get; set; }
        public Guid? BindedInstallerId { get; set; }
        public bool IsTestVersion { get; set; }

    }
}
