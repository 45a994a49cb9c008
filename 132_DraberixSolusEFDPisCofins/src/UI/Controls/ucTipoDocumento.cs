/*
 * Lets the user queue changes for incoming invoice rows and then apply them to the database in one
 * run. Each change pairs a supplier and a date range with a new document type, a new grouping, or
 * both. The supplier, document type and grouping fields are filled by typing a code and pressing
 * Enter or leaving the field, or through a search dialog; a successful lookup shows the
 * description and moves focus on. addAlteracao validates the input through FaltaPreencher and
 * queues the change. Confirma turns each queued change into an UPDATE with montaSql, runs them in
 * order through atualizaBanco, advances the progress bar, and finally clears the fields and the
 * queue.
 */
using Draberix.Class;
using Draberix.Dialog;
using Draberix.Forms;
using Draberix.Functions;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using Draberix.Solus.EFD.PisCofins.Properties;

namespace Draberix.Solus.EFD.PisCofins.UI.Controls
{
    public partial class ucTipoDocumento : UserControl
    {
        /// <summary>
        /// Queued changes, kept in the same order as the rows of lstAlteracoes. removeAlteracao
        /// removes index i from both, and Confirma's error message relies on index i meaning the
        /// same change in each.
        /// </summary>
        List<ralmefenAlteracao> listaAlteracoes = new List<ralmefenAlteracao>();
        /// <summary>
        /// Statements built by Confirma, one per queued change, so sqls[i] belongs to
        /// listaAlteracoes[i]. It is cleared at the end of each run.
        /// </summary>
        List<string> sqls = new List<string>();

        public ucTipoDocumento()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs only when something is queued. All statements are built first, then the progress
        /// bar is sized to their count, then each one is executed in order. After the loop, whether
        /// it finished or the user stopped it, the message is shown and sqls, the fields and the
        /// queue are all cleared. Changes that were skipped are therefore dropped, not kept for
        /// another run.
        /// </summary>
        void Confirma()
        {
            if (listaAlteracoes.Count > 0)
            {
                foreach (ralmefenAlteracao ralmefen in listaAlteracoes)
                {
                    // One statement per change keeps sqls index-aligned with listaAlteracoes,
                    // which the failure branch below depends on.
                    sqls.Add(montaSql(ralmefen));
                }

                if (sqls.Count > 0)
                {
                    // setProgress reads sqls.Count, so it must run after the list is filled. For
                    // example, 3 queued changes give Maximum 3 and the label "0 / 3".
                    setProgress();

                    for (int i = 0; i < sqls.Count; i++)
                    {
                        string sql = sqls[i];
                        if (atualizaBanco(sql))
                        {
                            // Only successes advance the bar. With 3 statements where the second
                            // fails and the user continues, the bar ends at 2 and the label reads
                            // "2 / 3".
                            prgProgresso.PerformStep();
                            lblStatus.Text = prgProgresso.Value.ToString() + " / " + sqls.Count.ToString();
                        }
                        else
                        {
                            // Because sqls was built in queue order, i also locates the failed
                            // change in listaAlteracoes.
                            int index = i;
                            string ralmefenFor, ralmefenTipo, ralmefenDtDe, ralmefenDtAte, menssagem;

                            ralmefenFor = listaAlteracoes[index].idFornecedor.ToString() + " - " + listaAlteracoes[index].DescricaoFornecedor + ";";
                            ralmefenTipo = listaAlteracoes[index].idTipoDocumento + " - " + listaAlteracoes[index].DescricaoTipoDocumento + ";";
                            ralmefenDtDe = listaAlteracoes[index].dtDe.ToDateString() + ";";
                            ralmefenDtAte = listaAlteracoes[index].dtAte.ToDateString() + ";";

                            menssagem = " Erro ao atualizar as notas com as seguintes informações: \n" +
                                        " - Data Inicial : " + ralmefenDtDe + " \n" +
                                        " - Data Final : " + ralmefenDtAte + " \n" +
                                        " - Fornecedor : " + ralmefenFor + " \n" +
                                        " - Tipo de Documento : " + ralmefenTipo;

                            // Answering no leaves the loop, so the remaining statements are not
                            // executed.
                            if (!Msg.Question(menssagem + "\n Deseja continuar?")) break;
                        }
                    }
                    // Reached both after a full run and after the user stops early.
                    Msg.Information("Atualização concluída");
                    sqls.Clear();
                    limpaCampos();
                    removeTodasAlteracoes();
                }
            }
            else
            {
                Msg.Information("Não foi informado nenhum período.");
            }
        }

