/*
 * RestSharp request contract returning the raw response, with optional parameters and token, plus
 * a token getter.
 */
using RestSharp;
using System.Threading.Tasks;

namespace Draberix.Delivery.Ifood.Application.Services
{
    public interface IRestRequestService
    {
        Task<IRestResponse> Request(Method method, string domain, string controller, object body, object parameters = null, string token = null);
        Task<string> GetDraberixAdminToken();
    }
}
