/*
 * Lets the user pick a date, fetch the pending items for it into a read-only grid, pick one row
 * and send either a confirmation or a cancellation for it. Controls are enabled one step at a time
 * by keyboard handlers. Enter in the date box moves to the query button, a non-empty result
 * enables the grid, Enter or a click on a row enables the option list, and choosing item 2 or 3
 * enables the send button. Escape at each step goes back one stage. The business object made by a
 * query is kept in a field and reused by the send, so sending needs a query to have run first.
 */
using Draberix.ElsaVo.Business;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xaml;
using System.Xml.Serialization;
using Draberix.Framework.Data;
using Draberix.ElsaVo.Visual;
using System.Xml.Linq;

namespace Draberix.ElsaVo.Visual
{
    public partial class ucListaPendencias : UserControl
    {
        /// <summary>
        /// Replaced by each query and then used by enviarOpcao for the send and the reload; it
        /// stays null until the first query.
        /// </summary>
        clsRetornoCargaTabelas clsBusiness;
        /// <summary>
        /// The list last bound to the grid; null when the fetch or parse gave none.
        /// </summary>
        List<listaPendencias> lst;
        List<clsOperadoras> lstOperadoras;

        /// <summary>
        /// Everything after the date box starts disabled, so the only way in is entering a date and
        /// querying.
        /// </summary>
        public ucListaPendencias()
        {
            InitializeComponent();
            lbxOpcoesPendencias.Enabled = false;
            gridPendencias.Enabled = false;
            btnEnviarOpcaoPendencia.Enabled = false;
        }
        private void ucListaPendencias_Load(object sender, EventArgs e)
        {
            txtDataConsulta.Focus();
        }

        /// <summary>
        /// The date box, the grid and the option list all turn khaki on Enter and back to white on
        /// Leave, to mark where the keyboard focus is.
        /// </summary>
        private void txtDataConsulta_Enter(object sender, EventArgs e)
        {
            txtDataConsulta.BackColor = Color.Khaki;
        }

        private void txtDataConsulta_Leave(object sender, EventArgs e)
        {
            txtDataConsulta.BackColor = Color.White;
        }