        /// <summary>
        /// Returns whatever Globals.db.ToModify reports. Confirma treats false as a failed
        /// statement and asks the user whether to continue.
        /// </summary>
        bool atualizaBanco(string sql)
        {
            return Globals.db.ToModify(sql);
        }

        /// <summary>
        /// Builds one UPDATE for a change. The document type is set only when its code is not
        /// empty or "0", and the grouping only when its id is above zero.
        /// </summary>
        string montaSql(ralmefenAlteracao ralmefen)
        {
            // These defaults stay in place unless their branches below run.
            int idTipoDoc = 0;
            string bloco = String.Empty;

            List<string> UpdateList = new List<string>();

            //Tipo de doc dado na alteração
            if (!String.IsNullOrEmpty(ralmefen.idTipoDocumento) && !ralmefen.idTipoDocumento.Equals("0"))
            {
                // The queued value is the document code (cod_doc_icms). It is looked up here to
                // get the numeric id that is written to id_fis_doc_icms.
                idTipoDoc = Globals.DBSOLUS.Tables.fis_doc_icms.FirstOrDefault(f => f.cod_doc_icms == ralmefen.idTipoDocumento).id_fis_doc_icms;
                UpdateList.Add(String.Format("id_fis_doc_icms = {0}", idTipoDoc));
            }

            //Carrega dados Bloco para atualização NFENTRADA
            if (ralmefen.idAgrupamento > 0)
            {
                // bloco_efd_pis_cofins is copied from the grouping row, so the NFENTRADA row gets
                // the grouping's block together with the grouping id.
                bloco = Globals.DBSOLUS.Tables.FIS_NF_AGRUPAMENTO.FirstOrDefault(f => f.id_nf_agrupamento == ralmefen.idAgrupamento).bloco_efd_pis_cofins;
                UpdateList.Add(String.Format("id_nf_agrupamento = {0}", ralmefen.idAgrupamento));
                // Single quotes are doubled so the value stays inside the quoted literal; for
                // example O'X becomes 'O''X'. A null bloco is written as an empty string.
                UpdateList.Add(String.Format("bloco_efd_pis_cofins = '{0}'", (bloco ?? String.Empty).Replace("'", "''")));        
            }

            string retorno = string.Empty;

            string sqlBase = " UPDATE NFENTRADA SET ";

            // Selects every NFENTRADA row of the supplier whose DTINCLUSAO is in the range, with
            // both ends included by BETWEEN. The dates are written with ToDateString.
            string sqlWhere = " WHERE CODFORN = " + ralmefen.idFornecedor.ToString() +
                              " AND DTINCLUSAO BETWEEN '" + ralmefen.dtDe.ToDateString() + "' AND '" + ralmefen.dtAte.ToDateString() + "'";

            if (UpdateList.Count > 0)
            {
                int Iterator = 0;

                //Monta Sql de atualização
                UpdateList.ForEach((Set) =>
                {
                    // Iterator is above zero for every item after the first, so the separator goes
                    // only between items. With a type and a grouping the result is
                    // "id_fis_doc_icms = 5, id_nf_agrupamento = 2, bloco_efd_pis_cofins = '...'".
                    if (Iterator > 0 && Iterator < UpdateList.Count)
                        sqlBase += ", ";

                    sqlBase += Set;

                    Iterator++;
                });

                retorno += sqlBase + sqlWhere;

                return retorno;
            }
            else
            {
                // With neither field set there is nothing to assign, so an empty string is
                // returned. FaltaPreencher requires the type or the grouping before a change can
                // be queued.
                return String.Empty;
            }
        }

