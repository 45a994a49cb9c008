/*
 * Checks registered form controls for missing input and reports them. Callers register controls
 * with AddItem, each paired with a message line and an action, and Clear empties that list. Locate
 * walks the list in the order it was built, gathers one bullet line for each control it finds
 * blank, and runs the action of the first blank control only. LastMsgLocate returns the bullet
 * text from the most recent Locate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Draberix.Controls;
using Draberix.Dialog;

namespace Draberix.Forms
{
    public class NoFilledControl
    {
        /// <summary>
        /// Order matters: the first blank item in this list decides the action and gets focus. A
        /// control added twice is checked, and can be listed, twice.
        /// </summary>
        private List<NoFilledControlItem> _Controls = new List<NoFilledControlItem>();
        /// <summary>
        /// Rebuilt at the start of each Locate. Clear does not reset it.
        /// </summary>
        private string _Msg = string.Empty;

        public void Clear()
        {
            _Controls.Clear();
        }

        public void AddItem(Control aControl, string aMsg, enmFilledControlAction aAction)
        {
            _Controls.Add(new NoFilledControlItem(aControl, aMsg, aAction));
        }

        public void AddItem(Control aControl, string aMsg)
        {
            // Defaults to showing the message and then focusing the control.
            this.AddItem(aControl, aMsg, enmFilledControlAction.ShowMessageAndFocus);
        }

        public void AddItem(Control aControl)
        {
            // With an empty message, a blank control still adds a bare " - " line to the bullet
            // list.
            this.AddItem(aControl, string.Empty, enmFilledControlAction.Focus);
        }

        public string LastMsgLocate
        {
            get { return _Msg; }
        }

        /// <summary>
        /// Returns true when at least one control is blank, after running that control's action.
        /// Returns false, with an empty message, when none are blank or the list is empty.
        /// </summary>
        public bool Locate()
        {
            string msg = "Os seguintes controles estão em branco:\n{0}\nFavor verificar!";
            // Stays -1 until the first blank control is found, then holds its position.
            int index = -1;

            _Msg = string.Empty;

            for (int i = 0; i <= _Controls.Count - 1; i++)
            {
                if (_Controls[i].Control is talsatorTextBox)
                {
                    talsatorTextBox txt = _Controls[i].Control as talsatorTextBox;
                    // With AutoFormat on, typed values stand in for text, so a real entry of 0
                    // counts as blank.
                    if (txt.AutoFormat)
                    {
                        if (txt.AutoTypeValue == enmAutoTypeValue.Int)
                        {
                            // Example: an Int box showing 0 adds " - " plus its message and a
                            // newline to _Msg.
                            if (txt.AsInt == 0)
                            {
                                _Msg += " - " + _Controls[i].Msg + "\n";
                                if (index.Equals(-1))
                                    index = i;
                            }
                        }
                        else if (txt.AutoTypeValue == enmAutoTypeValue.Decimal)
                        {
                            if (txt.AsDecimal == 0M)
                            {
                                _Msg += " - " + _Controls[i].Msg + "\n";
                                if (index.Equals(-1))
                                    index = i;
                            }
                        }
                        else if (txt.AutoTypeValue == enmAutoTypeValue.DateTime)
                        {
                            // Only the default date counts as empty; any real date, past or
                            // future, passes.
                            if (txt.AsDateTime == DateTime.MinValue)
                            {
                                _Msg += " - " + _Controls[i].Msg + "\n";
                                if (index.Equals(-1))
                                    index = i;
                            }
                        }
                        else
                        {
                            if (txt.Text.Equals(string.Empty))
                            {
                                _Msg += " - " + _Controls[i].Msg + "\n";
                                if (index.Equals(-1))
                                    index = i;
                            }
                        }
                    }
                    else
                    {
                        if (txt.Text.Equals(string.Empty))
                        {
                            _Msg += " - " + _Controls[i].Msg + "\n";
                            if (index.Equals(-1))
                                index = i;
                        }
                    }
                }
                else if (_Controls[i].Control is talsatorMaskedTextBox)
                {
                    talsatorMaskedTextBox txt = _Controls[i].Control as talsatorMaskedTextBox;
                    // Masked boxes are judged by OriginalText, not by Text.
                    if (txt.OriginalText.Equals(string.Empty))
                    {
                        _Msg += " - " + _Controls[i].Msg + "\n";
                        if (index.Equals(-1))
                            index = i;
                    }
                }
                else
                {
                    // Only an exactly empty Text counts, so spaces alone pass.
                    if (_Controls[i].Control.Text.Equals(string.Empty))
                    {
                        _Msg += " - " + _Controls[i].Msg + "\n";
                        if (index.Equals(-1))
                            index = i;
                    }
                }
            }

            if (!index.Equals(-1))
            {
                // Example: if A (Focus) and B (ShowMessage) are both blank, only A is focused and
                // no message box is shown, though _Msg lists both.
                switch (_Controls[index].Action)
                {
                    case enmFilledControlAction.ShowMessage:
                        // {0} in the template is replaced by the accumulated bullet lines.
                        Msg.Information(string.Format(msg, _Msg));
                        break;
                    case enmFilledControlAction.ShowMessageAndFocus:
                        Msg.Information(string.Format(msg, _Msg));
                        _Controls[index].Control.Select();
                        break;
                    case enmFilledControlAction.Focus:
                        _Controls[index].Control.Select();
                        break;
                }

                return true;
            }
            else
                return false;
        }
    }
}
