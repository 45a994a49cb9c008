/*
 * Declares one asynchronous lookup of movement types, keyed by the company's simplified integer
 * id.
 */
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IMovementTypeService
    {
        Task<IEnumerable<MovementTypeModel>> GetMovementTypes(int companySimplifiedId);
    }
}
