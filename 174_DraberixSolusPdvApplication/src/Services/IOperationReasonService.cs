using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Fusillade;

namespace Draberix.Solus.Pdv.Application.Services
{
    /// <summary>
    /// Operation reasons, read from the local store or the cloud service.
    /// </summary>
    public interface IOperationReasonService
    {
        /// <summary>
        /// Gets all operation reason saved by company id.
        /// </summary>
        /// <param name="companyId"></param>
        /// <param name="observer"></param>
        /// <returns></returns>
        Task<IEnumerable<OperationReasonModel>> GetAllOperationReason(int companyId, IObserver<IEnumerable<OperationReasonModel>> observer = null);

        /// <summary>
        /// This methods return operation reasons from the clound service.
        /// </summary>
        /// <param name="priority">Operation priority.</param>
        /// <param name="companyId">Company id.</param>
        /// <returns></returns>
        Task<IEnumerable<OperationReasonModel>> GetRemoteOperationReasonsAsync(Priority priority, int companyId);
    }
}
