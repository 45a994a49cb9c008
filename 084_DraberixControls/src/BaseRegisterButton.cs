using System;
using System.Windows.Forms;

namespace Draberix.Controls
{
    /// <summary>
    /// A button of BaseRegisterPanel: besides its text, name and image it keeps the shortcut key
    /// (Atalho) and the function it runs (PonteiroDaFuncao), so the form can bind the same function to
    /// the key.
    /// </summary>
    public class BaseRegisterButton : Button
    {
        public Shortcut Atalho { get; set; }
        public EventHandler PonteiroDaFuncao { get; set; }
    }
}
