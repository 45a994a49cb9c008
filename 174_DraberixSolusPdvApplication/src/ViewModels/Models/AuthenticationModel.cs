/*
 * Carries the access and refresh token pair returned by authentication.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class AuthenticationModel
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
    }
}
