/*
 * Reads companies, one company by Guid, and point-of-sale lists by simplified company id, and
 * links a bound point-of-sale id to a point of sale. Reads return models; PostPosLinked returns no
 * data.
 */
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface ICompanyService
    {
        Task<IEnumerable<CompanyModelView>> GetCompanies();
        Task<CompanyModel> GetCompany(Guid companyId);
        Task<IEnumerable<PosModel>> GetPosListForCompany(int selectedCompanyId);
        Task<IEnumerable<PosModel>> GetAllPosLinked(int selectedCompanyId);
        Task PostPosLinked(string bindedPosId, Guid posId, int companySimplifiedId);
    }
}
