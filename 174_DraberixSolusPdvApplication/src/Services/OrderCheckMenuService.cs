/*
 * Adapts IMenuService to the IOrderCheckMenuService contract by forwarding the run request.
 */
using Draberix.OrderCheck.Application.Services;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.Services
{
    public class OrderCheckMenuService : IOrderCheckMenuService
    {
        private readonly IMenuService _menuService;
        public OrderCheckMenuService(IMenuService menuService)
        {
            _menuService = menuService;
        }

        /// <summary>
        /// Passes the encoded company id, encoded hub URL and company id to Run unchanged and in
        /// the same order.
        /// </summary>
        public async Task MenuServiceRun(string encodedCompanyId, string encodedHubUrl, string companyId)
        {
            _menuService.Run(encodedCompanyId, encodedHubUrl, companyId);
        }
    }
}
