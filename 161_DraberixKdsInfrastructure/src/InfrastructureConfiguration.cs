/*
 * Mutable configuration object that carries the connection string used by the repository.
 */
namespace Draberix.Kds.Infrastructure
{
    using Draberix.Kds.Infrastructure.Contracts;

    public class InfrastructureConfiguration : IInfrastructureConfiguration
    {
        public string ConnectionString { get; set; }
    }
}