        /// <summary>
        /// Sizes the bar to one step per statement, so its Value always equals the number of
        /// statements that succeeded so far.
        /// </summary>
        void setProgress()
        {
            prgProgresso.Minimum = 0;
            prgProgresso.Maximum = sqls.Count;
            prgProgresso.Step = 1;
            lblStatus.Text = "0 / " + sqls.Count.ToString();
        }

        /// <summary>
        /// Returns true when something is missing or wrong, after showing a single message that
        /// lists every problem, missing items first and wrong ones after. Focus goes only to the
        /// first offending field, because each Select runs only while both texts are still empty.
        /// </summary>
        bool FaltaPreencher()
        {
            string faltaPreencher = "";
            string dadosErrados = "";
            string dadosFaltando = "";

            // Parses the pickers' displayed Short-format text, so the values carry no time of day.
            DateTime dataInicial = Convert.ToDateTime(dtDe.Text);
            DateTime dataFinal = Convert.ToDateTime(dtPara.Text);

            // Equal start and end dates are accepted; only a start later than the end is rejected.
            if (dataInicial > dataFinal)
            {
                if (dadosErrados == "" && dadosFaltando == "") dtDe.Select();
                dadosErrados += "\n - A data inicial não pode ser maior que a data final.";
            }

            if (txtIdFornecedor.Text.Equals("") || txtIdFornecedor.Text.Equals("0"))
            {
                if (dadosErrados == "" && dadosFaltando == "") txtIdFornecedor.Select();
                dadosFaltando += "\n - Fornecedor.";
            }

            // Either the document type or the grouping is enough. The error appears only when both
            // fields are blank or "0".
            if ((txtIdTipoDoc.Text.Equals("") || txtIdTipoDoc.Text.Equals("0")) &&
                (txtIdAgrupamento.Text.Equals("") || txtIdAgrupamento.Text.Equals("0")))
            {
                if (dadosErrados == "" && dadosFaltando == "")
                {
                    if (txtIdTipoDoc.Text.Equals("") || txtIdTipoDoc.Text.Equals("0")) txtIdTipoDoc.Select();
                    // When both conditions hold, this Select runs last, so the grouping field ends
                    // up with focus.
                    if (txtIdAgrupamento.Text.Equals("") || txtIdAgrupamento.Text.Equals("0")) txtIdAgrupamento.Select();
                }
                dadosFaltando += "\n - É necessário que Tipo do Documento ou Agrupamento esteja preenchido.";
            }

            if (!dadosFaltando.Equals(""))
            {
                faltaPreencher += "Falta Preencher: " + dadosFaltando + "\n \n";
            }
            if (!dadosErrados.Equals(""))
            {
                faltaPreencher += "Erro de Preenchimento: " + dadosErrados;
            }

            if (!faltaPreencher.Equals(""))
            {
                Msg.Information(faltaPreencher);
            }

            return (faltaPreencher != "");
        }

        #region Pesquisas

        /// <summary>
        /// Opens a search over suppliers filtered to INATIVO = 'N'. On confirm, the chosen id goes
        /// into the code field and pesquisaFornecedor validates it and fills in the name.
        /// </summary>
        void pesquisaAvancadaFornecedor()
        {
            string codFornecedor = txtIdFornecedor.Text;
            AdvancedQuery advancedQuery = new AdvancedQuery(Globals.db, this.Name, "PesquisaFornecedor");
            advancedQuery.Table = "CDFORNECEDOR";
            advancedQuery.Sql = "SELECT CODFORN, RAZAOSOCIAL, CNPJ, FANTASIA FROM CDFORNECEDOR";
            advancedQuery.AditionalFilter = " INATIVO = 'N' ";
            advancedQuery.AddColumn("Código", "CODFORN", 40, HorizontalAlignment.Right);
            advancedQuery.AddColumn("Razão Social", "RAZAOSOCIAL", 300, HorizontalAlignment.Left);
            advancedQuery.AddColumn("CNPJ", "CNPJ", 100, HorizontalAlignment.Left);
            advancedQuery.AddColumn("Fantasia", "FANTASIA", 300, HorizontalAlignment.Left);
            if (advancedQuery.Confirmed())
            {
                // Repaints the control before the lookup runs.
                this.Update();
                // A null ID leaves the field empty, so pesquisaFornecedor opens the search again.
                txtIdFornecedor.Text = advancedQuery.ID != null ? advancedQuery.ID.ToString() : "";
                pesquisaFornecedor();
            }
        }

