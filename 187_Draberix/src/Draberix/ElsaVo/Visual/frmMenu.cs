/*
 * Acts as the main menu of a mobile top-up screen: it shows one of five user controls at a time in
 * the lower panel of the split container. Each click handler and each key choice follows the same
 * order: first `limparSplitPanel` takes out whatever screen is shown, then a new instance is
 * created and added to `Panel2`. Keyboard choice works through a single entry point. Four of the
 * option buttons send focus back to `btnCargaTabelas` when they are entered, so key presses reach
 * its `KeyDown` handler and then `verificaOpcao`.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Data.SqlClient;
using Draberix.Framework.Core;
using Draberix.Framework.Data;

namespace Draberix.ElsaVo.Visual
{
    public partial class frmMenu :Form
    {
        /// <summary>
        /// Each field keeps the latest instance of its screen so `limparSplitPanel` can remove it
        /// later. A new instance replaces the field on every selection, so a screen never comes
        /// back with its earlier state.
        /// </summary>
        private ucCargaDeProdutos ucCargaDeProdutos;
        private ucRecargaOnline ucRecargaOnline;
        private ucRecargaPin ucRecargaPin;
        private ucListaPendencias ucListaPendencias;
        private ucListarProdutos ucListarProdutos;

        public frmMenu()
        {
            InitializeComponent();
        }
        private void btnListarProdutos_Click(object sender, EventArgs e)
        {
            limparSplitPanel();
            ucListarProdutos = new ucListarProdutos();
            splitContainer1.Panel2.Controls.Add(ucListarProdutos);
        }

        /// <summary>
        /// `Enter` runs when this button gets focus. Moving focus back keeps keyboard input on
        /// `btnCargaTabelas`, the only control here with a key handler.
        /// </summary>
        private void btnListarProdutos_Enter(object sender, EventArgs e)
        {
            voltarFoco();
        }

        /// <summary>
        /// The panel is cleared before the key is checked. A key that `verificaOpcao` does not
        /// match, such as A, therefore leaves the lower panel empty.
        /// </summary>
        private void btnCargaTabelas_KeyDown(object sender, KeyEventArgs e)
        {
            limparSplitPanel();

            verificaOpcao(e);
        }

        /// <summary>
        /// Clearing first matters because the five screens share `Panel2`; without it a new screen
        /// would be added next to the old one.
        /// </summary>
        private void btnCargaTabelas_Click(object sender, EventArgs e)
        {
            limparSplitPanel();
            ucCargaDeProdutos = new ucCargaDeProdutos();
            splitContainer1.Panel2.Controls.Add(ucCargaDeProdutos);
        }

        private void btnRecargaPIN_Enter(object sender, EventArgs e)
        {
            voltarFoco();
        }

        private void btnRecargaPIN_Click(object sender, EventArgs e)
        {
            limparSplitPanel();
            ucRecargaPin = new ucRecargaPin();
            splitContainer1.Panel2.Controls.Add(ucRecargaPin);
        }

        private void btnRecargaOnline_Enter(object sender, EventArgs e)
        {
            voltarFoco();
        }

        private void btnRecargaOnline_Click(object sender, EventArgs e)
        {
            limparSplitPanel();
            ucRecargaOnline = new ucRecargaOnline();
            splitContainer1.Panel2.Controls.Add(ucRecargaOnline);
        }

        private void btnListaPendencias_Enter(object sender, EventArgs e)
        {
            voltarFoco();
        }

        private void btnListaPendencias_Click(object sender, EventArgs e)
        {
            limparSplitPanel();
            ucListaPendencias = new ucListaPendencias();
            splitContainer1.Panel2.Controls.Add(ucListaPendencias);
        }

        /// <summary>
        /// Clears the panel before closing, the same as the Escape key.
        /// </summary>
        private void btnSair_Click(object sender, EventArgs e)
        {
            limparSplitPanel();
            Close();
        }
        /// <summary>
        /// Top-row digits and numeric-keypad digits lead to the same screen: D3 and NumPad3 both
        /// show `ucRecargaPin`. The numbers match the button labels 1 to 5. This method relies on
        /// the caller having already cleared the panel.
        /// </summary>
        private void verificaOpcao(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.D1:
                    ucCargaDeProdutos = new ucCargaDeProdutos();
                    splitContainer1.Panel2.Controls.Add(ucCargaDeProdutos);
                    break;
                case Keys.NumPad1:
                    ucCargaDeProdutos = new ucCargaDeProdutos();
                    splitContainer1.Panel2.Controls.Add(ucCargaDeProdutos);
                    break;
                case Keys.D2:
                    ucListarProdutos = new ucListarProdutos();
                    splitContainer1.Panel2.Controls.Add(ucListarProdutos);
                    break;
                case Keys.NumPad2:
                    ucListarProdutos = new ucListarProdutos();
                    splitContainer1.Panel2.Controls.Add(ucListarProdutos);
                    break;
                case Keys.D3:
                    ucRecargaPin = new ucRecargaPin();
                    splitContainer1.Panel2.Controls.Add(ucRecargaPin);
                    break;
                case Keys.NumPad3:
                    ucRecargaPin = new ucRecargaPin();
                    splitContainer1.Panel2.Controls.Add(ucRecargaPin);
                    break;
                case Keys.D4:
                    ucRecargaOnline = new ucRecargaOnline();
                    splitContainer1.Panel2.Controls.Add(ucRecargaOnline);
                    break;
                case Keys.NumPad4:
                    ucRecargaOnline = new ucRecargaOnline();
                    splitContainer1.Panel2.Controls.Add(ucRecargaOnline);
                    break;
                case Keys.D5:
                    ucListaPendencias = new ucListaPendencias();
                    splitContainer1.Panel2.Controls.Add(ucListaPendencias);
                    break;
                case Keys.NumPad5:
                    ucListaPendencias = new ucListaPendencias();
                    splitContainer1.Panel2.Controls.Add(ucListaPendencias);
                    break;
                case Keys.Escape:
                    limparSplitPanel();
                    Close();
                    break;
            }
        }

        /// <summary>
        /// Removes all five screens without checking which one is shown, so at most one screen
        /// stays in `Panel2`. The fields still point to the removed instances until the next
        /// selection replaces them.
        /// </summary>
        private void limparSplitPanel()
        {
            splitContainer1.Panel2.Controls.Remove(ucCargaDeProdutos);
            splitContainer1.Panel2.Controls.Remove(ucRecargaPin);
            splitContainer1.Panel2.Controls.Remove(ucRecargaOnline);
            splitContainer1.Panel2.Controls.Remove(ucListaPendencias);
            splitContainer1.Panel2.Controls.Remove(ucListarProdutos);
        }

        /// <summary>
        /// Used by the `Enter` handlers so that focus, and with it key handling, comes back to
        /// `btnCargaTabelas`.
        /// </summary>
        private void voltarFoco()
        {
            btnCargaTabelas.Focus();
        }
    }
}
