using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

namespace Draberix.Solus.Pdv.Application.Services
{
    /// <summary>
    /// Checks operator permissions before restricted actions.
    /// </summary>
    public interface IOperatorPermissionService
    {
        /// <summary>
        /// This method check the operator permission.
        /// </summary>
        /// <param name="collaborator"></param>
        /// <param name="typePermission"></param>
        /// <returns></returns>
        Task<bool> CheckTheOperatorPermission(CollaboratorModel collaborator, CollaboratorPermissionType typePermission);
    }
}
