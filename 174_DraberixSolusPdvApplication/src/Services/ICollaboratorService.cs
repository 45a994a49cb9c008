/*
 * Fetches collaborators for a company. GetAllCollaborators takes a simplified company id and an
 * optional observer that defaults to null; GetRemoteCollaboratorsAsync takes a Fusillade Priority
 * for the request.
 */
using Fusillade;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface ICollaboratorService
    {
        Task<IEnumerable<CollaboratorModel>> GetAllCollaborators(int companySimplifiedId, IObserver<IEnumerable<CollaboratorModel>> observer = null);
        Task<IEnumerable<CollaboratorModel>> GetRemoteCollaboratorsAsync(Priority priority, int companyId);
    }
}
