/*
 * Describes an option screen with a title, a typed message and an application-error flag. Unlike
 * the message and notification screens, its try-again, cancel and abort commands are synchronous.
 */
using MvvmCross.Commands;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public interface IOptionScreen<T>
    {
        MvxCommand TryAgainCommand { get; }
        MvxCommand CancelCommand { get; }
        MvxCommand AbortOperationCommand { get; }
        T TypedMessage { get; set; }
        string Title { get; set; }
        bool ApplicationError { get; set; }
    }
}