        /// <summary>
        /// An empty field opens the search dialog. Otherwise the numeric code is looked up in
        /// CDFORNECEDOR. When no row matches, the field is cleared, and its TextChanged handler
        /// also clears the description.
        /// </summary>
        void pesquisaFornecedor()
        {
            string codFornecedor = txtIdFornecedor.Text;

            if (String.IsNullOrEmpty(codFornecedor))
            {
                pesquisaAvancadaFornecedor();
            }
            else
            {
                int cod = txtIdFornecedor.AsInt;
                var item = Globals.DBSOLUS.Tables.CDFORNECEDOR.FirstOrDefault(f => f.CODFORN == cod);

                if (item != null)
                {
                    txtDescricaoFornecedor.Text = item.RAZAOSOCIAL;
                    // The Leave handler is detached while focus moves away. Otherwise leaving the
                    // field would fire txtIdFornecedor_Leave and run this same lookup again. It is
                    // reattached right after.
                    txtIdFornecedor.Leave -= new EventHandler(txtIdFornecedor_Leave);
                    txtIdTipoDoc.Select();
                    txtIdFornecedor.Leave += new EventHandler(txtIdFornecedor_Leave);
                }
                else
                {
                    Msg.Information("Fornecedor não encontrado!");
                    txtIdFornecedor.Text = "";
                }
            }

        }

        /// <summary>
        /// Searches FIS_DOC_ICMS. On confirm, the field is updated as explained below and focus
        /// moves to the grouping field.
        /// </summary>
        void pesquisaAvacadaTipoDocumento()
        {
            AdvancedQuery advancedQuery = new AdvancedQuery(Globals.db, this.Name, "Pesquisa");
            advancedQuery.Sql = "SELECT ID_FIS_DOC_ICMS, COD_DOC_ICMS, DESCRICAO, MODELO FROM FIS_DOC_ICMS";
            advancedQuery.Table = " FIS_DOC_ICMS";
            advancedQuery.AddColumn("ID.", "ID_FIS_DOC_ICMS", 60, HorizontalAlignment.Left);
            advancedQuery.AddColumn("Código", "COD_DOC_ICMS", 60, HorizontalAlignment.Left);
            advancedQuery.AddColumn("Descrição", "DESCRICAO", 443, HorizontalAlignment.Left);
            advancedQuery.AddColumn("Modelo", "MODELO", 60, HorizontalAlignment.Left);
            if (advancedQuery.Confirmed())
            {
                this.Update();
                // The search returns id_fis_doc_icms, but the field and
                // ralmefenAlteracao.idTipoDocumento hold cod_doc_icms, so the id is swapped for the
                // code once the row is found.
                txtIdTipoDoc.Text = advancedQuery.ID != null ? advancedQuery.ID.ToString() : "";
                // AsInt still holds the id returned by the search, because the code has not been
                // written into the field yet.
                var item = Globals.DBSOLUS.Tables.fis_doc_icms.FirstOrDefault(f => f.id_fis_doc_icms == txtIdTipoDoc.AsInt);
                if (item != null)
                {
                    txtIdTipoDoc.Text = item.cod_doc_icms;
                    txtDescricaoTipoDoc.Text = item.descricao;
                    // Detached for the same reason as in pesquisaFornecedor: so the focus change
                    // does not start a second lookup.
                    txtIdTipoDoc.Leave -= new EventHandler(txtIdTipoDoc_Leave);
                    txtIdAgrupamento.Select();
                    txtIdTipoDoc.Leave += new EventHandler(txtIdTipoDoc_Leave);
                }
                else
                {
                    Msg.Information("Tipo de Documento não encontrado!");
                    txtIdTipoDoc.Text = "";
                }
            }
        }

