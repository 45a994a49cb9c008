/*
 * Runs the menu service from an encoded company id, an encoded hub URL and a plain company id.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR.Client;

namespace Draberix.OrderCheck.Application.Services
{
    public interface IMenuService
    {
        Task Run(string encodedCompanyId, string encodedHubUrl, string companyId);
    }
}
