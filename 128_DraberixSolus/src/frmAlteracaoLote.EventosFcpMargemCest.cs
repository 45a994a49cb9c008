/*
 * Handlers of frmAlteracaoLote for the FCP, FCP-ST, gross-margin and CEST controls. Each check box
 * hands itself to HabilitaControles. Enter on the margin check box moves to its text box when that
 * box is enabled. PesquisaCest looks up the CEST code on Enter, or on leaving the box when it is
 * not empty.
 */
using System;
using System.Windows.Forms;

namespace Draberix.Solus
{
    // Event handlers the designer wires whose bodies were not among the files, written as their siblings are.
    public partial class frmAlteracaoLote
    {
        private void chkFCP_CheckedChanged(object sender, EventArgs e)
        {
            HabilitaControles(chkFCP);
        }

        private void chkFCPST_CheckedChanged(object sender, EventArgs e)
        {
            HabilitaControles(chkFCPST);
        }

        private void cbMargemBruta_CheckedChanged(object sender, EventArgs e)
        {
            HabilitaControles(cbMargemBruta);
        }

        private void cbMargemBruta_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && txtMargemBruta.Enabled)
                txtMargemBruta.Select();
        }

        private void txtCodCest_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter searches even when the box is empty, unlike Leave.
            if (e.KeyCode != Keys.Return)
                return;
            PesquisaCest(txtCodCest.Text);
        }

        private void txtCodCest_Leave(object sender, EventArgs e)
        {
            if (txtCodCest.Text != "")
                PesquisaCest(txtCodCest.Text);
        }
    }
}
