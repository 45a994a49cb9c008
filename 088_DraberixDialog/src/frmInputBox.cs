/*
 * Dialog form that shows a prompt label and a text box preset to a default value; ToConfirm copies
 * the box's text into InputText before the base confirmation runs, so InputText stays null until
 * then.
 */
using System;
using System.Windows.Forms;

namespace Draberix.Dialog
{
    public partial class frmInputBox : Draberix.Models.mdlBaseDialog
    {
        private string _InputText;
        private frmInputBox()
        {
            InitializeComponent();
        }

        public frmInputBox(string aPrompt, string aText, string aDefaultValue)
        {
            InitializeComponent();
            this.lblPropmpt.Text = aPrompt;
            this.Text = aText;
            this.txtText.Text = aDefaultValue;
        }

        override public void ToConfirm()
        {
            _InputText = this.txtText.Text;
            base.ToConfirm();
        }

        public string InputText
        {
            get { return _InputText; }
            set { _InputText = value; }
        }

        private void frmInputBox_Load(object sender, EventArgs e)
        {
            // Selecting the preset text lets typing replace the default at once.
            this.txtText.SelectAll();
        }


    }
}