        /// <summary>
        /// Compares the typed text with cod_doc_icms rather than the id, which matches what the
        /// search dialog leaves in the field.
        /// </summary>
        void pesquisaTipoDocumento()
        {
            string codTipoDoc = txtIdTipoDoc.Text;
            if (String.IsNullOrEmpty(codTipoDoc))
            {
                pesquisaAvacadaTipoDocumento();
            }
            else
            {
                var item = Globals.DBSOLUS.Tables.fis_doc_icms.FirstOrDefault(f => f.cod_doc_icms.Equals(codTipoDoc));

                if (item != null)
                {
                    txtDescricaoTipoDoc.Text = item.descricao;
                    txtIdTipoDoc.Leave -= new EventHandler(txtIdTipoDoc_Leave);
                    txtIdAgrupamento.Select();
                    txtIdTipoDoc.Leave += new EventHandler(txtIdTipoDoc_Leave);
                }
                else
                {
                    Msg.Information("Tipo de Documento não encontrado!");
                    txtIdTipoDoc.Text = "";
                }
            }

        }

        /// <summary>
        /// Searches FIS_NF_AGRUPAMENTO. Unlike the document type, the field keeps the returned id,
        /// and on success focus moves to btnAdicionar.
        /// </summary>
        void pesquisaAvacadaAgrupamento()
        {
            AdvancedQuery advancedQuery = new AdvancedQuery(Globals.db, this.Name, "Pesquisa");
            advancedQuery.Sql = "SELECT ID_NF_AGRUPAMENTO, DESCRICAO, OBRIGATORIO_ITENS FROM FIS_NF_AGRUPAMENTO";
            advancedQuery.Table = " FIS_NF_AGRUPAMENTO";
            advancedQuery.AddColumn("ID.", "ID_NF_AGRUPAMENTO", 40, HorizontalAlignment.Left);
            advancedQuery.AddColumn("Descrição", "DESCRICAO", 443, HorizontalAlignment.Left);
            advancedQuery.AddColumn("Obriga Itens", "OBRIGATORIO_ITENS", 80, HorizontalAlignment.Left);
            if (advancedQuery.Confirmed())
            {
                this.Update();
                txtIdAgrupamento.Text = advancedQuery.ID != null ? advancedQuery.ID.ToString() : "";

                var item = Globals.DBSOLUS.Tables.FIS_NF_AGRUPAMENTO.FirstOrDefault(f => f.id_nf_agrupamento == txtIdAgrupamento.AsInt);

                if (item != null)
                {
                    txtIdAgrupamento.Text = item.id_nf_agrupamento.ToString();
                    txtDescricaoAgrupamento.Text = item.descricao;
                    txtIdAgrupamento.Leave -= new EventHandler(txtIdAgrupamento_Leave);
                    btnAdicionar.Select();
                    txtIdAgrupamento.Leave += new EventHandler(txtIdAgrupamento_Leave);
                }
                else
                {
                    Msg.Information("Tipo de Documento não encontrado!");
                    txtIdAgrupamento.Text = "";
                }
            }
        }

        /// <summary>
        /// Works on AsInt, so any value of zero or below opens the search dialog instead of a
        /// direct lookup.
        /// </summary>
        void pesquisaAgrupamento()
        {
            int idAgrupamento = txtIdAgrupamento.AsInt;

            if (idAgrupamento <= 0)
            {
                pesquisaAvacadaAgrupamento();
            }
            else
            {
                var item = Globals.DBSOLUS.Tables.FIS_NF_AGRUPAMENTO.FirstOrDefault(f => f.id_nf_agrupamento.Equals(idAgrupamento));

                if (item != null)
                {
                    txtDescricaoAgrupamento.Text = item.descricao;
                    txtIdAgrupamento.Leave -= new EventHandler(txtIdAgrupamento_Leave);
                    btnAdicionar.Select();
                    txtIdAgrupamento.Leave += new EventHandler(txtIdAgrupamento_Leave);
                }
                else
                {
                    Msg.Information("Agrupamento não encontrado!");
                    txtIdAgrupamento.Text = "";
                }
            }
        }

        #endregion Pesquisas

        #region Adiciona/Remove Alterações

