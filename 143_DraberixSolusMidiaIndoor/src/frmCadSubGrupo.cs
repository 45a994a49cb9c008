/*
 * Edits one row of the cad_subgrupo table in a dialog built on mdlBaseEdit, which supplies
 * StatusForm and ID. On Load, OnLoad sets the caption by mode and, when editing, reads the row
 * matching ID into the controls. On confirm, ToConfirm checks that the three codes are positive
 * and the description is filled. It then inserts or updates the same five columns, and calls the
 * base confirm only if the write reports success. The ID and code boxes are disabled and
 * read-only, so only the description and the Inativo flag can be edited by the user.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Draberix.ExtensionMethods;
using Draberix.Sql_Assistant;
using Draberix.Functions;
using Draberix.Dialog;
using Draberix.Models;
using Draberix.Controls;
using Draberix.LogEvents;
using Draberix.Class;

namespace Draberix.Solus.MidiaIndoor
{
    public class frmCadSubGrupo : mdlBaseEdit
    {
        #region Variaveis - Definição
        private Draberix.Controls.talsatorTextBox txtCodigoGrupo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkInativo;
        private Draberix.Controls.talsatorTextBox txtCodigoGenero;
        private System.Windows.Forms.Label lblNome;
        private System.Windows.Forms.Label lblCodigo;
        private Draberix.Controls.talsatorTextBox txtNome;
        private Draberix.Controls.talsatorTextBox txtCodigoSubGrupo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblID;
        private Draberix.Controls.talsatorTextBox txtID;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Construtor

        public frmCadSubGrupo()
        {
            InitializeComponent();
            // This caption is kept only when StatusForm is neither frmNew nor frmEdit, because
            // OnLoad replaces it in those two modes.
            this.Text = "Cadastro de Sub-Grupo";
            // OnLoad runs at Load rather than here, so it sees StatusForm and ID as they are when
            // the form is shown, not as they were at construction.
            this.Load += new EventHandler(frmCadLoja_Load);
        }
        #endregion

        #region Validação

        /// <summary>
        /// ToConfirm writes only when this returns false. Each Add pairs a control and a label with
        /// a condition that marks the field as missing, so a code of 0 or less, or a blank
        /// description, blocks the save.
        /// </summary>
        private bool FaltaPreencher()
        {
            Draberix.Controls.ValidadeField o = new Draberix.Controls.ValidadeField();
            o.Add(txtCodigoGenero, "* Código Gênero", txtCodigoGenero.AsInt <= 0);
            o.Add(txtCodigoGenero, "* Código Grupo", txtCodigoGrupo.AsInt <= 0);
            o.Add(txtCodigoGenero, "* Código Sub-Grupo", txtCodigoSubGrupo.AsInt <= 0);
            o.Add(txtNome, "* Descrição", string.IsNullOrEmpty(this.txtNome.Text));
            return  o.Exec("Falta preencher: ", false, true);
        }
        #endregion

        #region Funcções

        public override void ToConfirm()
        {
            if (!FaltaPreencher())
            {
                SqlAssistant oSql = new SqlAssistant(Global.db, "cad_subgrupo");
                oSql.Clear();

                DateTime dtNow = Global.db.DateTimeServer();
                oSql.AddField("cod_subgrupo", txtCodigoSubGrupo.AsInt);
                oSql.AddField("cod_genero", txtCodigoGenero.AsInt);
                oSql.AddField("cod_grupo", txtCodigoGrupo.AsInt);
                oSql.AddField("descricao", this.txtNome.Text);
                oSql.AddField("inativo", chkInativo.Checked);
                bool ok = false;

                #region Controle de Status
                // Any StatusForm other than frmNew or frmEdit leaves ok false, so nothing is
                // written and the base confirm is skipped.
                switch (this.StatusForm)
                {
                    case enmStatusForm.frmNew:
                        ok = oSql.Insert();
                        break;

                    case enmStatusForm.frmEdit:
                        // The key is the same ID that OnLoad used to read the row; for example, ID
                        // 12 gives "WHERE id_cad_subgrupo  = 12".
                        ok = oSql.Update("WHERE id_cad_subgrupo  = " + this.ID.ToInt());
                        break;
                }
                #endregion

                #region Monitoramento e Log Sistema
                // A failed insert or update skips the base confirm step.
                if (ok)
                {
                    base.ToConfirm();
                }
                #endregion
            }
        }

        #endregion

        #region Eventos de Ação

        private void OnLoad()
        {
            switch (this.StatusForm)
            {
                case enmStatusForm.frmNew:
                    this.Text = "Novo Cadastro de Sub-Grupo";
                    break;
                case enmStatusForm.frmEdit:
                    this.Text = "Alteração de Cadastro de Sub-Grupo";
                    txtID.AsInt = ID.ToInt();
                    // If no row matches, txtID still shows the ID while the other fields keep
                    // their designer defaults.
                    DataSet ds = Global.db.AsDataset("select * from cad_subgrupo where id_cad_subgrupo = " + this.ID.ToInt());
                    if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        txtCodigoSubGrupo.AsInt = ConvertValue.ToInt("cod_subgrupo", ds);
                        txtCodigoGrupo.AsInt = ConvertValue.ToInt("cod_grupo", ds);
                        txtNome.Text = ConvertValue.ToString("descricao", ds);
                        txtCodigoGenero.AsInt = ConvertValue.ToInt("cod_genero", ds);
                        chkInativo.Checked = ConvertValue.ToBool("inativo", ds);
                    }
                    break;
            }
            // Focus goes to the description because the other text boxes are disabled.
            this.txtNome.Focus();
            this.txtNome.Select();
        }

        void frmCadLoja_Load(object sender, EventArgs e)
        {
            OnLoad();
        }

        #endregion

        #region Construtor e Dispose

        /// <summary>
        /// The components container owns the talsatorTextBox instances created with it, so
        /// disposing it releases them.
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
        /// Tab indices run from the ID box through the code boxes to the description and Inativo;
        /// Confirmar and Cancelar follow the tab control as 1 and 2.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtCodigoGrupo = new Draberix.Controls.talsatorTextBox(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.chkInativo = new System.Windows.Forms.CheckBox();
            this.txtCodigoGenero = new Draberix.Controls.talsatorTextBox(this.components);
            this.lblNome = new System.Windows.Forms.Label();
            this.lblCodigo = new System.Windows.Forms.Label();
            this.txtNome = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtCodigoSubGrupo = new Draberix.Controls.talsatorTextBox(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.lblID = new System.Windows.Forms.Label();
            this.txtID = new Draberix.Controls.talsatorTextBox(this.components);
            this.tbGeneral.SuspendLayout();
            this.tcEdit.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbGeneral
            // 
            this.tbGeneral.BackColor = System.Drawing.SystemColors.Window;
            this.tbGeneral.Controls.Add(this.lblID);
            this.tbGeneral.Controls.Add(this.txtID);
            this.tbGeneral.Controls.Add(this.txtCodigoSubGrupo);
            this.tbGeneral.Controls.Add(this.label2);
            this.tbGeneral.Controls.Add(this.txtCodigoGrupo);
            this.tbGeneral.Controls.Add(this.label1);
            this.tbGeneral.Controls.Add(this.chkInativo);
            this.tbGeneral.Controls.Add(this.txtCodigoGenero);
            this.tbGeneral.Controls.Add(this.lblNome);
            this.tbGeneral.Controls.Add(this.lblCodigo);
            this.tbGeneral.Controls.Add(this.txtNome);
            this.tbGeneral.Size = new System.Drawing.Size(409, 194);
            this.tbGeneral.UseVisualStyleBackColor = false;
            // 
            // tcEdit
            // 
            this.tcEdit.Size = new System.Drawing.Size(417, 220);
            this.tcEdit.TabIndex = 0;
            // 
            // btnCancelar
            // 
            this.btnCancelar.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancelar.Location = new System.Drawing.Point(338, 233);
            this.btnCancelar.TabIndex = 2;
            this.btnCancelar.UseVisualStyleBackColor = false;
            // 
            // btnConfirmar
            // 
            this.btnConfirmar.BackColor = System.Drawing.SystemColors.Control;
            this.btnConfirmar.Location = new System.Drawing.Point(244, 233);
            this.btnConfirmar.TabIndex = 1;
            this.btnConfirmar.UseVisualStyleBackColor = false;
            // 
            // txtCodigoGrupo
            // 
            this.txtCodigoGrupo.AsDateTime = new System.DateTime(2012, 12, 18, 8, 18, 17, 626);
            this.txtCodigoGrupo.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodigoGrupo.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Inteiro;
            this.txtCodigoGrupo.BackColor = System.Drawing.SystemColors.Window;
            this.txtCodigoGrupo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCodigoGrupo.DestacaValorNegativo = false;
            this.txtCodigoGrupo.Enabled = false;
            this.txtCodigoGrupo.Location = new System.Drawing.Point(143, 78);
            this.txtCodigoGrupo.MaxLength = 8;
            this.txtCodigoGrupo.Name = "txtCodigoGrupo";
            this.txtCodigoGrupo.ReadOnly = true;
            this.txtCodigoGrupo.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCodigoGrupo.Size = new System.Drawing.Size(122, 20);
            this.txtCodigoGrupo.TabIndex = 5;
            this.txtCodigoGrupo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCodigoGrupo.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(140, 62);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Cód. Grupo:";
            // 
            // chkInativo
            // 
            this.chkInativo.AutoSize = true;
            this.chkInativo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkInativo.Location = new System.Drawing.Point(333, 161);
            this.chkInativo.Name = "chkInativo";
            this.chkInativo.Size = new System.Drawing.Size(56, 17);
            this.chkInativo.TabIndex = 10;
            this.chkInativo.Text = "Inativo";
            this.chkInativo.UseVisualStyleBackColor = true;
            // 
            // txtCodigoGenero
            // 
            this.txtCodigoGenero.AsDateTime = new System.DateTime(2012, 12, 18, 8, 18, 17, 636);
            this.txtCodigoGenero.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodigoGenero.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Inteiro;
            this.txtCodigoGenero.BackColor = System.Drawing.SystemColors.Window;
            this.txtCodigoGenero.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCodigoGenero.DestacaValorNegativo = false;
            this.txtCodigoGenero.Enabled = false;
            this.txtCodigoGenero.Location = new System.Drawing.Point(16, 78);
            this.txtCodigoGenero.MaxLength = 8;
            this.txtCodigoGenero.Name = "txtCodigoGenero";
            this.txtCodigoGenero.ReadOnly = true;
            this.txtCodigoGenero.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCodigoGenero.Size = new System.Drawing.Size(122, 20);
            this.txtCodigoGenero.TabIndex = 3;
            this.txtCodigoGenero.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCodigoGenero.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // lblNome
            // 
            this.lblNome.AutoSize = true;
            this.lblNome.Location = new System.Drawing.Point(13, 108);
            this.lblNome.Name = "lblNome";
            this.lblNome.Size = new System.Drawing.Size(58, 13);
            this.lblNome.TabIndex = 8;
            this.lblNome.Text = "Descrição:";
            // 
            // lblCodigo
            // 
            this.lblCodigo.AutoSize = true;
            this.lblCodigo.Location = new System.Drawing.Point(13, 61);
            this.lblCodigo.Name = "lblCodigo";
            this.lblCodigo.Size = new System.Drawing.Size(70, 13);
            this.lblCodigo.TabIndex = 2;
            this.lblCodigo.Text = "Cód. Gênero:";
            // 
            // txtNome
            // 
            this.txtNome.AsDateTime = new System.DateTime(2012, 12, 18, 8, 18, 17, 636);
            this.txtNome.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtNome.BackColor = System.Drawing.SystemColors.Window;
            this.txtNome.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNome.DestacaValorNegativo = false;
            this.txtNome.Location = new System.Drawing.Point(16, 125);
            this.txtNome.MaxLength = 80;
            this.txtNome.Name = "txtNome";
            this.txtNome.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtNome.Size = new System.Drawing.Size(375, 20);
            this.txtNome.TabIndex = 9;
            this.txtNome.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // txtCodigoSubGrupo
            // 
            this.txtCodigoSubGrupo.AsDateTime = new System.DateTime(2012, 12, 18, 8, 18, 17, 616);
            this.txtCodigoSubGrupo.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodigoSubGrupo.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Inteiro;
            this.txtCodigoSubGrupo.BackColor = System.Drawing.SystemColors.Window;
            this.txtCodigoSubGrupo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCodigoSubGrupo.DestacaValorNegativo = false;
            this.txtCodigoSubGrupo.Enabled = false;
            this.txtCodigoSubGrupo.Location = new System.Drawing.Point(270, 78);
            this.txtCodigoSubGrupo.MaxLength = 8;
            this.txtCodigoSubGrupo.Name = "txtCodigoSubGrupo";
            this.txtCodigoSubGrupo.ReadOnly = true;
            this.txtCodigoSubGrupo.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCodigoSubGrupo.Size = new System.Drawing.Size(122, 20);
            this.txtCodigoSubGrupo.TabIndex = 7;
            this.txtCodigoSubGrupo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCodigoSubGrupo.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(267, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(86, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Cód. Sub-Grupo:";
            // 
            // lblID
            // 
            this.lblID.AutoSize = true;
            this.lblID.Location = new System.Drawing.Point(13, 14);
            this.lblID.Name = "lblID";
            this.lblID.Size = new System.Drawing.Size(21, 13);
            this.lblID.TabIndex = 0;
            this.lblID.Text = "ID:";
            // 
            // txtID
            // 
            this.txtID.AsDateTime = new System.DateTime(2012, 12, 18, 8, 18, 17, 616);
            this.txtID.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtID.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Inteiro;
            this.txtID.BackColor = System.Drawing.SystemColors.Window;
            this.txtID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtID.DestacaValorNegativo = false;
            this.txtID.Enabled = false;
            this.txtID.Location = new System.Drawing.Point(16, 31);
            this.txtID.Name = "txtID";
            this.txtID.ReadOnly = true;
            this.txtID.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtID.Size = new System.Drawing.Size(124, 20);
            this.txtID.TabIndex = 1;
            this.txtID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtID.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // frmCadSubGrupo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(433, 262);
            this.Name = "frmCadSubGrupo";
            this.Text = "frmCadSubGrupo";
            this.tbGeneral.ResumeLayout(false);
            this.tbGeneral.PerformLayout();
            this.tcEdit.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
