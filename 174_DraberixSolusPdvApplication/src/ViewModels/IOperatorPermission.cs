/*
 * Describes an operator authorization prompt. It holds the user name and password, the
 * login-failure message and flag, flags for visibility and for enabling login, an async login
 * command, a go-back command, and the selected CollaboratorPermissionType.
 */
using MvvmCross.Commands;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public interface IOperatorPermission
    {
        string Title { get; set; }
        string UserName { get; set; }
        string Password { get; set; }
        string LoginFailMessage { get; set; }
        bool InvalidLogin { get; set; }
        bool ShowOperatorPermission { get; set; }
        bool OperatorLoginEnabled { get; set; }
        MvxAsyncCommand OperatorLoginCommand { get; }
        MvxCommand GoBackOperatorCommand { get; }
        CollaboratorPermissionType TypePermissionSelected { get; set; }
    }
}
