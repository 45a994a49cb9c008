/*
 * Shows every command from the database in a grid and lets the user assign one consumption value,
 * either to a single command or to a range of command numbers, and then writes the values back.
 * The loaded DataSet is the shared working copy: definirValorConsumacao edits its rows in memory,
 * preencheGridComandas redraws the grid from it, desfazer reloads it from the database, and
 * gravarConsumacao saves it row by row when the dialog is confirmed. The ocorreuAlteracao flag
 * tells the save step whether to take each row's own value or the single value typed in the box.
 * F9 and F6 do the same as the Definir and Desfazer buttons.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Dialog;
using Draberix.Sql_Assistant;
using Draberix.Controls;
using mdDraberix.Checker.Portaria;
using bsDraberix.Checker;
using dtDraberix.Checker;

namespace Draberix.Checker
{
    /// <summary>
    /// Dialog form built on mdlBaseDialog, which supplies the confirm and cancel buttons and the
    /// ToConfirm hook used to save.
    /// </summary>
    public class frmConsumacao : Draberix.Models.mdlBaseDialog
    {
        #region Variáveis
        /// <summary>
        /// In-memory list of commands; row edits stay here until gravarConsumacao sends them to the
        /// database.
        /// </summary>
        private DataSet dtComandas = new DataSet();
        /// <summary>
        /// Business object for command queries and updates; gravarConsumacao sets its ObjMdComandas
        /// before each Save.
        /// </summary>
        private bsCOMANDAS objBsComandas;
        /// <summary>
        /// Only definirValorConsumacao sets this flag. Once it is set, the save step stores each
        /// row's own value instead of the text box value.
        /// </summary>
        private bool ocorreuAlteracao = false;
        #endregion

        #region Componentes
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbtIndividual;
        private Draberix.Controls.talsatorTextBox txtVlrConsumacao;
        private System.Windows.Forms.Label label3;
        private Draberix.Controls.talsatorTextBox txtAte;
        private Draberix.Controls.talsatorTextBox txtDe;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rbtPorLote;
        private System.Windows.Forms.Button btnDefinir;
        private System.Windows.Forms.Button btnDesfazer;
        private Draberix.Controls.DraberixDataGridView gridComandas;
        #endregion

        #region Construtor

        public frmConsumacao()
        {
            InitializeComponent();
            // Built after InitializeComponent from the global database connection and parameters;
            // every load, existence check and save in this form uses it.
            objBsComandas = new bsCOMANDAS(Global.dados.db, Global.dados.par);
        }
        #endregion

        #region Métodos
        /// <summary>
        /// In Individual mode the upper bound box is cleared and disabled, so only the lower box
        /// gives a command number.
        /// </summary>
        private void habilitaDesabilitaLote()
        {
            if (this.rbtIndividual.Checked)
            {
                txtAte.Clear();
                txtAte.Enabled = false;
            }
            else
            {
                txtAte.Enabled = true;
            }
        }

        /// <summary>
        /// Runs on Load: set the field state for the checked mode, fetch commands, then fill the
        /// grid.
        /// </summary>
        private void preparaComponentes()
        {
            // Habilita ou desabilita topo do formulário de acordo com a opção marcada.
            habilitaDesabilitaLote();
            // Lista as comandas
            dtComandas = objBsComandas.listaComandas();
            // Preenche o grid com as comandas 
            preencheGridComandas();
        }

        private void preencheGridComandas()
        {
            // With no table or no rows the grid is left unchanged and keeps whatever it showed
            // before.
            if (dtComandas.Tables.Count > 0 && dtComandas.Tables[0].Rows.Count > 0)
            {
                gridComandas.Clear();
                gridComandas.AddColumn("Cód.Comanda", enmDraberixTypeColumn.Text, "CODCOMANDA");
                gridComandas.AddColumn("Vlr. Consumacão", enmDraberixTypeColumn.Decimal, "VLRCONSUMACAO");
                gridComandas.AddColumn("Habilitado", enmDraberixTypeColumn.Boolean, "HABILITADO", 146);
                gridComandas.AddItems(dtComandas);
            }
        }

        /// <summary>
        /// Verifica se as comandas definidas no modo por lote estão em ordem crescente.
        /// </summary>
        private void validaIntervalo()
        {
            // Swaps the bounds only in batch mode when the upper bound is non-zero. For example,
            // De=10 and Até=5 become De=5 and Até=10. With Até=0 nothing changes.
            if (rbtPorLote.Checked)
            {
                //Se a comanda inicial for maior que a comanda final,
                // então as duas comendas são trocadas de posição.
                if (this.txtAte.AsInt != 0 && this.txtDe.AsInt > this.txtAte.AsInt)
                {
                    int z = this.txtAte.AsInt;
                    int i = this.txtDe.AsInt;
                    this.txtAte.AsInt = i;
                    this.txtDe.AsInt = z;
                }
            }
        }

        private void definirValorConsumacao()
        {
            try
            {
                // Orders the bounds first, so the loop below counts upward from De.
                validaIntervalo();
                bool comandaExiste = true;
                if (dtComandas.Tables.Count > 0 && dtComandas.Tables[0].Rows.Count > 0)
                {
                    int contadorLinha_Grid = 0;
                    // Contador responsável por definir o valor final do loop
                    int numeroComandaFinal = (txtAte.AsInt != 0) ? txtAte.AsInt : txtDe.AsInt;
                    int numero_linhas = dtComandas.Tables[0].Rows.Count;
                    Draberix.Forms.Progress progBar1 = new Draberix.Forms.Progress(numeroComandaFinal, "Procurando Comandas...", "Aguarde...");
                    // Progress apenas para advertir usuário do processamento em execução               
                    Draberix.Forms.Progress progBar2 = new Draberix.Forms.Progress(numero_linhas, "Atualizando...", "Aguarde...");
                    // Visits each number from De to the final number. For each one it scans the
                    // rows and stops at the first row whose code matches. With De=5 and Até=7,
                    // rows with codes 5, 6 and 7 receive the value.
                    for (int num_comanda_igual = (txtDe.AsInt); num_comanda_igual <= numeroComandaFinal; num_comanda_igual++)
                    {
                        progBar1.Show(); // Considera-se o valor da comanda pra definir o
                        // Número de vezes que será executado o laço..

                        for (contadorLinha_Grid = 0; contadorLinha_Grid < dtComandas.Tables[0].Rows.Count; contadorLinha_Grid++)
                        {
                            progBar2.Show();
                            int cod_CMD_Grid = ConvertValue.ToInt("CODCOMANDA", contadorLinha_Grid, dtComandas);
                            // The existence check runs against every listed row, not only rows
                            // inside the range. One failing row is enough to show the warning
                            // after the loop.
                            if (!objBsComandas.existeComanda(cod_CMD_Grid))
                            {
                                comandaExiste = false;
                            }
                            else
                            {
                                if (cod_CMD_Grid == num_comanda_igual)
                                {
                                    try
                                    {
                                        DataRow linha = dtComandas.Tables[0].Rows[contadorLinha_Grid];
                                        // Writes the typed value into the column at index 6 of the
                                        // matched row. If the assignment throws, the scan for this
                                        // number simply ends.
                                        linha[6] = txtVlrConsumacao.AsDecimal;
                                        break;
                                    }
                                    catch { break; }
                                }
                            }
                        }
                        progBar2.Close();
                    }
                    progBar1.Close();

                    // Redraws the grid from the edited rows and marks the data as changed, so the
                    // save step uses these per-row values.
                    preencheGridComandas();
                    ocorreuAlteracao = true;
                    if (comandaExiste == false)
                        Msg.Information("Uma ou mais comandas definidas no intervalo (" + txtDe.Text + " até " + txtAte.Text + ")"
                            + "\nnão existem ou não foram encontradas!"
                            + "\nO valor de consumação não foi aplicado a estas comandas!");
                }
            }
            catch (Exception err)
            {
                // Any failure while searching is logged through Global.le and reported to the
                // user; no rows are saved here.
                Msg.Error("Ocorreu um erro ao pesquisar o banco de dados!"
                    + "\nUm log de erro foi gerado!");
                Global.le.Save("Ocorreu um erro ao pesquisar comandas no banco de dados!", err);
            }
        }

        private void desfazer()
        {
            txtAte.Text = "";
            txtDe.Text = "";
            txtVlrConsumacao.Text = "";
            for (int contadorLinha_Grid = 0; dtComandas.Tables.Count > 0 && contadorLinha_Grid < dtComandas.Tables[0].Rows.Count; contadorLinha_Grid++)
            {
                DataRow linha = dtComandas.Tables[0].Rows[contadorLinha_Grid];
                // Every row is first overwritten with the value read from the just-cleared box;
                // the list is then reloaded from the database below, so confirming afterwards
                // saves the stored values.
                linha[6] = txtVlrConsumacao.AsDecimal;
            }
            dtComandas = objBsComandas.listaComandas();
            preencheGridComandas();
        }

        private void gravarConsumacao()
        {
            try
            {
                // With no prior change and no range, the user is asked to apply the typed value to
                // every command. Answering no returns before anything is saved.
                if (ocorreuAlteracao == false
                        && txtDe.AsInt == 0 && txtAte.AsInt == 0)
                {
                    if (Msg.Question(String.Format("Deseja definir o valor R$ {0} como valor de consumação para todas as comandas?",
                        txtVlrConsumacao.AsDecimal.ToString("#,##0.00"))) == false)
                        return;
                }
                else if (ocorreuAlteracao == false
                        && (txtDe.AsInt != 0 || txtAte.AsInt != 0))
                {
                        // When a range is typed but F9 was never pressed, the range is applied
                        // now. That normally sets ocorreuAlteracao, so the loop below saves
                        // per-row values.
                        validaIntervalo();
                        definirValorConsumacao();
                }

                if (dtComandas.Tables.Count > 0 && dtComandas.Tables[0].Rows.Count > 0)
                {
                    bool foigravado = false;

                    Draberix.Forms.Progress progBar1 = new Draberix.Forms.Progress(dtComandas.Tables[0].Rows.Count,
                        "Gravando...", "Aguarde!");

                    for (int contadorLinha_Grid = 0; contadorLinha_Grid < dtComandas.Tables[0].Rows.Count; contadorLinha_Grid++)
                    {
                        progBar1.Show();
                        mdCOMANDAS act_mdComanda = new mdCOMANDAS();
                        act_mdComanda.CODCOMANDA =
                            ConvertValue.ToInt("CODCOMANDA", contadorLinha_Grid, dtComandas);

                        // Stores the row's own value once something has changed. Otherwise every
                        // command gets the single typed value.
                        act_mdComanda.VLRCONSUMACAO =
                            (ocorreuAlteracao == true) ?
                            ConvertValue.ToDecimal("VLRCONSUMACAO", contadorLinha_Grid, dtComandas) :
                            txtVlrConsumacao.AsDecimal;

                        objBsComandas.ObjMdComandas = act_mdComanda;
                        // The flag keeps only the result of the last Save, so the warning below
                        // reflects the final row.
                        foigravado = objBsComandas.Save(enmCrud.Update);
                    }
                    progBar1.Close();

                    if (foigravado == false)
                    {
                        Msg.Warning("Ocorreu um erro ao gravar o valor de consumação em uma ou mais comandas!"
                            + "\nUm log de erro foi gerado!");
                        return;
                    }
                }
            }
            catch (Exception err)
            {
                // Logs the exception source along with the error, then tells the user the write
                // failed.
                Global.le.Save("Ocorreu uma falha ao gravar a consumação da comanda!\nSrc: " + err.Source, err);

                Msg.Error("Ocorreu uma falha ao tentar gravar dados no banco de dados!"
                    + "\nUm log de erro foi gerado!");
            }
        }
        #endregion

        #region Eventos
        private void frmConsumacao_Load(object sender, EventArgs e)
        {
            preparaComponentes();
        }

        public override void ToConfirm()
        {
            // Saves first and then calls the base confirm, which also runs when the save returned
            // early or reported an error.
            gravarConsumacao();
            base.ToConfirm();
        }

        /// <summary>
        /// Intercepts F6 and F9 before child controls see them. Returning true marks these keys as
        /// handled; any other key goes to the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.F6:
                    desfazer();
                    return true;

                case Keys.F9:
                    definirValorConsumacao();
                    return true;            
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void btnDesfazer_Click(object sender, EventArgs e)
        {
            desfazer();
        }

        private void btnDefinir_Click(object sender, EventArgs e)
        {
            definirValorConsumacao();
        }

        /// <summary>
        /// A RadioButton raises CheckedChanged both when it is checked and when it is unchecked.
        /// Handling only this button therefore still catches every switch between the two modes.
        /// </summary>
        private void rbtPorLote_CheckedChanged(object sender, EventArgs e)
        {
            habilitaDesabilitaLote();
        }
        #endregion

        #region Designer
        /// <summary>
        /// Disposes the designer component container, which owns the custom text boxes, and then
        /// the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the mode and range controls go in the upper group box, the read-only,
        /// single-selection grid sits below it, and the two buttons and the Load handler are wired
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConsumacao));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnDefinir = new System.Windows.Forms.Button();
            this.btnDesfazer = new System.Windows.Forms.Button();
            this.txtVlrConsumacao = new Draberix.Controls.talsatorTextBox(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.txtAte = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtDe = new Draberix.Controls.talsatorTextBox(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.rbtPorLote = new System.Windows.Forms.RadioButton();
            this.rbtIndividual = new System.Windows.Forms.RadioButton();
            this.gridComandas = new Draberix.Controls.DraberixDataGridView();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridComandas)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancelar
            // 
            this.btnCancelar.Location = new System.Drawing.Point(307, 406);
            this.btnCancelar.TabIndex = 2;
            // 
            // btnConfirmar
            // 
            this.btnConfirmar.Location = new System.Drawing.Point(213, 406);
            this.btnConfirmar.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnDefinir);
            this.groupBox1.Controls.Add(this.btnDesfazer);
            this.groupBox1.Controls.Add(this.txtVlrConsumacao);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtAte);
            this.groupBox1.Controls.Add(this.txtDe);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.rbtPorLote);
            this.groupBox1.Controls.Add(this.rbtIndividual);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(377, 143);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Comandas";
            // 
            // btnDefinir
            // 
            this.btnDefinir.Image = global::Draberix.Checker.Properties.Resources.accept;
            this.btnDefinir.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDefinir.Location = new System.Drawing.Point(252, 76);
            this.btnDefinir.Name = "btnDefinir";
            this.btnDefinir.Size = new System.Drawing.Size(110, 23);
            this.btnDefinir.TabIndex = 5;
            this.btnDefinir.Text = "[F9] Definir limite";
            this.btnDefinir.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDefinir.UseVisualStyleBackColor = true;
            this.btnDefinir.Click += new System.EventHandler(this.btnDefinir_Click);
            // 
            // btnDesfazer
            // 
            this.btnDesfazer.Image = global::Draberix.Checker.Properties.Resources.arrow_undo;
            this.btnDesfazer.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDesfazer.Location = new System.Drawing.Point(252, 107);
            this.btnDesfazer.Name = "btnDesfazer";
            this.btnDesfazer.Size = new System.Drawing.Size(110, 23);
            this.btnDesfazer.TabIndex = 6;
            this.btnDesfazer.Text = "[F6] Desfazer";
            this.btnDesfazer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDesfazer.UseVisualStyleBackColor = true;
            this.btnDesfazer.Click += new System.EventHandler(this.btnDesfazer_Click);
            // 
            // txtVlrConsumacao
            // 
            this.txtVlrConsumacao.AsDateTime = new System.DateTime(2010, 9, 16, 14, 13, 52, 823);
            this.txtVlrConsumacao.AsDecimal = new decimal(new int[] { 0, 0, 0, 131072 });
            this.txtVlrConsumacao.AutoFormat = false;
            this.txtVlrConsumacao.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Decimal;
            this.txtVlrConsumacao.DestacaValorNegativo = false;
            this.txtVlrConsumacao.Location = new System.Drawing.Point(139, 109);
            this.txtVlrConsumacao.Name = "txtVlrConsumacao";
            this.txtVlrConsumacao.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtVlrConsumacao.Size = new System.Drawing.Size(97, 20);
            this.txtVlrConsumacao.TabIndex = 4;
            this.txtVlrConsumacao.Text = "0,00";
            this.txtVlrConsumacao.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtVlrConsumacao.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 112);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(119, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Valor Consumação (R$)";
            // 
            // txtAte
            // 
            this.txtAte.AsDateTime = new System.DateTime(2010, 9, 16, 14, 13, 52, 854);
            this.txtAte.AsDecimal = new decimal(new int[] { 0, 0, 0, 0 });
            this.txtAte.AutoFormat = false;
            this.txtAte.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Integer;
            this.txtAte.DestacaValorNegativo = false;
            this.txtAte.Location = new System.Drawing.Point(139, 76);
            this.txtAte.Name = "txtAte";
            this.txtAte.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtAte.Size = new System.Drawing.Size(97, 20);
            this.txtAte.TabIndex = 2;
            this.txtAte.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtAte.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // txtDe
            // 
            this.txtDe.AsDateTime = new System.DateTime(2010, 9, 16, 14, 13, 52, 854);
            this.txtDe.AsDecimal = new decimal(new int[] { 0, 0, 0, 0 });
            this.txtDe.AutoFormat = false;
            this.txtDe.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Integer;
            this.txtDe.DestacaValorNegativo = false;
            this.txtDe.Location = new System.Drawing.Point(17, 76);
            this.txtDe.Name = "txtDe";
            this.txtDe.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtDe.Size = new System.Drawing.Size(97, 20);
            this.txtDe.TabIndex = 1;
            this.txtDe.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtDe.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(136, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(23, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Até";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(24, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "De:";
            // 
            // rbtPorLote
            // 
            this.rbtPorLote.AutoSize = true;
            this.rbtPorLote.Location = new System.Drawing.Point(107, 25);
            this.rbtPorLote.Name = "rbtPorLote";
            this.rbtPorLote.Size = new System.Drawing.Size(65, 17);
            this.rbtPorLote.TabIndex = 0;
            this.rbtPorLote.Text = "Por Lote";
            this.rbtPorLote.UseVisualStyleBackColor = true;
            this.rbtPorLote.CheckedChanged += new System.EventHandler(this.rbtPorLote_CheckedChanged);
            // 
            // rbtIndividual
            // 
            this.rbtIndividual.AutoSize = true;
            this.rbtIndividual.Checked = true;
            this.rbtIndividual.Location = new System.Drawing.Point(22, 25);
            this.rbtIndividual.Name = "rbtIndividual";
            this.rbtIndividual.Size = new System.Drawing.Size(70, 17);
            this.rbtIndividual.TabIndex = 0;
            this.rbtIndividual.TabStop = true;
            this.rbtIndividual.Text = "Individual";
            this.rbtIndividual.UseVisualStyleBackColor = true;
            // 
            // gridComandas
            // 
            this.gridComandas.AllowUserToAddRows = false;
            this.gridComandas.AllowUserToDeleteRows = false;
            this.gridComandas.AllowUserToOrderColumns = true;
            this.gridComandas.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
            this.gridComandas.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.gridComandas.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.gridComandas.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gridComandas.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.gridComandas.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridComandas.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridComandas.EsquemaCores = Draberix.Controls.enmEsquemaCores.Padrao;
            this.gridComandas.Location = new System.Drawing.Point(12, 161);
            this.gridComandas.MultiSelect = false;
            this.gridComandas.Name = "gridComandas";
            this.gridComandas.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridComandas.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridComandas.RowHeadersVisible = false;
            this.gridComandas.RowHeadersWidth = 4;
            this.gridComandas.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(190, 205, 213);
            this.gridComandas.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.gridComandas.RowTemplate.Height = 15;
            this.gridComandas.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridComandas.Size = new System.Drawing.Size(377, 239);
            this.gridComandas.TabIndex = 3;
            // 
            // frmConsumacao
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(402, 435);
            this.Controls.Add(this.gridComandas);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmConsumacao";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = " Cadastro de Consumação";
            this.Load += new System.EventHandler(this.frmConsumacao_Load);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.btnCancelar, 0);
            this.Controls.SetChildIndex(this.btnConfirmar, 0);
            this.Controls.SetChildIndex(this.gridComandas, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridComandas)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
