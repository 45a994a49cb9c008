/*
 * Gives InMemorySatService a public parameterless constructor whose body is empty.
 */
using Draberix.Fiscal.Sat.Application.Contracts;

namespace Draberix.Fiscal.Sat.Infrastructure.InMemory
{
    public partial class InMemorySatService : ISatService
    {
        public InMemorySatService()
        {
        }
    }
}
