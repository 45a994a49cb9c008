using System.Collections.Generic;
using System.Windows.Forms;

namespace Draberix.Controls
{
    /// <summary>
    /// Required-field check of the register forms and correction screens: Add(control, caption, missing) for each field,
    /// Exec(title, ..) tells the user which are missing, focuses the first and returns true when any is.
    /// </summary>
    public class ValidadeField
    {
        private readonly List<KeyValuePair<Control, string>> faltando = new List<KeyValuePair<Control, string>>();

        public void Add(Control control, string caption, bool missing)
        {
            if (missing) faltando.Add(new KeyValuePair<Control, string>(control, caption));
        }

        /// <summary>A field marked as missing whose message another field already gives.</summary>
        public void Add(Control control, bool missing)
        {
            Add(control, null, missing);
        }

        public bool Exec(string title, bool singleLine = false, bool showMessage = true)
        {
            if (faltando.Count == 0) return false;
            if (showMessage)
            {
                string msg = title;
                foreach (var f in faltando) if (f.Value != null) msg += (singleLine ? " " : "\n") + f.Value;
                MessageBox.Show(msg, "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            if (faltando[0].Key != null && faltando[0].Key.CanFocus) faltando[0].Key.Focus();
            return true;
        }
    }
}
