/*
 * Emulates a data-collector terminal in a window, exchanging data with the shared SM_CMT.Terminais
 * list. A 500 ms timer calls Receber, which finds the terminal whose NrTerminal matches the typed
 * collector number. It then shows that terminal's Pergunta title and prompt, re-enables the inputs
 * and moves any pending Impressao lines into the print box. Pressing Enter or Delete in the
 * command box calls Enviar, which writes a Resposta for the same terminal and disables the inputs
 * until a later tick finds the terminal again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Draberix.Class;

namespace Draberix.Cmt
{
    public class frmColetor : Form
    {
        private Panel panel1;

        private Panel panel2;

        private Panel panel3;

        private Panel pnlColetor;

        private Label lblDisplay;

        private Label lblComandos;

        private TextBox txtComandos;

        private Label lblNrColetor;

        private TextBox txtNrColetor;

        private Label lblInfo;

        private Timer tmrEmul;

        private Panel panel5;

        private TextBox txtImp;

        private IContainer components = null;

        public frmColetor()
        {
            this.InitializeComponent();
            // Puts the cursor in the command box at startup so keys go straight to the emulated
            // keypad.
            this.txtComandos.Select();
        }

        private void HabilitaComponentes(bool Habilitar)
        {
            this.txtComandos.Enabled = Habilitar;
            this.txtImp.Enabled = Habilitar;
            this.txtNrColetor.Enabled = Habilitar;
        }

        /// <summary>
        /// Typed text takes priority over the key name: an empty box with Enter sends "ENTER",
        /// while "123" sends "123". The box is cleared even when no terminal matches the number.
        /// </summary>
        private void Enviar(string Comando)
        {
            for (int i = 0; i < SM_CMT.Terminais.Count; i++)
            {
                if (ConvertValue.ToInt(this.txtNrColetor.Text) == SM_CMT.Terminais[i].NrTerminal)
                {
                    if (this.txtComandos.Text == "")
                    {
                        SM_CMT.Terminais[i].Resposta = Comando;
                    }
                    else
                    {
                        SM_CMT.Terminais[i].Resposta = this.txtComandos.Text;
                    }
                    this.HabilitaComponentes(false);
                    break;
                }
            }
            this.txtComandos.Text = "";
        }

        /// <summary>
        /// Returns the index of the first terminal with this number, or -1 when none matches.
        /// </summary>
        private int GetIdTermOfNrTerm(int NrTerm)
        {
            int result;
            for (int i = 0; i < SM_CMT.Terminais.Count; i++)
            {
                if (SM_CMT.Terminais[i].NrTerminal == NrTerm)
                {
                    result = i;
                    return result;
                }
            }
            result = -1;
            return result;
        }

        private void Receber()
        {
            int idTermOfNrTerm = this.GetIdTermOfNrTerm(ConvertValue.ToInt(this.txtNrColetor.Text));
            if (idTermOfNrTerm != -1)
            {
                if (SM_CMT.Terminais[idTermOfNrTerm].Pergunta != null && !string.IsNullOrEmpty(SM_CMT.Terminais[idTermOfNrTerm].Pergunta.Prompt))
                {
                    // The title is cut to 16 characters on the shared Pergunta object itself, then
                    // padded. For example, "ABC" becomes "ABC" plus 13 spaces, then a line break,
                    // then the prompt.
                    if (SM_CMT.Terminais[idTermOfNrTerm].Pergunta.Titulo.Length > 16)
                    {
                        SM_CMT.Terminais[idTermOfNrTerm].Pergunta.Titulo = SM_CMT.Terminais[idTermOfNrTerm].Pergunta.Titulo.Substring(0, 16);
                    }
                    this.lblDisplay.Text = SM_CMT.Terminais[idTermOfNrTerm].Pergunta.Titulo.PadRight(16, ' ') + "\n" + SM_CMT.Terminais[idTermOfNrTerm].Pergunta.Prompt;
                }
                if (!this.txtComandos.Enabled)
                {
                    this.HabilitaComponentes(true);
                    this.txtComandos.Focus();
                    this.txtComandos.Select();
                }
                // Always reads and removes item 0, so lines print in arrival order and are not
                // printed again on the next tick.
                while (SM_CMT.Terminais[idTermOfNrTerm].Impressao.Count > 0)
                {
                    TextBox impressao = this.txtImp;
                    impressao.Text += SM_CMT.Terminais[idTermOfNrTerm].Impressao[0] + "\r\n";
                    SM_CMT.Terminais[idTermOfNrTerm].Impressao.RemoveAt(0);
                }
            }
        }

        private void txtComandos_KeyDown(object sender, KeyEventArgs e)
        {
            // Key value 13 is Enter and 46 is Delete.
            if (e.KeyValue == 13)
            {
                this.Enviar("ENTER");
            }
            if (e.KeyValue == 46)
            {
                this.Enviar("DEL");
            }
        }

        private void tmrEmul_Tick(object sender, EventArgs e)
        {
            this.Receber();
        }

        /// <summary>
        /// Switching to another collector number clears the print output of the previous one.
        /// </summary>
        private void txtNrColetor_TextChanged(object sender, EventArgs e)
        {
            this.txtImp.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.panel3 = new Panel();
            this.txtImp = new TextBox();
            this.pnlColetor = new Panel();
            this.lblInfo = new Label();
            this.lblNrColetor = new Label();
            this.txtNrColetor = new TextBox();
            this.lblComandos = new Label();
            this.txtComandos = new TextBox();
            this.lblDisplay = new Label();
            this.tmrEmul = new Timer(this.components);
            this.panel5 = new Panel();
            this.panel3.SuspendLayout();
            this.pnlColetor.SuspendLayout();
            base.SuspendLayout();
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(744, 14);
            this.panel1.TabIndex = 0;
            this.panel2.Dock = DockStyle.Left;
            this.panel2.Location = new Point(0, 14);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(16, 504);
            this.panel2.TabIndex = 1;
            this.panel3.Controls.Add(this.txtImp);
            this.panel3.Dock = DockStyle.Bottom;
            this.panel3.Location = new Point(16, 235);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(728, 283);
            this.panel3.TabIndex = 3;
            this.txtImp.Dock = DockStyle.Fill;
            this.txtImp.Location = new Point(0, 0);
            this.txtImp.Multiline = true;
            this.txtImp.Name = "txtImp";
            this.txtImp.ScrollBars = ScrollBars.Both;
            this.txtImp.Size = new Size(728, 283);
            this.txtImp.TabIndex = 0;
            this.pnlColetor.Controls.Add(this.lblInfo);
            this.pnlColetor.Controls.Add(this.lblNrColetor);
            this.pnlColetor.Controls.Add(this.txtNrColetor);
            this.pnlColetor.Controls.Add(this.lblComandos);
            this.pnlColetor.Controls.Add(this.txtComandos);
            this.pnlColetor.Controls.Add(this.lblDisplay);
            this.pnlColetor.Dock = DockStyle.Fill;
            this.pnlColetor.Location = new Point(16, 14);
            this.pnlColetor.Name = "pnlColetor";
            this.pnlColetor.Size = new Size(728, 221);
            this.pnlColetor.TabIndex = 4;
            this.lblInfo.AutoSize = true;
            this.lblInfo.Font = new Font("Verdana", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblInfo.Location = new Point(322, 190);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(386, 23);
            this.lblInfo.TabIndex = 5;
            this.lblInfo.Text = "Pressione <Enter> para Transmitir";
            this.lblNrColetor.Location = new Point(8, 179);
            this.lblNrColetor.Name = "lblNrColetor";
            this.lblNrColetor.Size = new Size(57, 13);
            this.lblNrColetor.TabIndex = 3;
            this.lblNrColetor.Text = "Nr. Coletor";
            this.txtNrColetor.Location = new Point(6, 195);
            this.txtNrColetor.MaxLength = 9;
            this.txtNrColetor.Name = "txtNrColetor";
            this.txtNrColetor.Size = new Size(100, 20);
            this.txtNrColetor.TabIndex = 4;
            this.txtNrColetor.TextChanged += new EventHandler(this.txtNrColetor_TextChanged);
            this.lblComandos.Font = new Font("Verdana", 15.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblComandos.Location = new Point(6, 118);
            this.lblComandos.Name = "lblComandos";
            this.lblComandos.Size = new Size(123, 24);
            this.lblComandos.TabIndex = 1;
            this.lblComandos.Text = "Comandos";
            this.txtComandos.Font = new Font("Microsoft Sans Serif", 15.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.txtComandos.Location = new Point(6, 145);
            this.txtComandos.MaxLength = 20;
            this.txtComandos.Name = "txtComandos";
            this.txtComandos.Size = new Size(702, 31);
            this.txtComandos.TabIndex = 2;
            this.txtComandos.KeyDown += new KeyEventHandler(this.txtComandos_KeyDown);
            this.lblDisplay.BackColor = Color.LimeGreen;
            this.lblDisplay.BorderStyle = BorderStyle.Fixed3D;
            this.lblDisplay.Dock = DockStyle.Top;
            this.lblDisplay.Font = new Font("Courier New", 36f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDisplay.Location = new Point(0, 0);
            this.lblDisplay.Name = "lblDisplay";
            this.lblDisplay.Size = new Size(728, 116);
            this.lblDisplay.TabIndex = 0;
            this.tmrEmul.Enabled = true;
            this.tmrEmul.Interval = 500;
            this.tmrEmul.Tick += new EventHandler(this.tmrEmul_Tick);
            this.panel5.Dock = DockStyle.Right;
            this.panel5.Location = new Point(730, 14);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(14, 221);
            this.panel5.TabIndex = 2;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(744, 518);
            base.ControlBox = false;
            base.Controls.Add(this.panel5);
            base.Controls.Add(this.pnlColetor);
            base.Controls.Add(this.panel3);
            base.Controls.Add(this.panel2);
            base.Controls.Add(this.panel1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmColetor";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Emulador Coletor";
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.pnlColetor.ResumeLayout(false);
            this.pnlColetor.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