        /// <summary>
        /// Does nothing when FaltaPreencher reports a problem. Otherwise it copies the current
        /// field values into a new ralmefenAlteracao and adds it to listaAlteracoes and
        /// lstAlteracoes together, keeping the two aligned. The type and grouping columns are left
        /// blank when their description is empty, so a change with only a grouping shows nothing
        /// under Tipo Documento.
        /// </summary>
        void addAlteracao()
        {
            if (!FaltaPreencher())
            {
                ralmefenAlteracao ralmefenAlterar = new ralmefenAlteracao();

                ralmefenAlterar.dtDe = Convert.ToDateTime(dtDe.Text);
                ralmefenAlterar.dtAte = Convert.ToDateTime(dtPara.Text);
                ralmefenAlterar.idFornecedor = txtIdFornecedor.AsInt;
                ralmefenAlterar.DescricaoFornecedor = txtDescricaoFornecedor.Text;
                ralmefenAlterar.idTipoDocumento = txtIdTipoDoc.Text;
                ralmefenAlterar.DescricaoTipoDocumento = txtDescricaoTipoDoc.Text;
                ralmefenAlterar.idAgrupamento = txtIdAgrupamento.AsInt;
                ralmefenAlterar.DescricaoAgrupamento = txtDescricaoAgrupamento.Text;
                listaAlteracoes.Add(ralmefenAlterar);

                string ralmefenFor = ralmefenAlterar.idFornecedor.ToString() + " - " + ralmefenAlterar.DescricaoFornecedor;
                string ralmefenTipo = !String.IsNullOrEmpty(ralmefenAlterar.DescricaoTipoDocumento) ? ralmefenAlterar.idTipoDocumento + " - " + ralmefenAlterar.DescricaoTipoDocumento : String.Empty;
                string ralmefenAgrup = !String.IsNullOrEmpty(ralmefenAlterar.DescricaoAgrupamento) ? ralmefenAlterar.idAgrupamento.ToString() + " - " + ralmefenAlterar.DescricaoAgrupamento : String.Empty;
                ListViewItem item = new ListViewItem(new string[] { ralmefenAlterar.dtDe.ToDateString(), ralmefenAlterar.dtAte.ToDateString(), ralmefenFor, ralmefenTipo, ralmefenAgrup });

                lstAlteracoes.Items.Add(item);
                // Scrolls the new last row into view.
                lstAlteracoes.EnsureVisible(lstAlteracoes.Items.Count - 1);
                limpaCampos();
                dtDe.Select();
                // limpaCampos has just set the label to "0 / 0", so it is set again here to show
                // the queue size.
                lblStatus.Text = "0 / " + lstAlteracoes.Items.Count.ToString();
            }
        }

        /// <summary>
        /// Removes the same index from the list and the view so they stay aligned, then shows the
        /// new count.
        /// </summary>
        void removeAlteracao(int index)
        {
            listaAlteracoes.RemoveAt(index);
            lstAlteracoes.Items.RemoveAt(index);
            lblStatus.Text = "0 / " + lstAlteracoes.Items.Count.ToString();
        }

        /// <summary>
        /// Clears both collections together and resets the label to "0 / 0".
        /// </summary>
        void removeTodasAlteracoes()
        {
            listaAlteracoes.Clear();
            lstAlteracoes.Items.Clear();
            lblStatus.Text = "0 / " + lstAlteracoes.Items.Count.ToString();
        }

        /// <summary>
        /// Resets only the lookup fields and the progress display. The date pickers keep their
        /// values, so the next change can reuse the same range.
        /// </summary>
        void limpaCampos()
        {
            txtIdFornecedor.Text = "";
            txtDescricaoFornecedor.Text = "";
            txtIdTipoDoc.Text = "";
            txtDescricaoTipoDoc.Text = "";
            txtIdAgrupamento.Text = "";
            txtDescricaoAgrupamento.Text = "";
            lblStatus.Text = "0 / 0";
            prgProgresso.Value = 0;
        }

        #endregion Adiciona/Remove Alterações

        #region Eventos

        /// <summary>
        /// Any edit to the code clears the description until a lookup fills it in again.
        /// </summary>
        private void txtIdFornecedor_TextChanged(object sender, EventArgs e)
        {
            txtDescricaoFornecedor.Text = "";
        }

