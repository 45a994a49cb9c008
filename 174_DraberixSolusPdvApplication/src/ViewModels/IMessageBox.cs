/*
 * Describes a message box view model with a title, a typed message, an application-error flag, and
 * async confirm and cancel commands.
 */
using MvvmCross.Commands;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public interface IMessageBox<T>
    {
        MvxAsyncCommand ConfirmMessageBoxCommand { get; }
        MvxAsyncCommand CancelMessageBoxCommand { get; }
        T TypedMessage { get; set; }
        string Title { get; set; }
        bool ApplicationError { get; set; }
    }
}
