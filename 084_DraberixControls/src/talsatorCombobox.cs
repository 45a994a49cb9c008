/*
 * A ComboBox whose background switches to SelectedColor on focus and back to UnSelectedColor when
 * focus leaves. With AutoSelectNextControl set, pressing Enter moves focus to the next control by
 * sending a Tab. The constructor wires all three handlers. The colours are read when each event
 * fires, so a change made while the box has focus takes effect at the next enter or leave.
 */
using System;
using System.Windows.Forms;

namespace Draberix.Controls
{
    /// <summary>
    /// ComboBox of the talsator family: paints SelectedColor while focused and UnSelectedColor when left,
    /// and Enter moves to the next control while AutoSelectNextControl is set (as talsatorTextBox does).
    /// </summary>
    public class talsatorCombobox : System.Windows.Forms.ComboBox
    {
        private bool _AutoSelectNextControl = true;
        private System.Drawing.Color _SelectedColor = System.Drawing.SystemColors.Info;
        private System.Drawing.Color _UnSelectedColor = System.Drawing.SystemColors.Window;

        public talsatorCombobox()
        {
            this.Enter += new System.EventHandler(talsatorEnter);
            this.Leave += new System.EventHandler(talsatorLeave);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(KeyDownGenerico);
        }

        /// <summary>
        /// Designer constructor: the control is added to the container so it is disposed together
        /// with it.
        /// </summary>
        public talsatorCombobox(System.ComponentModel.IContainer container) : this()
        {
            container.Add(this);
        }

        public System.Drawing.Color SelectedColor
        {
            get { return _SelectedColor; }
            set { _SelectedColor = value; }
        }

        public System.Drawing.Color UnSelectedColor
        {
            get { return _UnSelectedColor; }
            set { _UnSelectedColor = value; }
        }

        public bool AutoSelectNextControl
        {
            get { return _AutoSelectNextControl; }
            set { _AutoSelectNextControl = value; }
        }

        private void talsatorEnter(object sender, System.EventArgs e)
        {
            // Colours are skipped in design mode, so the designer never sees the focus colour.
            if (!DesignMode)
                BackColor = _SelectedColor;
        }

        private void talsatorLeave(object sender, System.EventArgs e)
        {
            if (!DesignMode)
                BackColor = _UnSelectedColor;
        }

        private void KeyDownGenerico(object sender, KeyEventArgs e)
        {
            // While the list is dropped down, Enter is left to the combo to accept the item.
            // Otherwise Handled stops the key reaching the combo, and the sent Tab moves focus
            // forward in tab order.
            if (e.KeyCode == Keys.Enter && _AutoSelectNextControl && !DroppedDown)
            {
                e.Handled = true;
                SendKeys.Send("{TAB}");
            }
        }
    }
}
