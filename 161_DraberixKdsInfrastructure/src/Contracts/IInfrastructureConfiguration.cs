/*
 * Holds the database connection string that the infrastructure services read.
 */
namespace Draberix.Kds.Infrastructure.Contracts
{
    public interface IInfrastructureConfiguration
    {
        string ConnectionString { get; set; }
    }
}
