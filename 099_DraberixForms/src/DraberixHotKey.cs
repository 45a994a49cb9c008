using System;
using System.Windows.Forms;

namespace Draberix.Forms
{
    /// <summary>
    /// A shortcut key of the register screen: while registered (the screen is active), pressing Atalho
    /// anywhere in the application raises Pressed instead of reaching the focused control.
    /// </summary>
    public class DraberixHotKey : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x100;
        private const int WM_SYSKEYDOWN = 0x104;
        private bool _Registrado = false;

        public Shortcut Atalho { get; set; }
        public event EventHandler Pressed;

        public void RegisterHotkey(Shortcut aAtalho)
        {
            Atalho = aAtalho;
            if (!_Registrado)
            {
                Application.AddMessageFilter(this);
                _Registrado = true;
            }
        }

        public void UnregisterHotkey()
        {
            if (_Registrado)
            {
                Application.RemoveMessageFilter(this);
                _Registrado = false;
            }
        }

        public bool PreFilterMessage(ref Message m)
        {
            if ((m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN) && Atalho != Shortcut.None)
            {
                Keys tecla = (Keys)(m.WParam.ToInt64() & (long)Keys.KeyCode) | Control.ModifierKeys;
                if ((int)tecla == (int)Atalho && Pressed != null)
                {
                    Pressed(this, EventArgs.Empty);
                    return true;
                }
            }
            return false;
        }
    }
}
