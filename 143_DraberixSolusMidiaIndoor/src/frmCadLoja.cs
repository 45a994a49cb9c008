/*
 * Edits one store record in the cad_loja table, in insert or edit mode as set by the inherited
 * StatusForm, with the inherited ID naming the row. On load, insert mode fills both date boxes
 * with the server time and shows a generated id; edit mode reads the row for ID into the controls.
 * Confirming first runs FaltaPreencher. Only when it finds nothing missing is an insert or update
 * written through SqlAssistant. base.ToConfirm is reached only after a successful write.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Draberix.Class;
using Draberix.Functions;
using Draberix.Forms;
using Draberix.Sql_Assistant;
using Draberix.Controls;
using Draberix.Database;
using Draberix.ExtensionMethods;
using Draberix.Dialog;

namespace Draberix.Solus.MidiaIndoor
{
    public class frmCadLoja : Draberix.Models.mdlBaseEdit
    {
        private Draberix.Controls.talsatorTextBox txtID;
        private System.Windows.Forms.Label lblDataAlteracao;
        private Draberix.Controls.talsatorTextBox txtDataAlteracao;
        private System.Windows.Forms.Label lblDataCadastro;
        private Draberix.Controls.talsatorTextBox txtDataCadastro;
        private System.Windows.Forms.Label lblNome;
        private Draberix.Controls.talsatorTextBox txtNome;
        private System.Windows.Forms.Label lblCodigo;
        private Draberix.Controls.talsatorTextBox txtCodigo;
        private System.Windows.Forms.Label lblID;
        private System.Windows.Forms.CheckBox chkInativo;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmCadLoja()
        {
            InitializeComponent();
            // The mode-dependent setup is deferred to Load rather than done here.
            this.Load += new EventHandler(frmCadLoja_Load);
            this.Text = "Cadastro de Loja";
        }

        /// <summary>
        /// Returns whatever vf.Exec returns. ToConfirm treats false as "nothing missing" and only
        /// then saves.
        /// </summary>
        bool FaltaPreencher()
        {

           ValidadeField vf = new ValidadeField();

           vf.Add(txtCodigo, "* Código", txtCodigo.AsInt <= 0);


           // The duplicate query runs only for a positive code, so a blank or zero code gets just
           // the required message. The id_cad_loja <> ID filter lets a record keep its own code:
           // editing id 5 with code 12 counts only other rows holding 12.
           if (txtCodigo.AsInt > 0)
           {
              int achou = Global.db.SQL("select count(cod_loja) from cad_loja where id_cad_loja <> " + ID.ToInt()  + " and cod_loja = " + txtCodigo.AsInt).ToInt();
              if (achou > 0)
              {
                 vf.Add(txtCodigo, "* Código já cadastrado", true);
              }
           }

           vf.Add(txtNome, "* Nome", String.IsNullOrEmpty(txtNome.Text));

           // Same pattern as the code check. The name must match exactly in the query to count as
           // a duplicate, and an empty name skips the query.
           if (!String.IsNullOrEmpty(txtNome.Text))
           {
              int achou = Global.db.SQL("select count(*) from cad_loja where id_cad_loja <> " + ID.ToInt() + " and nome_loja = " + txtNome.Text.AsQuoted()).ToInt();
              if (achou > 0)
              {
                 vf.Add(txtNome, "* Nome já cadastrado", true);
              }
           }

           return vf.Exec("Falta preencher: ", false, true);
        }

        void frmCadLoja_Load(object sender, EventArgs e)
        {
           if (StatusForm == Draberix.Models.enmStatusForm.fsInsert)
           {
              this.Text = "Novo Cadastro de Loja";
              // Both boxes receive the same server reading, so a new record shows equal
              // registration and change times.
              txtDataCadastro.AsDateTime = txtDataAlteracao.AsDateTime = Global.db.DateTimeServer();
              // This id only fills the read-only box. ToConfirm stores the id that sa.Insert
              // returns instead.
              int new_id = Global.dbu.GeneratorID("cad_loja", "id_cad_loja");
              txtID.AsInt = new_id;
           }
           else if (StatusForm == Draberix.Models.enmStatusForm.fsEdit)
           {
              this.Text = "Alteração de Cadastro de Loja";
              txtID.AsInt = ID.ToInt();
              
              DataSet ds = Global.db.AsDataset("select * from cad_loja where id_cad_loja = " + ID.ToInt());
              // If no row matches, the remaining controls keep their designer values.
              if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
              {
                 txtCodigo.AsInt = ConvertValue.ToInt("cod_loja", ds);
                 txtNome.Text = ConvertValue.ToString("nome_loja", ds);
                 txtDataCadastro.AsDateTime = ConvertValue.ToDateTime("dH_cadastro", ds);
                 txtDataAlteracao.AsDateTime = ConvertValue.ToDateTime("dH_alteracao", ds);
                 chkInativo.Checked = ConvertValue.ToBool("inativo", ds);
              }
           }
        }

        public override void ToConfirm()
        {
           if (!FaltaPreencher())
           {
              SqlAssistant sa = new SqlAssistant(Global.db, "cad_loja");
              sa.Clear();

              // One server timestamp is taken and reused for dh_alteracao and, on insert,
              // dh_cadastro, so both columns of a new row hold the same value.
              DateTime current_date = Global.db.DateTimeServer();
              sa.AddField("dh_alteracao", enmTypeDateField.DateTime, current_date);

              sa.AddField("cod_loja", txtCodigo.AsInt);
              sa.AddField("nome_loja", txtNome.Text);
              sa.AddField("inativo", chkInativo.Checked);

              // Stays false when StatusForm is neither insert nor edit, so no write happens and
              // base.ToConfirm is skipped.
              bool success = false;
              int new_id = 0;
              if (StatusForm == Draberix.Models.enmStatusForm.fsInsert)
              {
                 sa.AddField("dh_cadastro", enmTypeDateField.DateTime, current_date);
                 success = sa.Insert(out new_id, "id_cad_loja");
                 // ID is updated with the key returned by Insert, so it names the stored row from
                 // here on.
                 ID.CentralObject = new_id;
              }
              else if (StatusForm == Draberix.Models.enmStatusForm.fsEdit)
              {
                 new_id = ID.ToInt();
                 // The update is limited to the row whose id came from ID when the form was
                 // opened.
                 success = sa.Update("WHERE id_cad_loja  = " + new_id);
              }

              if (success)
              {
                 base.ToConfirm();
              }

           }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the text boxes created with it in InitializeComponent, so disposing
            // it releases them.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtID = new Draberix.Controls.talsatorTextBox(this.components);
            this.lblID = new System.Windows.Forms.Label();
            this.lblCodigo = new System.Windows.Forms.Label();
            this.txtCodigo = new Draberix.Controls.talsatorTextBox(this.components);
            this.lblNome = new System.Windows.Forms.Label();
            this.txtNome = new Draberix.Controls.talsatorTextBox(this.components);
            this.lblDataCadastro = new System.Windows.Forms.Label();
            this.txtDataCadastro = new Draberix.Controls.talsatorTextBox(this.components);
            this.lblDataAlteracao = new System.Windows.Forms.Label();
            this.txtDataAlteracao = new Draberix.Controls.talsatorTextBox(this.components);
            this.chkInativo = new System.Windows.Forms.CheckBox();
            this.tbGeneral.SuspendLayout();
            this.tcEdit.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbGeneral
            // 
            this.tbGeneral.Controls.Add(this.chkInativo);
            this.tbGeneral.Controls.Add(this.lblDataAlteracao);
            this.tbGeneral.Controls.Add(this.txtDataAlteracao);
            this.tbGeneral.Controls.Add(this.lblDataCadastro);
            this.tbGeneral.Controls.Add(this.txtDataCadastro);
            this.tbGeneral.Controls.Add(this.lblNome);
            this.tbGeneral.Controls.Add(this.txtNome);
            this.tbGeneral.Controls.Add(this.lblCodigo);
            this.tbGeneral.Controls.Add(this.txtCodigo);
            this.tbGeneral.Controls.Add(this.lblID);
            this.tbGeneral.Controls.Add(this.txtID);
            this.tbGeneral.Size = new System.Drawing.Size(410, 168);
            // 
            // tcEdit
            // 
            this.tcEdit.Size = new System.Drawing.Size(418, 194);
            this.tcEdit.TabIndex = 0;
            // 
            // btnCancelar
            // 
            this.btnCancelar.Location = new System.Drawing.Point(339, 207);
            this.btnCancelar.TabIndex = 2;
            // 
            // btnConfirmar
            // 
            this.btnConfirmar.Location = new System.Drawing.Point(245, 207);
            this.btnConfirmar.TabIndex = 1;
            // 
            // txtID
            // 
            this.txtID.AsDateTime = new System.DateTime(2012, 9, 14, 16, 6, 19, 644);
            this.txtID.AsDecimal = 0M;
            this.txtID.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.AsInteger;
            this.txtID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtID.DestacaValorNegativo = false;
            this.txtID.Enabled = false;
            this.txtID.Location = new System.Drawing.Point(16, 32);
            this.txtID.Name = "txtID";
            this.txtID.ReadOnly = true;
            this.txtID.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtID.Size = new System.Drawing.Size(124, 20);
            this.txtID.TabIndex = 1;
            this.txtID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtID.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // lblID
            // 
            this.lblID.AutoSize = true;
            this.lblID.Location = new System.Drawing.Point(13, 15);
            this.lblID.Name = "lblID";
            this.lblID.Size = new System.Drawing.Size(21, 13);
            this.lblID.TabIndex = 0;
            this.lblID.Text = "ID:";
            // 
            // lblCodigo
            // 
            this.lblCodigo.AutoSize = true;
            this.lblCodigo.Location = new System.Drawing.Point(143, 15);
            this.lblCodigo.Name = "lblCodigo";
            this.lblCodigo.Size = new System.Drawing.Size(43, 13);
            this.lblCodigo.TabIndex = 2;
            this.lblCodigo.Text = "Código:";
            // 
            // txtCodigo
            // 
            this.txtCodigo.AsDateTime = new System.DateTime(2012, 9, 14, 16, 6, 19, 640);
            this.txtCodigo.AsDecimal = 0M;
            this.txtCodigo.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.AsInteger;
            this.txtCodigo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCodigo.DestacaValorNegativo = false;
            this.txtCodigo.Location = new System.Drawing.Point(146, 32);
            this.txtCodigo.MaxLength = 8;
            this.txtCodigo.Name = "txtCodigo";
            this.txtCodigo.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCodigo.Size = new System.Drawing.Size(124, 20);
            this.txtCodigo.TabIndex = 3;
            this.txtCodigo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCodigo.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // lblNome
            // 
            this.lblNome.AutoSize = true;
            this.lblNome.Location = new System.Drawing.Point(13, 62);
            this.lblNome.Name = "lblNome";
            this.lblNome.Size = new System.Drawing.Size(38, 13);
            this.lblNome.TabIndex = 4;
            this.lblNome.Text = "Nome:";
            // 
            // txtNome
            // 
            this.txtNome.AsDateTime = new System.DateTime(2012, 9, 14, 16, 6, 19, 629);
            this.txtNome.AsDecimal = 0M;
            this.txtNome.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNome.DestacaValorNegativo = false;
            this.txtNome.Location = new System.Drawing.Point(16, 79);
            this.txtNome.MaxLength = 60;
            this.txtNome.Name = "txtNome";
            this.txtNome.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtNome.Size = new System.Drawing.Size(332, 20);
            this.txtNome.TabIndex = 5;
            this.txtNome.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // lblDataCadastro
            // 
            this.lblDataCadastro.AutoSize = true;
            this.lblDataCadastro.Location = new System.Drawing.Point(13, 110);
            this.lblDataCadastro.Name = "lblDataCadastro";
            this.lblDataCadastro.Size = new System.Drawing.Size(93, 13);
            this.lblDataCadastro.TabIndex = 6;
            this.lblDataCadastro.Text = "Data de Cadastro:";
            // 
            // txtDataCadastro
            // 
            this.txtDataCadastro.AsDateTime = new System.DateTime(2012, 9, 8, 15, 15, 47, 0);
            this.txtDataCadastro.AsDecimal = 0M;
            this.txtDataCadastro.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.AsDateTime;
            this.txtDataCadastro.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDataCadastro.DateFormat = Draberix.Controls.enmDateFormat.ddMMyyyyHHmmss;
            this.txtDataCadastro.DestacaValorNegativo = false;
            this.txtDataCadastro.Enabled = false;
            this.txtDataCadastro.Location = new System.Drawing.Point(16, 127);
            this.txtDataCadastro.Name = "txtDataCadastro";
            this.txtDataCadastro.ReadOnly = true;
            this.txtDataCadastro.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtDataCadastro.Size = new System.Drawing.Size(124, 20);
            this.txtDataCadastro.TabIndex = 7;
            this.txtDataCadastro.Text = "08/09/2012 15:15:47";
            this.txtDataCadastro.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtDataCadastro.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // lblDataAlteracao
            // 
            this.lblDataAlteracao.AutoSize = true;
            this.lblDataAlteracao.Location = new System.Drawing.Point(143, 110);
            this.lblDataAlteracao.Name = "lblDataAlteracao";
            this.lblDataAlteracao.Size = new System.Drawing.Size(96, 13);
            this.lblDataAlteracao.TabIndex = 8;
            this.lblDataAlteracao.Text = "Data de Alteração:";
            // 
            // txtDataAlteracao
            // 
            this.txtDataAlteracao.AsDateTime = new System.DateTime(2012, 9, 8, 15, 15, 42, 0);
            this.txtDataAlteracao.AsDecimal = 0M;
            this.txtDataAlteracao.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.AsDateTime;
            this.txtDataAlteracao.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDataAlteracao.DateFormat = Draberix.Controls.enmDateFormat.ddMMyyyyHHmmss;
            this.txtDataAlteracao.DestacaValorNegativo = false;
            this.txtDataAlteracao.Enabled = false;
            this.txtDataAlteracao.Location = new System.Drawing.Point(146, 127);
            this.txtDataAlteracao.Name = "txtDataAlteracao";
            this.txtDataAlteracao.ReadOnly = true;
            this.txtDataAlteracao.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtDataAlteracao.Size = new System.Drawing.Size(124, 20);
            this.txtDataAlteracao.TabIndex = 9;
            this.txtDataAlteracao.Text = "08/09/2012 15:15:42";
            this.txtDataAlteracao.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtDataAlteracao.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // chkInativo
            // 
            this.chkInativo.AutoSize = true;
            this.chkInativo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkInativo.Location = new System.Drawing.Point(333, 129);
            this.chkInativo.Name = "chkInativo";
            this.chkInativo.Size = new System.Drawing.Size(56, 17);
            this.chkInativo.TabIndex = 10;
            this.chkInativo.Text = "Inativo";
            this.chkInativo.UseVisualStyleBackColor = true;
            // 
            // frmCadLoja
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 236);
            this.Name = "frmCadLoja";
            this.ShowIcon = false;
            this.Text = "Cadastro de Loja";
            this.tbGeneral.ResumeLayout(false);
            this.tbGeneral.PerformLayout();
            this.tcEdit.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
