/*
 * Describes a view model with a numeric keypad. Digit, backspace, clear and comma commands work
 * with TypedValue, MaxTypeValueSize is exposed alongside it, and an async confirm command has
 * settable button text.
 */
using MvvmCross.Commands;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public interface IHaveKeyboard<T>
    {
        MvxCommand<int> AddNumberCommand { get; }
        MvxCommand BackspaceCommand { get; }
        MvxCommand ClearCommand { get; }
        MvxCommand AddCommaCommand { get; }        
        MvxAsyncCommand ConfirmOperationCommand { get; }
        T TypedValue { get; set; }
        int MaxTypeValueSize { get; }
        string ConfirmButtonText { get; set; }
    }
}
