/*
 * Declares one asynchronous start call taking an encoded company id, an encoded hub URL and a
 * plain company id.
 */
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IOrderCheckMenuService
    {
        Task MenuServiceRun(string encodedCompanyId, string encodedHubUrl, string companyId);
    }
}
