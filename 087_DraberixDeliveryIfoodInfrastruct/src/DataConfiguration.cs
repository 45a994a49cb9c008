/*
 * Holds the connection string the data repository uses for its SQL connections.
 */
namespace Draberix.Delivery.Ifood.Infrastructure
{
    public class DataConfiguration
    {
        public string DefaultConnectionString { get; set; }
    }
}
