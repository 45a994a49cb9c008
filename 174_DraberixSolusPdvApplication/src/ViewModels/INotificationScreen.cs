/*
 * Describes a notification screen with a typed message, a question text, an application-error
 * flag, and async confirm and cancel commands.
 */
using MvvmCross.Commands;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public interface INotificationScreen<T>
    {
        MvxAsyncCommand ConfirmNotificationCommand { get; }
        MvxAsyncCommand CancelNotificationCommand { get; }
        T TypedMessage { get; set; }
        string QuestionMessage { get; set; }
        bool ApplicationError { get; set; }
    }
}