        private void txtIdFornecedor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                pesquisaFornecedor();
            }
        }

        /// <summary>
        /// Runs the lookup only for a non-empty code other than "0", so tabbing through an empty
        /// field does not open the search dialog.
        /// </summary>
        private void txtIdFornecedor_Leave(object sender, EventArgs e)
        {
            if (!txtIdFornecedor.Text.Equals("") && !txtIdFornecedor.Text.Equals("0"))
            {
                pesquisaFornecedor();
            }
        }

        /// <summary>
        /// Always opens the search dialog, even when a code is already typed.
        /// </summary>
        private void btnPesqFornecedor_Click(object sender, EventArgs e)
        {
            pesquisaAvancadaFornecedor();
        }

        private void txtIdTipoDoc_TextChanged(object sender, EventArgs e)
        {
            txtDescricaoTipoDoc.Text = "";
        }

        private void txtIdTipoDoc_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                pesquisaTipoDocumento();
            }
        }

        private void txtIdTipoDoc_Leave(object sender, EventArgs e)
        {
            if (!txtIdTipoDoc.Text.Equals("") && !txtIdTipoDoc.Text.Equals("0"))
            {
                pesquisaTipoDocumento();
            }
        }

        private void btnPesqTipoDoc_Click(object sender, EventArgs e)
        {
            pesquisaAvacadaTipoDocumento();
        }

        private void txtIdAgrupamento_TextChanged(object sender, EventArgs e)
        {
            txtDescricaoAgrupamento.Text = "";
        }

        private void txtIdAgrupamento_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                pesquisaAgrupamento();
            }
        }

        private void txtIdAgrupamento_Leave(object sender, EventArgs e)
        {
            if (!txtIdAgrupamento.Text.Equals("") && !txtIdAgrupamento.Text.Equals("0"))
            {
                pesquisaAgrupamento();
            }
        }

        private void btnPesqAgrupamento_Click(object sender, EventArgs e)
        {
            pesquisaAvacadaAgrupamento();
        }

        /// <summary>
        /// This item is enabled only while a row is selected (see ctMenuLista_Opening), and
        /// MultiSelect is off, so SelectedIndices[0] is that one row.
        /// </summary>
        private void removerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            removeAlteracao(lstAlteracoes.SelectedIndices[0]);
        }

        private void removerTodosToolStripMenuItem_Click(object sender, EventArgs e)
        {
            removeTodasAlteracoes();
        }

        private void btnAdicionar_Click(object sender, EventArgs e)
        {
            addAlteracao();
        }

        private void btnConfirma_Click(object sender, EventArgs e)
        {
            Confirma();
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Recomputes both items every time the menu opens, based on the rows and the selection at
        /// that moment.
        /// </summary>
        private void ctMenuLista_Opening(object sender, CancelEventArgs e)
        {
            if (lstAlteracoes.Items.Count > 0) removerTodosToolStripMenuItem.Enabled = true;
            else removerTodosToolStripMenuItem.Enabled = false;

            if (lstAlteracoes.SelectedItems.Count > 0) removerToolStripMenuItem.Enabled = true;
            else removerToolStripMenuItem.Enabled = false;
        }

        /// <summary>
        /// Removes the selected row with the Delete key, guarded by the selection count.
        /// </summary>
        private void lstAlteracoes_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Delete && lstAlteracoes.SelectedItems.Count > 0)
                removeAlteracao(lstAlteracoes.SelectedIndices[0]);
        }

        /// <summary>
        /// Enter moves focus from the start date to the end date, and from there to the supplier
        /// code.
        /// </summary>
        private void dtDe_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                dtPara.Select();
            }
        }

        private void dtPara_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                txtIdFornecedor.Select();
            }
        }

        #endregion Eventos
    }

    /// <summary>
    /// One queued change. idTipoDocumento holds the document code as text, while idFornecedor and
    /// idAgrupamento hold numeric ids. The description fields are used only for the list view and
    /// for Confirma's error message.
    /// </summary>
    struct ralmefenAlteracao
    {
        public DateTime dtDe;
        public DateTime dtAte;
        public int idFornecedor;
        public string DescricaoFornecedor;
        public string idTipoDocumento;
        public string DescricaoTipoDocumento;
        public int idAgrupamento;
        public string DescricaoAgrupamento;

    }
}
