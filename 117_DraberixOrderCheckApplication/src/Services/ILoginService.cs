/*
 * Holds a settable AccessToken and logs in with an email and password, returning a bool.
 */
using System.Threading.Tasks;

namespace Draberix.OrderCheck.Application.Services
{
    public interface ILoginService
    {
        string AccessToken { get; set; }
        Task<bool> DoLogin(string email, string password);
    }
}
