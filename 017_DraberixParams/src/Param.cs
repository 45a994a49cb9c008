/*
 * Keeps a list of key/value settings that is loaded from a file when a Param is built and written
 * back by Save, in the chosen serialization format. Every constructor resolves the file name,
 * stores the format and the verify flag, then calls Read, which merges the stored items into the
 * list through EditKey. Callers look up or add items with Key and EditKey and remove them with
 * RemoveKey. When file verification is on and the file is absent, Save first shows a modal
 * WinForms editor built from the current items and writes only if the user confirms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Draberix.Serialization;

namespace Draberix.Params
{
    public class Param
    {
        private Form _frmEditor;

        private string _Filename;
        /// <summary>
        /// Public, and handed out again by Params, so outside code and this class work on the same
        /// list instance.
        /// </summary>
        public List<ParamItem> _Param = new List<ParamItem>();
        private SerializeFormats _Format = SerializeFormats.Binary;
        /// <summary>
        /// Only the constructors that take VerifyFile set this; with the others it stays false, so
        /// Save writes without showing the editor.
        /// </summary>
        private bool _VerifyFile = false;
        private bool _Aborted = false;

        public Param(string aFilename, SerializeFormats aFormat, bool VerifyFile)
        {
            _Param = new List<ParamItem>();

            // FormatFilename must run before Read, because Read opens the file through the
            // Filename property.
            _Filename = FormatFilename(aFilename);
            _Format = aFormat;
            _VerifyFile = VerifyFile;

            Read();
        }
        public Param(string aFilename, bool VerifyFile)
        {
            _Param = new List<ParamItem>();

            _Filename = FormatFilename(aFilename);
            _Format = SerializeFormats.Binary;
            _VerifyFile = VerifyFile;

            Read();
        }
        public Param(string aFilename, SerializeFormats aFormat)
        {
            _Param = new List<ParamItem>();

            _Filename = FormatFilename(aFilename);
            _Format = aFormat;

            Read();
        }
        public Param(string aFilename)
        {
            _Param = new List<ParamItem>();

            _Filename = FormatFilename(aFilename);
            _Format = SerializeFormats.Binary;

            Read();
        }

        private static string FormatFilename(string aFilename)
        {
            // A name with no backslash is taken as relative to the program folder: "config.dat"
            // becomes StartupPath + "\config.dat", while "C:\data\config.dat" is kept as given.
            return aFilename.IndexOf("\\") == -1 ? Application.StartupPath + "\\" + aFilename : aFilename;
        }

        public string Filename
        {
            get { return _Filename; }
        }

        public SerializeFormats Format
        {
            get { return _Format; }
        }

        public List<ParamItem> Params
        {
            get { return _Param; }
        }

        public bool Aborted
        {
            get { return _Aborted; }
        }

        public int EditKey(string aKey, object aValue)
        {
            ParamItem P = new ParamItem();

            P.SetParamItem(aKey, aValue);

            return this.EditKey(P);
        }

        /// <summary>
        /// Upserts by key with an ordinal == comparison and returns the item's index. With keys A
        /// and B, editing B with 5 updates index 1 and returns 1, and a new key C is appended and
        /// returns 2. A null item returns -1 and leaves the list unchanged.
        /// </summary>
        public int EditKey(ParamItem aParam)
        {
            if (aParam != null)
            {
                for (int i = 0; i <= this._Param.Count - 1; i++)
                {
                    if (this._Param[i].Key == aParam.Key)
                    {
                        // Only the value is copied over, so the item already in the list keeps its
                        // identity and the passed item is dropped.
                        this._Param[i].Value = aParam.Value;
                        return i;
                    }
                }

                this._Param.Add(aParam);
                return this._Param.Count - 1;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns true whether or not the item was found, because the bool from List.Remove is
        /// ignored.
        /// </summary>
        public bool RemoveKey(ParamItem aParam)
        {
            try
            {
                this._Param.Remove(aParam);
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// An index outside 0..Count-1 never matches in the loop, so nothing is removed and the
        /// method still returns true.
        /// </summary>
        public bool RemoveKey(int index)
        {
            try
            {
                for (int i = 0; i <= this._Param.Count - 1; i++)
                {
                    if (i == index)
                    {
                        ParamItem P = this._Param[index];
                        RemoveKey(P);

                        break;
                    }
                }

                return true;
            }
            catch { return false; }
        }

        public bool RemoveKey(string aKey)
        {
            try
            {
                foreach (ParamItem P in _Param)
                {
                    if (P.Key == aKey)
                    {
                        // Breaking right after the removal means the foreach never advances over
                        // the list it just changed.
                        RemoveKey(P);
                        break;
                    }
                }
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Matching here uses CompareTo, a culture-sensitive comparison, while EditKey uses ==. A
        /// key that is not found is added with the default value, so a plain lookup grows the list,
        /// and the new item is written by the next Save.
        /// </summary>
        public ParamItem Key(string aKey, object aDefaultValue)
        {
            foreach (ParamItem P in _Param)
            {
                if (P.Key.CompareTo(aKey) == 0)
                {
                    return P;
                }
            }

            ParamItem aP = new ParamItem();
            aP.SetParamItem(aKey, aDefaultValue);
            this.EditKey(aP);
            return aP;
        }

        public ParamItem Key(string aKey)
        {
            return Key(aKey, null);
        }

        private void Confirmar_Click(object sender, EventArgs e)
        {
            // Closes the modal dialog with OK; the button's own DialogResult already does this as
            // well.
            _frmEditor.DialogResult = DialogResult.OK;
        }

        private void Cancelar_Click(object sender, EventArgs e)
        {
            _frmEditor.DialogResult = DialogResult.Cancel;
        }

        private void EnterGenerico(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = SystemColors.Info;
        }

        private void LeaveGenerico(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = SystemColors.Window;
        }

        private void KeyDownGenerico(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                // Enter is turned into a simulated Tab so focus moves to the next field, and
                // marking the key handled stops the text box from processing it further.
                SendKeys.Send("{TAB}");
            }
        }

        /// <summary>
        /// Builds one label/text box row per item, each row 5 pixels below the previous label. With
        /// no items, aX, aY and aH stay 0, so the form is 70 pixels high and both buttons sit at
        /// top 10.
        /// </summary>
        protected bool EditParam()
        {
            int x = 10;
            int aX = 0;
            int aY = 0;
            int aH = 0;

            _frmEditor = new Form();

            try
            {
                _frmEditor.StartPosition = FormStartPosition.CenterScreen;
                _frmEditor.Text = "Editor de parâmetros";
                _frmEditor.MaximizeBox = false;
                _frmEditor.MinimizeBox = false;
                _frmEditor.SizeGripStyle = SizeGripStyle.Hide;
                _frmEditor.FormBorderStyle = FormBorderStyle.FixedDialog;
                _frmEditor.Width = 628;
                _frmEditor.Tag = false;

                for (int i = 0; i <= _Param.Count - 1; i++)
                {
                    Label l = new Label();
                    l.Name = "Label" + i.ToString();
                    l.Left = 10;
                    l.Top = x;
                    l.Parent = _frmEditor;
                    l.Text = _Param[i].Key;
                    _frmEditor.Controls.Add(l);

                    TextBox t = new TextBox();
                    t.Name = "Textbox" + i.ToString();
                    t.Left = 10 + l.Width;
                    t.Top = x - 2;
                    t.Parent = _frmEditor;
                    t.Text = _Param[i].ToString();
                    // The key is kept in Tag so that, after OK, each text box can be matched back
                    // to its item.
                    t.Tag = _Param[i].Key;
                    t.Width = 500;
                    t.Enter += new EventHandler(EnterGenerico);
                    t.Leave += new EventHandler(LeaveGenerico);
                    t.KeyDown += new KeyEventHandler(KeyDownGenerico);
                    _frmEditor.Controls.Add(t);

                    x = x + l.Height + 5;

                    aX = 10 + l.Width;
                    aY = t.Top;
                    aH = t.Height;
                }
                // The height is sized from the last row's text box plus 70 pixels, which leaves
                // room for the button row placed at x.
                _frmEditor.Height = aY + aH + 70;

                Button btnConfirmar = new Button();
                btnConfirmar.Name = "btnConfirmar";
                btnConfirmar.Left = aX + 420 - btnConfirmar.Width;
                btnConfirmar.Top = x;
                btnConfirmar.Text = "Confirmar";
                // Setting Parent already puts the button on the form, so it shows even if it is
                // not added to Controls by name.
                btnConfirmar.Parent = _frmEditor;
                btnConfirmar.DialogResult = DialogResult.OK;
                btnConfirmar.Click += new EventHandler(Confirmar_Click);
                _frmEditor.Controls.Add(btnConfirmar);

                Button btnCancelar = new Button();
                btnCancelar.Name = "btnCancelar";
                btnCancelar.Left = aX + 500 - btnCancelar.Width;
                btnCancelar.Top = x;
                btnCancelar.Text = "Cancelar";
                btnCancelar.Parent = _frmEditor;
                btnCancelar.DialogResult = DialogResult.Cancel;
                btnCancelar.Click += new EventHandler(Cancelar_Click);
                _frmEditor.Controls.Add(btnConfirmar);

                if (_frmEditor.ShowDialog() == DialogResult.OK)
                {
                    for (int i = 0; i <= _frmEditor.Controls.Count - 1; i++)
                    {
                        if (_frmEditor.Controls[i] is TextBox)
                        {
                            foreach (ParamItem P in _Param)
                            {
                                if (P.Key == (string)(_frmEditor.Controls[i] as TextBox).Tag)
                                {
                                    // Edited values come back as strings, whatever type the item
                                    // held before.
                                    P.Value = (_frmEditor.Controls[i] as TextBox).Text;
                                    break;
                                }
                            }
                        }
                    }

                    return true;
                }
                else
                {
                    return false;
                }
            }
            finally
            {
                // The form is always disposed and the field cleared, so the click handlers that
                // read _frmEditor only work while the dialog is open.
                _frmEditor.Dispose();
                _frmEditor = null;
            }
        }

        public override string ToString()
        {
            string aRes = "";
            foreach (ParamItem P in _Param)
            {
                // Produces one "key = value" line per item, each ending with a newline.
                aRes = aRes + P.Key + " = " + P.ToString() + "\n";
            }
            return aRes;
        }

        public bool Save()
        {
           return Save(false);
        }
        /// <summary>
        /// Override skips verification and returns the serializer's result directly. With
        /// verification on and the file missing, the editor decides: cancel sets Aborted and
        /// returns false, and confirm writes and returns true even if writing failed. With
        /// verification on and the file already present, nothing is written and the result is
        /// false.
        /// </summary>
        public bool Save(bool Override)
        {
            try
            {
                if (!_VerifyFile || Override)
                {
                    return Srl.Serialize(Filename, _Param, Format);
                }
                else if (!File.Exists(Filename))
                {
                    this._Aborted = !EditParam();

                    if (!this._Aborted)
                    {
                        try
                        {
                            Srl.Serialize(Filename, _Param, Format);
                        }
                        catch (Exception E)
                        {
                            string aMsg = "";
                            aMsg = E.Message;
                        }

                        return true;
                    }
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Merges through EditKey, so items already in memory are updated or kept, not replaced.
        /// Any exception is caught and discarded, so the list stays as it was, which after
        /// construction means empty.
        /// </summary>
        public void Read()
        {
            try
            {
                List<ParamItem> LParam = new List<ParamItem>();

                LParam = (List<ParamItem>)Srl.Deserialize(Filename, typeof(List<ParamItem>), Format);

                foreach (ParamItem P in LParam)
                {
                    this.EditKey(P.Key, P.Value);
                }
            }
            catch (Exception E)
            {
                string aMsg = "";
                aMsg = E.Message;
            }
        }
    }

    /// <summary>
    /// The value is held in the base class's CentralObject, and Value only forwards to it.
    /// </summary>
    [Serializable()]
    public class ParamItem : Class.ConvertValue
    {
        private string _Key;

        public void SetParamItem(string aKey, object aValue)
        {
            _Key = aKey;
            this.CentralObject = aValue;
        }

        public string Key
        {
            get { return _Key; }
            set { _Key = value; }
        }

        public object Value
        {
            get
            {
                return this.CentralObject;
            }
            set
            {
                this.CentralObject = value;
            }
        }

        public ParamItem() { }
    };
}
