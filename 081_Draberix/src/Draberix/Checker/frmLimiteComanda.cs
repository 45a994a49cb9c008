/*
 * Changes the VLRLIMITE value of one CMTCOMANDAS row. Leaving the code box looks that row up and
 * shows its current limit in lblValorAtual. Confirming checks both inputs and asks before setting
 * a limit below the shown value. It then writes the new limit through the shared sqa builder and
 * reports success or failure. The confirm and cancel buttons are inherited from mdlBaseDialog.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Controls;
using Draberix.Dialog;
using Draberix.Sql_Assistant;
using Draberix.Checker;
using Draberix.Database;
using Draberix.Models;

namespace Draberix.Checker
{
    public class frmLimiteComanda : mdlBaseDialog
    {
        private talsatorTextBox txtCodComanda;
        private talsatorTextBox txtLimiteComanda;
        private Label label1;
        private Label label2;
        private Label lblLimiteComanda;
        private Label lblValorAtual;
        private IContainer components = null;

        public frmLimiteComanda()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Puts focus on the code box, so the first thing typed is the comanda code.
        /// </summary>
        private void frmLimiteComanda_Load(object sender, EventArgs e)
        {
            txtCodComanda.Select();
        }

        /// <summary>
        /// Returns early, without calling the base, when the code or the limit is zero or when the
        /// user declines to lower the limit. base.ToConfirm is reached only after an update
        /// attempt, whether it succeeded or not.
        /// </summary>
        public override void ToConfirm()
        {
            if (txtCodComanda.AsInt == 0)
            {
                Msg.Information("Informe o código da comanda!");
                return;
            }
            else if (txtLimiteComanda.AsDecimal == 0)
            {
                Msg.Information("Informe um valor limite para alterar!");
                return;
            }
            else
            {
                // Parses back the formatted text written by limiteComanda. For example, a shown
                // 500,00 with a new limit of 300 triggers the question.
                if (txtLimiteComanda.AsDecimal < ConvertValue.ToDecimal(lblValorAtual.Text))
                {
                    if (Msg.Question("Valor limite menor do que o limite atual, deseja alterar assim mesmo?") != true)
                        return;
                }
                // sqa is global and shared, so its previous table and fields are cleared before
                // this update is built.
                dtDraberix.Checker.Global.dados.sqa.Clear();
                dtDraberix.Checker.Global.dados.sqa.Table = "CMTCOMANDAS";
                dtDraberix.Checker.Global.dados.sqa.AddField("VLRLIMITE", txtLimiteComanda.AsDecimal);
                if (dtDraberix.Checker.Global.dados.sqa.Update(" WHERE CODCOMANDA = '" + txtCodComanda.AsInt.ToString() + "'"))
                {
                    Msg.Information("Valor limite da comanda, alterado com sucesso!");
                }
                else
                {
                    Msg.Warning("Falha ao alterar o limite da comanda!");
                }
                base.ToConfirm();
            }
            
        }

        /// <summary>
        /// Does nothing when the code box is empty. vlrInt keeps -1 when ConvertValue.ToInt throws,
        /// and that case is reported as not found.
        /// </summary>
        private void limiteComanda()
        {
            try
            {
                if (!String.IsNullOrEmpty(txtCodComanda.Text))
                {
                    int vlrInt = -1;
                    try
                    {
                        vlrInt = ConvertValue.ToInt(txtCodComanda.Text);
                    }
                    catch (Exception ex)
                    {
                    }

                    if (vlrInt != -1)
                    {
                        DataSet ds = dtDraberix.Checker.Global.dados.db.AsDataset("SELECT CODCOMANDA, VLRLIMITE FROM CMTCOMANDAS WHERE CODCOMANDA = '" + vlrInt.ToString() + "'");
                        Decimal VlrLimite = ConvertValue.ToDecimal("VLRLIMITE",ds);
                        int codComanda = ConvertValue.ToInt("CODCOMANDA", ds);
                        // Confirms the match by comparing the returned code with the requested
                        // one. Any other value is treated as not found, and the text is selected
                        // for retyping.
                        if (codComanda == vlrInt)
                        {
                            // Uses the current culture's separators, so 1234.5 shows as 1.234,50
                            // under a pt-BR culture.
                            lblValorAtual.Text = VlrLimite.ToString("#,##0.00");
                        }
                        else
                        {
                            Msg.Information("Comanda " + txtCodComanda.Text + " não foi localizada!");
                            this.txtCodComanda.SelectAll();
                        }
                    }
                    else
                    {
                        Msg.Information("Comanda " + txtCodComanda.Text + " não foi localizada!");
                        this.txtCodComanda.SelectAll();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Running the lookup on Leave refreshes the current limit before the user reaches the
        /// limit box.
        /// </summary>
        private void txtCodComanda_Leave(object sender, EventArgs e)
        {
            limiteComanda();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The talsatorTextBoxes are created with the components container, so Dispose releases
        /// them with it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.txtCodComanda = new talsatorTextBox(this.components);
            this.txtLimiteComanda = new talsatorTextBox(this.components);
            this.label1 = new Label();
            this.label2 = new Label();
            this.lblLimiteComanda = new Label();
            this.lblValorAtual = new Label();
            this.SuspendLayout();
            // 
            // txtCodComanda
            // 
            this.txtCodComanda.AsDateTime = new DateTime(2014, 5, 19, 14, 36, 19, 366);
            this.txtCodComanda.AsDecimal = 0M;
            this.txtCodComanda.AutoFormat = false;
            this.txtCodComanda.AutoTypeValue = enmAutoTypeValue.Int;
            this.txtCodComanda.DestacaValorNegativo = false;
            this.txtCodComanda.Location = new Point(52, 46);
            this.txtCodComanda.Name = "txtCodComanda";
            this.txtCodComanda.SelectedColor = SystemColors.Info;
            this.txtCodComanda.Size = new Size(100, 20);
            this.txtCodComanda.TabIndex = 1;
            this.txtCodComanda.TextAlign = HorizontalAlignment.Right;
            this.txtCodComanda.UnSelectedColor = SystemColors.Window;
            this.txtCodComanda.Leave += new EventHandler(this.txtCodComanda_Leave);
            // 
            // txtLimiteComanda
            // 
            this.txtLimiteComanda.AsDateTime = new DateTime(2014, 5, 19, 14, 35, 59, 661);
            this.txtLimiteComanda.AsDecimal = 0.00M;
            this.txtLimiteComanda.AutoFormat = false;
            this.txtLimiteComanda.AutoTypeValue = enmAutoTypeValue.Decimal;
            this.txtLimiteComanda.DestacaValorNegativo = false;
            this.txtLimiteComanda.Location = new Point(52, 93);
            this.txtLimiteComanda.Name = "txtLimiteComanda";
            this.txtLimiteComanda.SelectedColor = SystemColors.Info;
            this.txtLimiteComanda.Size = new Size(100, 20);
            this.txtLimiteComanda.TabIndex = 3;
            this.txtLimiteComanda.Text = "0,00";
            this.txtLimiteComanda.TextAlign = HorizontalAlignment.Right;
            this.txtLimiteComanda.UnSelectedColor = SystemColors.Window;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(52, 27);
            this.label1.Name = "label1";
            this.label1.Size = new Size(77, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Cód. Comanda";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(52, 76);
            this.label2.Name = "label2";
            this.label2.Size = new Size(82, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Limite Comanda";
            // 
            // lblLimiteComanda
            // 
            this.lblLimiteComanda.Location = new Point(164, 76);
            this.lblLimiteComanda.Name = "lblLimiteComanda";
            this.lblLimiteComanda.Size = new Size(168, 13);
            this.lblLimiteComanda.TabIndex = 9;
            this.lblLimiteComanda.Text = "Limite Atual (R$)";
            this.lblLimiteComanda.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblValorAtual
            // 
            this.lblValorAtual.Location = new Point(161, 96);
            this.lblValorAtual.Name = "lblValorAtual";
            this.lblValorAtual.Size = new Size(171, 13);
            this.lblValorAtual.TabIndex = 10;
            this.lblValorAtual.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // frmLimiteComanda
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(344, 181);
            this.Controls.Add(this.lblValorAtual);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblLimiteComanda);
            this.Controls.Add(this.txtLimiteComanda);
            this.Controls.Add(this.txtCodComanda);
            this.Name = "frmLimiteComanda";
            this.Text = "Alterar Limite Comanda";
            this.TopMost = true;
            this.Load += new EventHandler(this.frmLimiteComanda_Load);
            this.Controls.SetChildIndex(this.txtCodComanda, 0);
            this.Controls.SetChildIndex(this.txtLimiteComanda, 0);
            this.Controls.SetChildIndex(this.lblLimiteComanda, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.lblValorAtual, 0);
            this.Controls.SetChildIndex(this.btnCancelar, 0);
            this.Controls.SetChildIndex(this.btnConfirmar, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
