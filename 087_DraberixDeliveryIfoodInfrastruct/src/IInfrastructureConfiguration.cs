/*
 * Contract for configuration holding a DataConfiguration and an IfoodSolusIntegration payment
 * description mapping.
 */
using Draberix.Delivery.Ifood.Infrastructure.Models;

namespace Draberix.Delivery.Ifood.Infrastructure
{
    public interface IInfrastructureConfiguration
    {
        DataConfiguration Data { get; set; }
        IfoodSolusIntegration IfoodSolusIntegration { get; set; }

    }
}