        private void txtDataConsulta_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    // With the default '_' prompt and IncludePromptAndLiterals, an untouched mask
                    // reads exactly this string; a partly typed date gets past here and is caught
                    // by the parse in receberPendencias.
                    if (txtDataConsulta.Text == "__/__/____")
                    {
                        string msg = "NECESSÁRIO INFORMAR DATA NO FORMATO DD/MM/YYYY";
                        txtMsgPendencias.ForeColor = Color.Red;
                        txtMsgPendencias.Text = msg;
                        txtDataConsulta.Focus();
                        return;
                    }
                    else
                    {
                        btnConsultaPendencia.Enabled = true;
                        btnConsultaPendencia.Focus();
                        break;
                    }
                // Escape on an empty date closes the screen; on a typed date it only clears it, so
                // a second Escape closes.
                case Keys.Escape:
                    if (txtDataConsulta.Text == "__/__/____")
                    {
                        this.Parent.Controls.Remove(this);
                        return;
                    }
                    else
                    {
                        txtDataConsulta.Text = "";
                        break;
                    }
            }
        }

        private void gridPendencias_Enter(object sender, EventArgs e)
        {
            gridPendencias.DefaultCellStyle.BackColor = Color.Khaki;
        }
        private void gridPendencias_Leave(object sender, EventArgs e)
        {
            gridPendencias.DefaultCellStyle.BackColor = Color.White;
        }

        private void gridPendencias_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Escape drops the results and returns to a blank date box, the same state as
                // before any query.
                case Keys.Escape:
                    gridPendencias.Enabled = false;
                    gridPendencias.DataSource = null;
                    txtDataConsulta.Text = "";
                    txtMsgPendencias.Text = "";
                    txtDataConsulta.Focus();
                    return;
                // Enter opens the option list on item 0, the prompt item, so nothing can be sent
                // until the user moves to item 2 or 3.
                case Keys.Return:
                    lbxOpcoesPendencias.Enabled = true;
                    lbxOpcoesPendencias.Focus();
                    lbxOpcoesPendencias.SelectedIndex = 0;
                    break;
            }
        }

        /// <summary>
        /// Swallowing Enter on KeyDown stops the grid's own Enter handling from moving the
        /// selection down a row. The row the user picked then stays selected when KeyUp opens the
        /// option list and when enviarOpcao reads it.
        /// </summary>
        private void gridPendencias_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                e.Handled = true;
        }

        /// <summary>
        /// A mouse click on any cell does what Enter does on the grid.
        /// </summary>
        private void gridPendencias_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            lbxOpcoesPendencias.Enabled = true;
            lbxOpcoesPendencias.Focus();
            lbxOpcoesPendencias.SelectedIndex = 0;
        }

         private void btnConsultaPendencia_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    receberPendencias();
                    break;
                // Unlike Escape in the grid, this leaves the last results bound, only disabled.
                case Keys.Escape:
                    gridPendencias.Enabled = false;
                    txtDataConsulta.Text = "";
                    txtDataConsulta.Focus();
                    break;
            }
        }

         private void btnConsultaPendencia_Click(object sender, EventArgs e)
         {
             receberPendencias();
         }

        private void btnEnviarOpcaoPendencia_Click(object sender, EventArgs e)
        {
            // List items 0 and 1 are the prompt and a blank line and send nothing; item 2 sends 0
            // to confirm and item 3 sends 1 to cancel.
            switch (lbxOpcoesPendencias.SelectedIndex)
            {
                case 2:
                    enviarOpcao(0);
                    break;
                case 3:
                    enviarOpcao(1);
                    break;
            }
        }

        private void btnEnviarOpcaoPendencia_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Enter on the focused button raises its Click handler, which sends.
                case Keys.Return:
                    break;
                // Same as Escape in the option list: back to the grid with the option reset to the
                // prompt.
                case Keys.Escape:
                    lbxOpcoesPendencias.SelectedIndex = 0;
                    lbxOpcoesPendencias.Enabled = false;
                    gridPendencias.Focus();
                    txtMsgPendencias.Text = "SELECIONE A PENDÊNCIA";
                    break;
            }
        }

        private void lbxOpcoesPendencias_Enter(object sender, EventArgs e)
        {
            lbxOpcoesPendencias.BackColor = Color.Khaki;
            txtMsgPendencias.Text = "SELECIONE UMA OPÇÃO";
        }
        private void lbxOpcoesPendencias_Leave(object sender, EventArgs e)
        {
            lbxOpcoesPendencias.BackColor = Color.White;
        }

        private void lbxOpcoesPendencias_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    // Only the two real options enable the send button; Enter on the prompt or the
                    // blank item does nothing.
                    switch (lbxOpcoesPendencias.SelectedIndex)
                    {
                        case 2:
                            btnEnviarOpcaoPendencia.Enabled = true;
                            btnEnviarOpcaoPendencia.Focus();
                            break;
                        case 3:
                            btnEnviarOpcaoPendencia.Enabled = true;
                            btnEnviarOpcaoPendencia.Focus();
                            break;
                    }
                    break;
                    
                case Keys.Escape:
                    lbxOpcoesPendencias.SelectedIndex = 0;
                    lbxOpcoesPendencias.Enabled = false;
                    gridPendencias.Focus();
                    txtMsgPendencias.Text = "SELECIONE A PENDÊNCIA";
                    break;
            }
        }
        private void btnVoltar_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    // Escape on the back button removes this control from its parent, as a click
                    // does.
                    this.Parent.Controls.Remove(this);
                    return;
                // Enter on the focused button raises its Click handler, which closes the screen.
                case Keys.Return:
                    break;
            }
        }

        private void btnVoltar_Click(object sender, EventArgs e)
        {
           this.Parent.Controls.Remove(this);
        }

        /// <summary>
        /// Builds a new business object, blocks input, checks the date, fetches and parses the list
        /// and binds it. It then takes one of three outcomes by the list: null, empty or filled.
        /// Every way out, including an exception, calls blockInput(false) to match the
        /// blockInput(true) at the start.
        /// </summary>
        private void receberPendencias()
        {
            DateTime dtData;
            DatabaseConnection conn = new DatabaseConnection();
            string msgErro = "";

            clsBusiness = new clsRetornoCargaTabelas(conn, out msgErro);

            string msg = "";
            txtMsgPendencias.ForeColor = Color.Red;
            msg = "AGUARDE O RECEBIMENTO DA LISTA DE PENDÊNCIAS";
            txtMsgPendencias.Text = msg;
            txtMsgPendencias.Update();
            clsRetornoCargaTabelas.blockInput(true);

            // TryParse follows the current culture, so a date that the mask accepts but the
            // culture cannot read also lands here.
            if (!DateTime.TryParse(txtDataConsulta.Text, out dtData) )
            {
                txtMsgPendencias.ForeColor = Color.Red;
                msg = "NECESSÁRIO INFORMAR DATA NO FORMATO DD/MM/YYYY";
                txtMsgPendencias.Text = msg;
                btnEnviarOpcaoPendencia.Enabled = false;
                lbxOpcoesPendencias.Enabled = false;
                txtDataConsulta.Text = "";
                txtDataConsulta.Focus();
                gridPendencias.DataSource = null;
                clsRetornoCargaTabelas.blockInput(false);
                return;
            }

            try
            {
                lstOperadoras = clsBusiness.listaOperadoras();

                XmlDocument x = new XmlDocument();

                string msgErroXml;
                clsBusiness.ReceberXml_ListaPendencias(dtData,out x, out msgErroXml);

                lst = clsBusiness.preencheObjetoListaPendencias(x, out msgErro);
                // A provider message takes the place of the parse message.
                if (!string.IsNullOrEmpty(msgErroXml))
                    msgErro = msgErroXml;

                // formatarGrid looks columns up by name, so it must run after binding has created
                // them; no list (an error) creates none.
                gridPendencias.DataSource = lst;
                if (lst != null)
                    formatarGrid();
            }
            catch
            {
                // Input is unblocked before the exception goes on to the caller.
                clsRetornoCargaTabelas.blockInput(false);
                throw;
            }
            
            // No list is a provider or parse error (with a list, msgErro holds its status text): the grid stays disabled.
            if (lst == null)
            {
                txtMsgPendencias.Text = msgErro;
                clsRetornoCargaTabelas.blockInput(false);
            }
            else if (lst.Count == 0)
            {
                // An empty day resets to a blank date box and leaves the grid and the option list
                // disabled.
                txtMsgPendencias.ForeColor = Color.Red;
                msg = "NÃO EXISTEM PENDÊNCIAS NA DATA INFORMADA";
                txtDataConsulta.Text = "";
                txtDataConsulta.Focus();
                txtMsgPendencias.Text = msg;
                btnEnviarOpcaoPendencia.Enabled = false;
                lbxOpcoesPendencias.Enabled = false;
                gridPendencias.DataSource = null;
                gridPendencias.Enabled = false;
                txtDataConsulta.Focus();
                clsRetornoCargaTabelas.blockInput(false);
                return;
            }
            else
            {
                txtMsgPendencias.ForeColor = Color.Red;
                msg = "SELECIONE A PENDÊNCIA";
                txtMsgPendencias.Text = msg;
                // Only a non-empty list enables the grid, which is the gate to choosing an option.
                gridPendencias.Enabled = true;
                gridPendencias.Focus();
                clsRetornoCargaTabelas.blockInput(false);
            }
        }

        /// <summary>
        /// Sends the option for the selected row, codOpcao 0 to confirm or 1 to cancel, then on
        /// success persists it and reloads the list for the same date. Needs a selected row and a
        /// clsBusiness set by an earlier query.
        /// </summary>
        private void enviarOpcao(int codOpcao)
        {
            clsRetornoCargaTabelas.blockInput(true);
            txtMsgPendencias.ForeColor = Color.Red;
            txtMsgPendencias.Text = "PROCESSANDO . . .";
            txtMsgPendencias.Update();

            // Cells are read by position, index 2 for cod_online and index 6 for the version,
            // whether hidden or not. The column order of the bound item type therefore fixes which
            // values are read.
            string cod_online = gridPendencias.SelectedRows[0].Cells[2].Value.ToString();
            string msgErro;
            string msg;
            if (codOpcao == 0)
            {
                msg = "PENDÊNCIA CONFIRMADA COM SUCESSO";
            }
            else
            {
                msg = "PENDÊNCIA CANCELADA COM SUCESSO";
            }
            XmlDocument x = new XmlDocument();
            string msgErroEnvio;
            clsBusiness.recebeXml_ConfirmacaoRecarga(cod_online.ToInt32(), codOpcao, out x, out msgErroEnvio);

            string versao = "";
            versao = gridPendencias.SelectedRows[0].Cells[6].Value.ToString();

            clsBusiness.preencheObjetoConfirmacao(x, out msgErro);
            // As in the query, a send message takes the place of the parse message.
            if (!string.IsNullOrEmpty(msgErroEnvio))
                msgErro = msgErroEnvio;

            // Any message stops here, and nothing is persisted.
            if (msgErro != "")
            {
                txtMsgPendencias.ForeColor = Color.Red;
                txtMsgPendencias.Text = msgErro;
                clsRetornoCargaTabelas.blockInput(false);
            }
            else
            {
                // Persisting happens only after the exchange and its parse both came back without
                // a message, and it gets the version read from the row.
                clsBusiness.persistirConfirmacao(out msgErro,versao);

                if (msgErro != "")
                {
                    txtMsgPendencias.ForeColor = Color.Red;
                    txtMsgPendencias.Text = msgErro;
                    clsRetornoCargaTabelas.blockInput(false);
                }
                else
                {
                    txtMsgPendencias.Text = msg;
                    DateTime dtData = new DateTime();
                    // The box text was already parsed by the query; reading it again reloads the
                    // same day, so the grid shows what remains pending.
                    DateTime.TryParse(txtDataConsulta.Text, out dtData);

                    XmlDocument xr = new XmlDocument();

                    clsBusiness.ReceberXml_ListaPendencias(dtData, out xr, out msgErro);

                    lst = clsBusiness.preencheObjetoListaPendencias(xr, out msgErro);

                    gridPendencias.DataSource = lst;
                    if (lst != null)
                        formatarGrid();
                    gridPendencias.DataSource = lst;
                    clsRetornoCargaTabelas.blockInput(false);
                    btnEnviarOpcaoPendencia.Enabled = false;
                    btnVoltar.Focus();
                }
            }
        }


        /// <summary>
        /// Renames the eleven bound columns and hides six, leaving data, face, ddd, fone and
        /// operadora visible. A name not found among the columns would throw, so these names must
        /// match the properties of the bound item type. Hidden cells keep their values, which
        /// enviarOpcao reads by index.
        /// </summary>
        private void formatarGrid()
        {

            gridPendencias.Columns["versao"].HeaderText = "VERSÃO";
            gridPendencias.Columns["cod_online"].HeaderText = "COD. ONLINE";
            gridPendencias.Columns["compra"].HeaderText = "COD. COMPRA";
            gridPendencias.Columns["data"].HeaderText = "DATA";
            gridPendencias.Columns["face"].HeaderText = "PREÇO";
            gridPendencias.Columns["valor"].HeaderText = "VALOR";
            gridPendencias.Columns["nsu"].HeaderText = "NSU";
            gridPendencias.Columns["ddd"].HeaderText = "DDD";
            gridPendencias.Columns["fone"].HeaderText = "FONE";
            gridPendencias.Columns["loja"].HeaderText = "COD. LOJA";
            gridPendencias.Columns["operadora"].HeaderText = "OPERADORA";

            gridPendencias.Columns["versao"].Visible = false;
            gridPendencias.Columns["cod_online"].Visible = false;
            gridPendencias.Columns["compra"].Visible = false;
            gridPendencias.Columns["valor"].Visible = false;
            gridPendencias.Columns["nsu"].Visible = false;
            gridPendencias.Columns["loja"].Visible = false;
            gridPendencias.Update();
        }

    }
}
