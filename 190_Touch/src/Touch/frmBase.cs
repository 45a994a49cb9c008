using System.Drawing;
using System.Windows.Forms;

namespace Touch
{
    // Base das telas do Touch.
    public class frmBase : Form
    {
        public frmBase()
        {
            StartPosition = FormStartPosition.CenterScreen;
        }
    }

    // Base dos diálogos: o conteúdo fica no painel central.
    public class frmDialog : frmBase
    {
        protected Panel pnlCentral = new Panel();

        public frmDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            pnlCentral.BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(pnlCentral);
        }
    }
}
