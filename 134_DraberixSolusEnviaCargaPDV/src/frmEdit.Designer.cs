using System;
using System.Drawing;
using System.Windows.Forms;
using Draberix.Controls;

namespace Draberix.Solus.EnviaCargaPDV
{
  internal partial class frmEdit
  {
    private System.ComponentModel.IContainer components = null;
    private Panel pnlBottom;
    private Panel pnlTop;
    private talsatorTextBox txtCampoPrimario1;
    private Label label4;
    private CheckBox cbGeraAbertura;
    private CheckBox cbVerInativos;
    private CheckBox cbValData;
    private talsatorTextBox txtAlias;
    private Label label3;
    private talsatorTextBox txtTabela;
    private Label label2;
    private talsatorTextBox txtTitulo;
    private Label label1;
    private Panel pnlFill;
    private GroupBox groupBox1;
    private talsatorTextBox txtSql;
    private Button btnConfirmar;
    private Button btnCancelar;
    private talsatorTextBox txtCampoPrimario2;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      pnlBottom = new Panel();
      btnConfirmar = new Button();
      btnCancelar = new Button();
      pnlTop = new Panel();
      txtCampoPrimario1 = new talsatorTextBox(components);
      label4 = new Label();
      cbGeraAbertura = new CheckBox();
      cbVerInativos = new CheckBox();
      cbValData = new CheckBox();
      txtAlias = new talsatorTextBox(components);
      label3 = new Label();
      txtTabela = new talsatorTextBox(components);
      label2 = new Label();
      txtTitulo = new talsatorTextBox(components);
      label1 = new Label();
      pnlFill = new Panel();
      groupBox1 = new GroupBox();
      txtSql = new talsatorTextBox(components);
      txtCampoPrimario2 = new talsatorTextBox(components);
      pnlBottom.SuspendLayout();
      pnlTop.SuspendLayout();
      pnlFill.SuspendLayout();
      groupBox1.SuspendLayout();
      SuspendLayout();
      //
      // pnlBottom
      //
      pnlBottom.Controls.Add(btnConfirmar);
      pnlBottom.Controls.Add(btnCancelar);
      pnlBottom.Dock = DockStyle.Bottom;
      pnlBottom.Location = new Point(0, 436);
      pnlBottom.Name = "pnlBottom";
      pnlBottom.Size = new Size(736, 50);
      pnlBottom.TabIndex = 2;
      //
      // btnConfirmar
      //
      btnConfirmar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      btnConfirmar.Location = new Point(538, 15);
      btnConfirmar.Name = "btnConfirmar";
      btnConfirmar.Size = new Size(90, 23);
      btnConfirmar.TabIndex = 0;
      btnConfirmar.Text = "Confirmar F5";
      btnConfirmar.UseVisualStyleBackColor = true;
      btnConfirmar.Click += new EventHandler(btnConfirmar_Click);
      //
      // btnCancelar
      //
      btnCancelar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      btnCancelar.Location = new Point(634, 15);
      btnCancelar.Name = "btnCancelar";
      btnCancelar.Size = new Size(90, 23);
      btnCancelar.TabIndex = 1;
      btnCancelar.Text = "Cancelar F4";
      btnCancelar.UseVisualStyleBackColor = true;
      btnCancelar.Click += new EventHandler(btnCancelar_Click);
      //
      // pnlTop
      //
      pnlTop.Controls.Add(txtCampoPrimario2);
      pnlTop.Controls.Add(txtCampoPrimario1);
      pnlTop.Controls.Add(label4);
      pnlTop.Controls.Add(cbGeraAbertura);
      pnlTop.Controls.Add(cbVerInativos);
      pnlTop.Controls.Add(cbValData);
      pnlTop.Controls.Add(txtAlias);
      pnlTop.Controls.Add(label3);
      pnlTop.Controls.Add(txtTabela);
      pnlTop.Controls.Add(label2);
      pnlTop.Controls.Add(txtTitulo);
      pnlTop.Controls.Add(label1);
      pnlTop.Dock = DockStyle.Top;
      pnlTop.Location = new Point(0, 0);
      pnlTop.Name = "pnlTop";
      pnlTop.Size = new Size(736, 100);
      pnlTop.TabIndex = 0;
      //
      // txtCampoPrimario1
      //
      txtCampoPrimario1.AsDateTime = new DateTime(2009, 11, 30, 13, 31, 10, 46);
      txtCampoPrimario1.AsDecimal = 0m;
      txtCampoPrimario1.CharacterCasing = CharacterCasing.Upper;
      txtCampoPrimario1.DestacaValorNegativo = false;
      txtCampoPrimario1.Font = new Font("Courier New", 9.75f);
      txtCampoPrimario1.Location = new Point(15, 64);
      txtCampoPrimario1.Name = "txtCampoPrimario1";
      txtCampoPrimario1.SelectedColor = SystemColors.Info;
      txtCampoPrimario1.Size = new Size(175, 22);
      txtCampoPrimario1.TabIndex = 7;
      txtCampoPrimario1.UnSelectedColor = SystemColors.Window;
      //
      // label4
      //
      label4.AutoSize = true;
      label4.Location = new Point(12, 48);
      label4.Name = "label4";
      label4.Size = new Size(140, 13);
      label4.TabIndex = 6;
      label4.Text = "Campo Primário (no Db Pdv)";
      //
      // cbGeraAbertura
      //
      cbGeraAbertura.AutoSize = true;
      cbGeraAbertura.Location = new Point(614, 67);
      cbGeraAbertura.Name = "cbGeraAbertura";
      cbGeraAbertura.Size = new Size(110, 17);
      cbGeraAbertura.TabIndex = 11;
      cbGeraAbertura.Text = "Gerar na Abertura";
      cbGeraAbertura.UseVisualStyleBackColor = true;
      //
      // cbVerInativos
      //
      cbVerInativos.AutoSize = true;
      cbVerInativos.Location = new Point(507, 64);
      cbVerInativos.Name = "cbVerInativos";
      cbVerInativos.Size = new Size(101, 17);
      cbVerInativos.TabIndex = 10;
      cbVerInativos.Text = "Verifica Inativos";
      cbVerInativos.UseVisualStyleBackColor = true;
      //
      // cbValData
      //
      cbValData.AutoSize = true;
      cbValData.Location = new Point(377, 64);
      cbValData.Name = "cbValData";
      cbValData.Size = new Size(124, 17);
      cbValData.TabIndex = 9;
      cbValData.Text = "Validar a data e hora";
      cbValData.UseVisualStyleBackColor = true;
      //
      // txtAlias
      //
      txtAlias.AsDateTime = new DateTime(2009, 11, 30, 13, 31, 10, 78);
      txtAlias.AsDecimal = 0m;
      txtAlias.CharacterCasing = CharacterCasing.Upper;
      txtAlias.DestacaValorNegativo = false;
      txtAlias.Font = new Font("Courier New", 9.75f);
      txtAlias.Location = new Point(609, 25);
      txtAlias.Name = "txtAlias";
      txtAlias.SelectedColor = SystemColors.Info;
      txtAlias.Size = new Size(121, 22);
      txtAlias.TabIndex = 5;
      txtAlias.UnSelectedColor = SystemColors.Window;
      //
      // label3
      //
      label3.AutoSize = true;
      label3.Location = new Point(606, 9);
      label3.Name = "label3";
      label3.Size = new Size(53, 13);
      label3.TabIndex = 2;
      label3.Text = "SQL Alias";
      //
      // txtTabela
      //
      txtTabela.AsDateTime = new DateTime(2009, 11, 30, 13, 31, 10, 93);
      txtTabela.AsDecimal = 0m;
      txtTabela.CharacterCasing = CharacterCasing.Upper;
      txtTabela.DestacaValorNegativo = false;
      txtTabela.Font = new Font("Courier New", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
      txtTabela.Location = new Point(333, 25);
      txtTabela.Name = "txtTabela";
      txtTabela.SelectedColor = SystemColors.Info;
      txtTabela.Size = new Size(270, 22);
      txtTabela.TabIndex = 4;
      txtTabela.UnSelectedColor = SystemColors.Window;
      //
      // label2
      //
      label2.AutoSize = true;
      label2.Location = new Point(330, 9);
      label2.Name = "label2";
      label2.Size = new Size(100, 13);
      label2.TabIndex = 1;
      label2.Text = "Tabela (no Db Pdv)";
      //
      // txtTitulo
      //
      txtTitulo.AsDateTime = new DateTime(2009, 11, 30, 13, 31, 10, 109);
      txtTitulo.AsDecimal = 0m;
      txtTitulo.DestacaValorNegativo = false;
      txtTitulo.Location = new Point(15, 25);
      txtTitulo.Name = "txtTitulo";
      txtTitulo.SelectedColor = SystemColors.Info;
      txtTitulo.Size = new Size(312, 20);
      txtTitulo.TabIndex = 3;
      txtTitulo.UnSelectedColor = SystemColors.Window;
      //
      // label1
      //
      label1.AutoSize = true;
      label1.Location = new Point(12, 9);
      label1.Name = "label1";
      label1.Size = new Size(35, 13);
      label1.TabIndex = 0;
      label1.Text = "Título";
      //
      // pnlFill
      //
      pnlFill.Controls.Add(groupBox1);
      pnlFill.Dock = DockStyle.Fill;
      pnlFill.Location = new Point(0, 100);
      pnlFill.Name = "pnlFill";
      pnlFill.Size = new Size(736, 336);
      pnlFill.TabIndex = 1;
      //
      // groupBox1
      //
      groupBox1.Controls.Add(txtSql);
      groupBox1.Dock = DockStyle.Fill;
      groupBox1.Location = new Point(0, 0);
      groupBox1.Name = "groupBox1";
      groupBox1.Size = new Size(736, 336);
      groupBox1.TabIndex = 0;
      groupBox1.TabStop = false;
      groupBox1.Text = "SQL (Pesquisa no Servidor)";
      //
      // txtSql
      //
      txtSql.AsDateTime = new DateTime(2009, 11, 30, 13, 31, 10, 125);
      txtSql.AsDecimal = 0m;
      txtSql.CharacterCasing = CharacterCasing.Upper;
      txtSql.DestacaValorNegativo = false;
      txtSql.Dock = DockStyle.Fill;
      txtSql.Font = new Font("Courier New", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
      txtSql.Location = new Point(3, 16);
      txtSql.Multiline = true;
      txtSql.Name = "txtSql";
      txtSql.ScrollBars = ScrollBars.Both;
      txtSql.SelectedColor = SystemColors.Info;
      txtSql.Size = new Size(730, 317);
      txtSql.TabIndex = 0;
      txtSql.UnSelectedColor = SystemColors.Window;
      txtSql.WordWrap = false;
      //
      // txtCampoPrimario2
      //
      txtCampoPrimario2.AsDateTime = new DateTime(2009, 11, 30, 13, 31, 10, 46);
      txtCampoPrimario2.AsDecimal = 0m;
      txtCampoPrimario2.CharacterCasing = CharacterCasing.Upper;
      txtCampoPrimario2.DestacaValorNegativo = false;
      txtCampoPrimario2.Font = new Font("Courier New", 9.75f);
      txtCampoPrimario2.Location = new Point(196, 64);
      txtCampoPrimario2.Name = "txtCampoPrimario2";
      txtCampoPrimario2.SelectedColor = SystemColors.Info;
      txtCampoPrimario2.Size = new Size(175, 22);
      txtCampoPrimario2.TabIndex = 8;
      txtCampoPrimario2.UnSelectedColor = SystemColors.Window;
      //
      // frmEdit
      //
      AutoScaleDimensions = new SizeF(6f, 13f);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(736, 486);
      Controls.Add(pnlFill);
      Controls.Add(pnlTop);
      Controls.Add(pnlBottom);
      Name = "frmEdit";
      Text = "Editar Configurações";
      Load += new EventHandler(frmEdit_Load);
      pnlBottom.ResumeLayout(false);
      pnlTop.ResumeLayout(false);
      pnlTop.PerformLayout();
      pnlFill.ResumeLayout(false);
      groupBox1.ResumeLayout(false);
      groupBox1.PerformLayout();
      ResumeLayout(false);
    }
  }
}
