/*
 * Extends MaskedTextBox with focus colouring, Enter-to-next-control navigation, a read-only label
 * shown in place of the box while it is disabled, and access to the typed text without mask
 * characters. Enter and Leave handlers swap BackColor between two configurable colours. KeyDown
 * turns Enter into a Tab keystroke and KeyPress swallows the Enter character. Setting Enabled
 * through this class creates or removes an overlay label that copies the box's text and bounds,
 * and OnMove rebuilds that label so it follows the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Draberix.Controls
{
    [Description("Componente MaskedTextbox com propriedades adicionais para colorização e tratamento de foco")]
    public class talsatorMaskedTextBox : MaskedTextBox
    {
        /// <summary>
        /// Not null only while the disabled overlay exists; ShowLabel and HideLabel are the only
        /// places that set it.
        /// </summary>
        private Label _lblShowDisabled;

        [DefaultValue(true)]
        [Description("Define se o controle utiliza o recurso de colorização automática ou não")]
        public bool AutoToColor
        {
            get { return _AutoToColor; }
            set { _AutoToColor = value; }
        }
        private bool _AutoSelectNextControl = true;

        [Description("Define se o recurso de selecionar o próximo controle, quando digitado a tecla \"Enter\", está habilitado")]
        [DefaultValue(true)]
        public bool AutoSelectNextControl
        {
            get { return _AutoSelectNextControl; }
            set { _AutoSelectNextControl = value; }
        }
        private bool _AutoToColor = true;

        private Color _SelectedColor = SystemColors.Info;

        [Category("Layout")]
        [Description("Armazena a cor que o controle tem quando está com o foco")]
        [DefaultValue(typeof(SystemColors),"Info")]
        public Color SelectedColor
        {
            get { return _SelectedColor; }
            set { _SelectedColor = value; }
        }
        private Color _UnSelectedColor = SystemColors.Window;

        [Description("Armazena a cor que o controle tem quando não está com o foco")]
        [Category("Layout")]
        [DefaultValue(typeof(SystemColors), "Window")]
        public Color UnSelectedColor
        {
            get { return _UnSelectedColor; }
            set { _UnSelectedColor = value; }
        }
        
        public talsatorMaskedTextBox()
        {
            InitializeComponent();

            // Both constructors wire the same four handlers; a new constructor must wire them too
            // or colouring and Enter handling stop.
            this.Enter += talsatorEnter;
            this.Leave += talsatorLeave;

            this.KeyDown += KeyDownGenerico;
            this.KeyPress += KeyPressNormal;
        }

        public talsatorMaskedTextBox(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();

            this.Enter += talsatorEnter;
            this.Leave += talsatorLeave;

            this.KeyDown += KeyDownGenerico;
            this.KeyPress += KeyPressNormal;
        }

        [DefaultValue("")]
        [Description("Armazena o texto original digitado pelo usuário, sem os caracteres da máscara")]
        public string OriginalText
        {
            // The ToString arguments ignore the password character, omit prompts and literals, and
            // span the whole text from position 0.
            get
            {
                // With an empty or blank mask this returns Text;
                // otherwise the prompt and literal characters are excluded.
                string aux = (!string.IsNullOrEmpty(this.Mask.Trim())) ? this.MaskedTextProvider.ToString(true, false, false, 0, this.TextLength) : this.Text;
                return aux;
            }
        }
        
        #region "Events"

        private void talsatorEnter(Object sender, EventArgs e)
        {
            if (_AutoToColor)
            {
                // Colours change only on focus changes, so switching AutoToColor while focused
                // leaves the current colour in place.
                this.BackColor = _SelectedColor;
            }
        }

        private void talsatorLeave(Object sender, EventArgs e)
        {
            if (_AutoToColor)
            {
                this.BackColor = _UnSelectedColor;
            }
        }
        #endregion


        #region "Piece Benders"

        /// <summary>
        /// Because this hides the base member, only code holding a talsatorMaskedTextBox reference
        /// runs the overlay logic; setting Enabled through a Control reference changes the base
        /// property without showing or hiding the label.
        /// </summary>
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;

                if (value)
                {
                    HideLabel();
                }
                else
                {
                    ShowLabel();
                }

            }
        }

        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);
            // The overlay is placed only when it is created, so a move disposes it and, if still
            // disabled, builds a new one at the new Location.
            HideLabel();
            if (!this.Enabled)
            {
                ShowLabel();
            }
        }
        #endregion
        #region "Helpers"

        private void ShowLabel()
        {
            // The null check keeps at most one overlay; Text, Font, Location and Size are copied
            // once here, so text changes made while disabled do not appear until the label is
            // rebuilt.
            if (_lblShowDisabled == null)
            {
                _lblShowDisabled = new Label();
                _lblShowDisabled.Parent = this.Parent;
                _lblShowDisabled.AutoSize = false;
                _lblShowDisabled.BorderStyle = BorderStyle.Fixed3D;
                _lblShowDisabled.Font = new Font(this.Font, FontStyle.Regular);
                _lblShowDisabled.Location = this.Location;
                _lblShowDisabled.Size = this.Size;
                _lblShowDisabled.Text = this.Text;
                // The box itself is hidden and the label brought to the front of the parent's
                // controls so it takes the box's place.
                this.Visible = false;
                _lblShowDisabled.Visible = true;
                _lblShowDisabled.BringToFront();
                _lblShowDisabled.Update();
            }
        }

        private void HideLabel()
        {
            if (_lblShowDisabled != null)
            {
                this.Visible = true;
                _lblShowDisabled.Visible = false;
                _lblShowDisabled.SendToBack();
                // Disposing and clearing the field lets the next ShowLabel create a fresh label.
                _lblShowDisabled.Dispose();
                _lblShowDisabled = null;
                this.Update();
            }
        }

        private void KeyDownGenerico(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (_AutoSelectNextControl)
                {
                    e.Handled = true;
                    // Enter is replaced by a Tab keystroke so focus follows the parent's tab
                    // order; marking it handled keeps the base box from acting on Enter.
                    SendKeys.Send("{TAB}");
                }
            }
        }

        private void KeyPressNormal(object sender, KeyPressEventArgs e)
        {
            // The Enter character is dropped even when AutoSelectNextControl is false, so it never
            // reaches the masked input.
            if (e.KeyChar == Convert.ToChar(Keys.Enter))
            {
                e.Handled = true;
            }
        }

        #endregion
        #region "Leftovers"

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components is created in InitializeComponent and disposed only on the explicit
                // disposing path.
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        private System.ComponentModel.IContainer components = null;
        #endregion
    }
}
