/*
 * Holds the chosen SAT manufacturer as a settable configuration value.
 */
using Draberix.Fiscal.Sat.Application.Enums;

namespace Draberix.Fiscal.Sat.Infrastructure
{
    public class InfrastructureSatConfiguration
    {
        public SatManufacturer SatManufacturer { get; set; }
    }
}
