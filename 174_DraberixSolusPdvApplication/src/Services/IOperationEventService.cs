/*
 * Declares one asynchronous post of an OperationEventModel that returns nothing beyond task
 * completion.
 */
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IOperationEventService
    {
        Task PostOperationEvent(OperationEventModel operationEventModel);
    }
}
