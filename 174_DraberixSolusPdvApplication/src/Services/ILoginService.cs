using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

namespace Draberix.Solus.Pdv.Application.Services
{
    /// <summary>
    /// Cloud login and operator PIN checks for this terminal.
    /// </summary>
    public interface ILoginService
    {
        /// <summary>
        /// Set by a successful DoLogin, as its summary states.
        /// </summary>
        string AccessToken { get; set; }

        /// <summary>
        /// Method used to Login on cloud.
        /// If the login is succeded, it set the acces token and returns true
        /// </summary>
        /// <param name="email"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        Task<bool> DoLogin(string email, string password);

        /// <summary>
        /// Call forgot password service.
        /// </summary>
        Task ForgotPassword(string email);

        /// <summary>
        /// Id binding this terminal to its point of sale, kept beside the access token.
        /// </summary>
        string PosBindId { get; set; }

        /// <summary>
        /// Matches a typed PIN against the given collaborators and returns the matching one.
        /// </summary>
        Task<CollaboratorModel> ConfirmPinForVendor(string typedPin, System.Collections.Generic.List<CollaboratorModel> collaborators);
    }
}
