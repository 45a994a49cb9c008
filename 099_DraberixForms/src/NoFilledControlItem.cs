/*
 * Holds one control together with a message and an enmFilledControlAction value, as a plain record
 * whose three values are set by the constructor and can be replaced later through the properties.
 */
using System;
using System.Windows.Forms;

namespace Draberix.Forms
{
    public class NoFilledControlItem
    {
        private Control _control;
        public Control Control
        {
            get { return _control; }
            set { _control = value; }
        }

        private string _msg;
        public string Msg
        {
            get { return _msg; }
            set { _msg = value; }
        }

        /// <summary>
        /// The ShowMessageAndFocus default is always overwritten, because the only constructor
        /// assigns the action passed to it.
        /// </summary>
        private enmFilledControlAction _action = enmFilledControlAction.ShowMessageAndFocus;
        public enmFilledControlAction Action
        {
            get { return _action; }
            set { _action = value; }
        }
        
        public NoFilledControlItem(Control aControl, string aMsg, enmFilledControlAction aAction)
        {
            _control = aControl;
            _msg = aMsg;
            _action = aAction; 
        }
    }
}
