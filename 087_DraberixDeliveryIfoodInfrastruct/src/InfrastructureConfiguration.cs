/*
 * Settings object shared by the services; Data starts as an empty section, and
 * IfoodSolusIntegration stays null until the module fills it from a resource.
 */
using Draberix.Delivery.Ifood.Infrastructure.Models;

namespace Draberix.Delivery.Ifood.Infrastructure
{
    public class InfrastructureConfiguration: IInfrastructureConfiguration
    {
        public InfrastructureConfiguration()
        {
            Data = new DataConfiguration();
        }
        public DataConfiguration Data { get; set; }
        public IfoodSolusIntegration IfoodSolusIntegration { get; set; }
    }
}
