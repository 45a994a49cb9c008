/*
 * Collects a list of changes that each pair a date range and a PDV with the model and serial
 * number of an ECF, then writes them into VDAPDV sales rows. The user types or searches an ECF
 * code and a PDV code; the lookups fill the read-only description fields. Adicionar validates the
 * form and appends one entry to both listaAlteracoes and the ListView, in the same order.
 * Confirmar turns each entry into one UPDATE statement and runs them in sequence, showing
 * progress. It then clears the form and the list. Pressing Enter moves focus from field to field,
 * and each lookup moves focus on to the next step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Draberix.Solus.Entity.Entities;
using Draberix.Models;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Entity;

namespace Draberix.Solus.EFD.PisCofins.UI.Controls
{
    public partial class ucDeterminaEcf : UserControl
    {
        /// <summary>
        /// Pending changes, kept in the same order as the rows of lstAlteracoes so that one index
        /// addresses both.
        /// </summary>
        List<ralmefenAlteracaoEcf> listaAlteracoes = new List<ralmefenAlteracaoEcf>();
        /// <summary>
        /// UPDATE statements built by Confirmar. They are cleared at the end of every run and by
        /// removeTodos, so the list is empty when a run starts and sqls[i] comes from
        /// listaAlteracoes[i].
        /// </summary>
        List<string> sqls = new List<string>();

        public ucDeterminaEcf()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds every statement first, then runs them one by one. Success advances the bar;
        /// failure shows the entry's data and asks whether to continue. After the loop, whether it
        /// finished or stopped, the list and the form are reset.
        /// </summary>
        private void Confirmar()
        {
            if (listaAlteracoes.Count > 0)
            {
                foreach (ralmefenAlteracaoEcf ralmefen in listaAlteracoes)
                {
                    sqls.Add(montaSqls(ralmefen));
                }

                if (sqls.Count > 0)
                {
                    setProgress();

                    for (int indice = 0; indice < sqls.Count; indice++)
                    {
                        string sql = sqls[indice];

                        if (atualizaBanco(sql))
                        {
                            prgProgresso.PerformStep();
                            lblStatus.Text = prgProgresso.Value.ToString() + " / " + sqls.Count.ToString();
                        }
                        else
                        {
                            // The failing statement's index is reused to read the entry's data,
                            // which relies on sqls and listaAlteracoes sharing indices.
                            int i = indice;
                            string dataDe = listaAlteracoes[i].dtDe.ToDateString() + ";";
                            string dataAte = listaAlteracoes[i].dtAte.ToDateString() + ";";
                            string codEcf = listaAlteracoes[i].idEcf.ToString() + ";";
                            string numSerie = listaAlteracoes[i].numSerie + ";";
                            string marca = listaAlteracoes[i].marca + ";";
                            string modelo = listaAlteracoes[i].modelo + ";";

                            string info = " Erro ao atualizar as vendas com as seguintes informações: \n"+
                            " - Data Inicial : " + dataDe + " \n" +
                            " - Data Final : " + dataAte + " \n" +
                            " - Cód. ECF : " + codEcf + " \n"+
                            " - Núm. Série : " + numSerie + " \n"+
                            " - Marca : " + marca + " \n" +
                            " - Modelo : " + modelo;

                            // Answering no leaves the remaining statements unexecuted.
                            if (!Dialog.Msg.Question(info + "\n Deseja continuar?")) { break; }

                        }
                    }

                    Dialog.Msg.Information("Atualização concluída");
                    sqls.Clear();
                    limpaCampos();
                    removeTodos();
                }
            }
            else
            {
                Dialog.Msg.Information("Não foi informado nenhum período.");
            }
        }

        /// <summary>
        /// Returns true when anything is missing or wrong, after showing one message. Missing ECF
        /// or PDV codes are listed under "Falta Preencher" and a reversed date range under "Erro de
        /// Preenchimento". Focus goes to the first problem field in the order dates, ECF, PDV. An
        /// empty text or "0" counts as missing.
        /// </summary>
        private Boolean FaltaPreencher()
        {
            string campos = "";
            string faltaPreencher = "";
            string erroPreencher = "";

            // Reads the pickers' displayed short-format text, so time-of-day parts of Value play
            // no part in the comparison.
            DateTime dtIni = Convert.ToDateTime(dtDe.Text);
            DateTime dtFin = Convert.ToDateTime(dtPara.Text);

            if (dtIni > dtFin)
            {
                if (faltaPreencher == "" && erroPreencher == "") { dtDe.Select(); }
                faltaPreencher += "\n - A data inicial não pode ser maior que a data final.";
            }

            if (txtIdEcf.Text.Equals("") || txtIdEcf.Text.Equals("0"))
            {
                if (faltaPreencher == "" && erroPreencher == "") { txtIdEcf.Select(); }
                erroPreencher += "\n - ECF.";
            }

            if (txtIdPdv.Text.Equals("") || txtIdPdv.Text.Equals("0"))
            {
                if (faltaPreencher == "" && erroPreencher == "") { txtIdPdv.Select(); }
                erroPreencher += "\n - PDV.";
            }

            if (!erroPreencher.Equals("")) { campos += "Falta Preencher: " + erroPreencher + "\n \n"; }

            if (!faltaPreencher.Equals("")) { campos += "Erro de Preenchimento: " + faltaPreencher; }

            if (!campos.Equals("")) { Draberix.Dialog.Msg.Information(campos); }

            return (campos != "");
        }

        /// <summary>
        /// A code of 0 opens the advanced search instead. Only ECFs with INATIVO = "N" are found.
        /// On success the description fields are filled and focus moves to the PDV code; on failure
        /// the code is cleared.
        /// </summary>
        private void pesquisaEcf()
        {
            int codEcf = txtIdEcf.AsInt;

            if (codEcf == 0) { pesquisaAvancadaEcf(); return; }

            CDECFS objEcf = Globals.DBSOLUS.Tables.CDECFS.FirstOrDefault(e => e.IDECF == codEcf && e.INATIVO == "N");

            if (objEcf != null)
            {
                // The code is written before the description fields because txtIdEcf_TextChanged
                // clears those fields whenever the code text changes.
                txtIdEcf.Text = objEcf.IDECF.ToString();

                if (!string.IsNullOrEmpty(objEcf.MARCA)) { txtMarca.Text = objEcf.MARCA.ToString(); }

                if (!string.IsNullOrEmpty(objEcf.MODELO)) { txtModelo.Text = objEcf.MODELO.ToString(); }

                if (!string.IsNullOrEmpty(objEcf.NUMSERIE)) { txtNumSerie.Text = objEcf.NUMSERIE.ToString(); }

                txtIdPdv.Select();
            }
            else
            {
                Dialog.Msg.Information("ECF não encontrado!");
                txtIdEcf.Text = "";
            }
        }

        /// <summary>
        /// The chosen row's ID is written into txtIdEcf, and pesquisaEcf then resolves it into the
        /// description fields.
        /// </summary>
        private void pesquisaAvancadaEcf()
        {
            Draberix.Forms.AdvancedQuery adv = new Draberix.Forms.AdvancedQuery(Globals.db, this.Name, "PesquisaECF");
            adv.Table = "CDECFS";
            adv.Sql = "SELECT IDECF, MARCA, MODELO, NUMSERIE, NUMECF, INATIVO FROM CDECFS";
            // Restricts the list to active ECFs, matching the INATIVO filter used in pesquisaEcf.
            adv.AditionalFilter = " INATIVO = 'N' ";
            adv.AddColumn("Id ECF", "IDECF", 90, HorizontalAlignment.Right);
            adv.AddColumn("Marca", "MARCA", 120);
            adv.AddColumn("Modelo", "MODELO", 240);
            adv.AddColumn("Núm. ECF", "NUMECF", 240);
            adv.AddColumn("Núm. Série", "NUMSERIE", 120);
            adv.AddColumn("Inativo", "INATIVO", 120);
            if (adv.Confirmed())
            {
                this.Update();
                txtIdEcf.Text = (adv.ID != null ? adv.ID.ToString() : "");
                pesquisaEcf();
            }
        }

        /// <summary>
        /// Same flow as pesquisaEcf, for PARAM_PDV, with no active filter. On success focus moves
        /// to the Adicionar button.
        /// </summary>
        private void pesquisaPdv()
        {
            int codPdv = txtIdPdv.AsInt;

            if (codPdv == 0) { pesquisaAvancadaPdv(); return; }

            PARAM_PDV objPdv = Globals.DBSOLUS.Tables.PARAM_PDV.FirstOrDefault(p => p.PDV == codPdv);

            if (objPdv != null)
            {
                txtIdPdv.Text = objPdv.PDV.ToString();
                txtPdv.Text = objPdv.DESCRICAO;

                btnAdicionar.Select();
            }
            else
            {
                Dialog.Msg.Information("PDV não encontrado!");
                txtIdPdv.Text = "";
            }
        }

        private void pesquisaAvancadaPdv()
        {
            Draberix.Forms.AdvancedQuery adv = new Draberix.Forms.AdvancedQuery(Globals.db, this.Name, "Pesquisa PDV");
            adv.Table = "PARAM_PDV";
            adv.Sql = "SELECT PDV, INSTAL_IMPRESSAO, INSTAL_IMPRESSAO_NF, INSTAL_GAVETA, INSTAL_LEITOR, INSTAL_TEF, INSTAL_BALANCA FROM PARAM_PDV";
            adv.AddColumn("Cód. PDV", "PDV", 90, HorizontalAlignment.Right);
            adv.AddColumn("Impressora", "INSTAL_IMPRESSAO", 90);
            adv.AddColumn("Dual", "INSTAL_IMPRESSAO_NF", 90);
            adv.AddColumn("Gaveta", "INSTAL_GAVETA", 90);
            adv.AddColumn("Leitor", "INSTAL_LEITOR", 90);
            adv.AddColumn("TEF", "INSTAL_TEF", 90);
            adv.AddColumn("Balança", "INSTAL_BALANCA", 90);
            if (adv.Confirmed())
            {
                this.Update();
                txtIdPdv.Text = (adv.ID != null ? adv.ID.ToString() : "");
                pesquisaPdv();
            }
        }

        /// <summary>
        /// Only the model and serial number are written; brand and ECF code are for display.
        /// Example: model "X", serial "A'1" and PDV 3 give UPDATE VDAPDV SET MODELOECF = 'X',
        /// NUMSERIEECF = 'A''1' WHERE DTMOVTO BETWEEN '&lt;dtDe&gt;' AND '&lt;dtAte&gt;' AND CODPDV
        /// = 3 AND TIPO = 1 AND CODMOVIMENTO = 100.
        /// </summary>
        private String montaSqls(ralmefenAlteracaoEcf ralmefen)
        {
            String sql = "";
            String SET = " UPDATE VDAPDV SET MODELOECF = '" + escapaSql(ralmefen.modelo) + "', NUMSERIEECF = '" + escapaSql(ralmefen.numSerie) + "'";
            String where = " WHERE DTMOVTO BETWEEN '" + ralmefen.dtDe.ToDateString() + "' AND '" + ralmefen.dtAte.ToDateString() + "'";
            where += " AND CODPDV = " + ralmefen.idPdv.ToString() + " AND TIPO = 1  AND CODMOVIMENTO = 100";
            sql += SET + where;

            return sql;
        }

        /// <summary>
        /// Null becomes an empty string, and each quote is doubled so the value stays inside its
        /// SQL literal: O'B becomes O''B.
        /// </summary>
        private static String escapaSql(String valor)
        {
            return (valor ?? "").Replace("'", "''");
        }

        /// <summary>
        /// A false result is treated by Confirmar as a failed statement.
        /// </summary>
        private bool atualizaBanco(string sql)
        {
            return Globals.db.ToModify(sql);
        }

        /// <summary>
        /// The entry and its ListView row are appended together. This keeps indices aligned for
        /// remove, and the row's columns follow the designer order De, Até, PDV, Código, Núm.
        /// Série, Marca, Modelo.
        /// </summary>
        private void adicionaEcf()
        {
            if (FaltaPreencher()) { return; }

            ralmefenAlteracaoEcf ralmefen = new ralmefenAlteracaoEcf();

            ralmefen.dtDe = Convert.ToDateTime(dtDe.Text);
            ralmefen.dtAte = Convert.ToDateTime(dtPara.Text);
            ralmefen.idEcf = txtIdEcf.AsInt;
            ralmefen.numSerie = txtNumSerie.Text;
            ralmefen.marca = txtMarca.Text;
            ralmefen.modelo = txtModelo.Text;
            ralmefen.idPdv = txtIdPdv.AsInt;

            listaAlteracoes.Add(ralmefen);

            ListViewItem item = new ListViewItem(new string[] { ralmefen.dtDe.ToDateString(), ralmefen.dtAte.ToDateString(), ralmefen.idPdv.ToString(), ralmefen.idEcf.ToString(), ralmefen.numSerie, ralmefen.marca, ralmefen.modelo });
            lstAlteracoes.Items.Add(item);
            lstAlteracoes.EnsureVisible(lstAlteracoes.Items.Count - 1);

            limpaCampos();
            dtDe.Select();

            // Set after limpaCampos, which would otherwise leave "0 / 0".
            lblStatus.Text = "0 / " + lstAlteracoes.Items.Count.ToString();
        }

        /// <summary>
        /// The index comes from the ListView and is applied to both lists, which relies on their
        /// shared order.
        /// </summary>
        private void remove(int index)
        {
            listaAlteracoes.RemoveAt(index);
            lstAlteracoes.Items.RemoveAt(index);
            lblStatus.Text = "0 / " + lstAlteracoes.Items.Count.ToString();
        }

        private void removeTodos()
        {
            listaAlteracoes.Clear();
            lstAlteracoes.Items.Clear();
            sqls.Clear();
            lblStatus.Text = "0 / " + lstAlteracoes.Items.Count.ToString();
        }

        /// <summary>
        /// Also resets the status and the progress bar, so the next run starts from zero.
        /// </summary>
        private void limpaCampos()
        {
            txtIdEcf.Text = "";
            txtMarca.Text = "";
            txtModelo.Text = "";
            txtNumSerie.Text = "";
            txtIdPdv.Text = "";
            txtPdv.Text = "";
            lblStatus.Text = "0 / 0";
            prgProgresso.Value = 0;
        }

        /// <summary>
        /// One step per statement. Failed statements do not step, so with 3 statements and one
        /// failure the run ends at 2 / 3.
        /// </summary>
        private void setProgress()
        {
            prgProgresso.Minimum = 0;
            prgProgresso.Maximum = sqls.Count;
            prgProgresso.Step = 1;
            lblStatus.Text = "0 / " + sqls.Count.ToString();
        }

        /// <summary>
        /// Clears the previous lookup's description fields as soon as the code is edited.
        /// </summary>
        private void txtIdEcf_TextChanged(object sender, EventArgs e)
        {
            txtMarca.Text = "";
            txtModelo.Text = "";
            txtNumSerie.Text = "";
        }

        private void txtIdEcf_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                pesquisaEcf();
            }
        }

        /// <summary>
        /// An empty or zero code is skipped so that leaving the field does not open the advanced
        /// search; Enter, by contrast, always triggers the lookup.
        /// </summary>
        private void txtIdEcf_Leave(object sender, EventArgs e)
        {
            if (!txtIdEcf.Text.Equals("") && !txtIdEcf.Text.Equals("0"))
            {
                pesquisaEcf();
            }
        }

        private void btnPesqEcf_Click(object sender, EventArgs e)
        {
            pesquisaAvancadaEcf();
        }

        private void btnAdicionar_Click(object sender, EventArgs e)
        {
            adicionaEcf();
        }

        private void btnConfirma_Click(object sender, EventArgs e)
        {
            Confirmar();
        }

        /// <summary>
        /// Reached only with a selection, because ctMenuLista_Opening disables this item otherwise.
        /// MultiSelect is off, so index 0 is the only selected row.
        /// </summary>
        private void removerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            remove(lstAlteracoes.SelectedIndices[0]);
        }

        private void removerTodosToolStripMenuItem_Click(object sender, EventArgs e)
        {
            removeTodos();
        }

        /// <summary>
        /// Recomputes both items' enabled state each time the menu opens, from the current row
        /// count and selection.
        /// </summary>
        private void ctMenuLista_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (lstAlteracoes.Items.Count > 0) { removerTodosToolStripMenuItem.Enabled = true; } else { removerTodosToolStripMenuItem.Enabled = false; }

            if (lstAlteracoes.SelectedItems.Count > 0) { removerToolStripMenuItem.Enabled = true; } else { removerToolStripMenuItem.Enabled = false; }
        }

        /// <summary>
        /// Enter moves focus from the start date to the end date, then to the ECF code. From there
        /// the lookups carry focus on to the PDV code and Adicionar.
        /// </summary>
        private void dtPara_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return) { txtIdEcf.Select(); }
        }

        private void dtDe_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return) { dtPara.Select(); }
        }

        private void lstAlteracoes_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Delete)
            {
                if (lstAlteracoes.SelectedItems.Count > 0) { remove(lstAlteracoes.SelectedIndices[0]); }
            }
        }

        private void txtIdPdv_TextChanged(object sender, EventArgs e)
        {
            txtPdv.Text = "";
        }

        private void txtIdPdv_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                pesquisaPdv();
            }
        }

        private void txtIdPdv_Leave(object sender, EventArgs e)
        {
            if (!txtIdPdv.Text.Equals("") && !txtIdPdv.Text.Equals("0"))
            {
                pesquisaPdv();
            }
        }

        private void btnPesqPdv_Click(object sender, EventArgs e)
        {
            pesquisaAvancadaPdv();
        }
    }
}
