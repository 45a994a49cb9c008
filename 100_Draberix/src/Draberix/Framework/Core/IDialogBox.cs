/*
 * Describes a dialog box a UI can show, with a title, one or more messages, a type, a button set,
 * a custom icon, a size, confirm and cancel texts, and a callback taking a bool. The Show
 * overloads accept a single message, a list of messages or a BllException. The enums below give
 * the dialog types, the button sets and the icon codes.
 */
using System.Collections.Generic;
using System;

namespace Draberix.Framework.Core
{
    public interface IDialogBox
    {
        Action<bool> DialogAction { get; set; }
        string CancelText { get; set; }
        string ConfirmText { get; set; }
        string CustomIcon { get; set; }
        DialogBoxButton DialogButton { get; set; }
        DialogBoxType DialogType { get; set; }
        List<string> DialogMessages { get; set; }
        string DialogTitle { get; set; }
        int Height { get; set; }
        int Width { get; set; }

        void Show(string message);
        void Show(string message, DialogBoxType type);
        /// <summary>
        /// The action overloads take a callback of the same type as DialogAction.
        /// </summary>
        void Show(string message, DialogBoxType type, Action<bool> action);
        void Show(string message, DialogBoxType type, Action<bool> action, string title);
        /// <summary>
        /// List overloads mirror the single-message ones.
        /// </summary>
        void Show(List<string> messages);
        void Show(List<string> messages, DialogBoxType type);
        void Show(List<string> messages, DialogBoxType type, Action<bool> action);
        void Show(List<string> messages, DialogBoxType type, Action<bool> action, string title);
        /// <summary>
        /// BllException overloads take no type or title argument.
        /// </summary>
        void Show(BllException bllEx);
        void Show(BllException bllEx, Action<bool> action);
    }
    /// <summary>
    /// The DialogBoxType Enum
    /// </summary>
    public enum DialogBoxType { Error, Question, Warning, Information, None }
    /// <summary>
    /// The DialogBoxButton Enum
    /// </summary>
    public enum DialogBoxButton { OK = 0, YesNo = 4 }
    /// <summary>
    /// The DialogBoxImage Enum
    /// </summary>
    public enum DialogBoxImage
    {
        /// <summary>
        /// None is 0, and the next four values step by 16 like BllType.
        /// </summary>
        None = 0,
        Error = 16,
        Question = 32,
        Warning = 48,
        /// <summary>
        /// Success, which follows without a value, gets 65.
        /// </summary>
        Information = 64,
        /// <summary>
        /// A successful outcome (the Concentrador's green status line); no Windows icon has this value.
        /// </summary>
        Success
    }
}
