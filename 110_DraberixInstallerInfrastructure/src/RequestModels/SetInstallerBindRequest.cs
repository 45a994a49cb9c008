/*
 * Carries a company's installer binding. BindInstaller rejects a CompanyId at or below 1 and an
 * empty BindedId, and writes BindedId, EncodedCompanyId and IsTestVersion to the registry.
 * SetInstallerBind then posts the whole object as JSON.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Draberix.Installer.Infrastructure.RequestModels
{
    public class SetInstallerBindRequest
    {
        [Required]
        public int CompanyId { get; set; }
 
        public string EncodedCompanyId { get; set; }
     
        [Required]
        public Guid BindedId { get; set; }
 
        [Required]
        public bool IsTestVersion { get; set; }
 
        public string MachineName { get; set; }
 
        public string MachineInfo { get; set; }
     
        [Required]
        public string BindedBy { get; set; }
    }
}
