/*
 * Carries a single integer company identifier as configuration data.
 */
namespace Draberix.OrderCheck.Application.Model
{
    public class ConfigurationModel
    {
        public int CompanyId { get; set; }
    }
}
