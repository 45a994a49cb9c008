/*
 * Describes one installed service version (its code, name and version, with who recorded it and
 * when) for a company and its bound installer. AddInstalledServiceVersion posts it as JSON. The
 * annotations only take effect where a validator runs them.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Draberix.Installer.Infrastructure.RequestModels
{
    public class AddInstalledServiceVersionRequest
    {
        [Required]
        public int CompanyId { get; set; }
        [Required]
        public Guid BindedInstallerId { get; set; }
        [Required]
        [MinLength (1)]
        public string Code { get; set; }
        [Required]
        [MinLength (1)]
        public string Name { get; set; }
        [Required]
        [MinLength (1)]
        public string Version { get; set; }
        [Required]
        [MinLength (1)]
        public string UpdatedBy { get; set; }
        [Required]
        public DateTime UpdatedOn { get; set; }
    }
}
