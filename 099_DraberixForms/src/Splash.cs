using System;
using System.Drawing;
using System.Windows.Forms;
using Draberix.Log_Events;

namespace Draberix.Forms
{
	public class Splash : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ProgressBar pbSplash;
        private System.Windows.Forms.Label lblModulo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblRazaoSocial;
        private System.Windows.Forms.Label lblCopyRight;
        private System.Windows.Forms.Label lblStatus;

        LogEvents Log                                   = new LogEvents();
        private System.Drawing.Bitmap Imagem            = null;

		/// <summary>
		/// Variável de designer necessária.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Splash()
		{
			// 
			// Necessário para o suporte ao Windows Forms Designer
			//
			InitializeComponent();
		}

        public void Exibir(int maxProgress, string NomeModulo, Bitmap b)
        {
            try
            {
                Imagem                          = b;

                // A maximum of 0 hides the bar and sets the form height to 320. Maximum then keeps
                // the ProgressBar default of 100.
                if (maxProgress != 0)
                {
                    pbSplash.Maximum    = maxProgress;
                }
                else
                {
                    pbSplash.Visible    = false;
                    this.Height         = 320;
                }
                pbSplash.Value                  = 0;

                lblModulo.Text                  = NomeModulo;
                lblCopyRight.Text               = " Copyright © 1998-" + DateTime.Now.ToString("yyyy") + " Contoso Sistemas. Todos os \n direitos reservados. Este programa é protegido por leis de \n direitos autorais (copyright).";
                base.Show();
                // Paints the window at once, before control returns to the caller.
                this.Refresh();
            }
            catch (Exception e)
            {
                Log.Save(e);                
            }
        }

        public void Empresa(string RazaoSicial)
        {            
            lblRazaoSocial.Text             = RazaoSicial;         
        }

        public void AddProgress()
        {
            AddProgress("");
        }

        public void AddProgress(string msgProgress)
        {
            try
            {
                // Each call adds 1. Going past Maximum makes ProgressBar throw, and the exception
                // is logged; because the status text is assigned after this line, it is not
                // updated in that case.
                pbSplash.Value                  = pbSplash.Value + 1;
                lblStatus.Text                  = msgProgress;
                // Processes pending paints synchronously so the new value and text appear even
                // while the caller stays busy.
                this.Update();
            }
            catch (Exception e)
            {
                Log.Save(e);
            }
        }


        public void Esconder()
        {
            try
            {
                Close();            
            }
            catch (Exception e)
            {
                Log.Save(e);
            }
        }
        


        /// <summary>
        /// Draws the image over the client area, leaving the bottom 12 pixels for the bar when it
        /// is visible. It then draws a 1-pixel black border; width and height are reduced by 1
        /// because DrawRectangle includes its right and bottom edges.
        /// </summary>
        private void Splash_Paint(object sender, PaintEventArgs e)
        {
            Rectangle Rect      = ClientRectangle;
            if (pbSplash.Visible)
            {
                Rect.Height        = Rect.Height - 12;
            }

            e.Graphics.DrawImage(Imagem, Rect);

            Rect                = ClientRectangle;
            Rect.Width         -= 1;
            Rect.Height        -= 1;
            e.Graphics.DrawRectangle(System.Drawing.Pens.Black, Rect);
        }

		/// <summary>
		/// Limpar os recursos que estão sendo usados.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Código gerado pelo Windows Form Designer
		/// <summary>
		/// Método necessário para suporte ao Designer - não modifique 
		/// o conteúdo deste método com o editor de código.
		/// </summary>
		private void InitializeComponent()
		{
            this.pbSplash = new System.Windows.Forms.ProgressBar();
            this.lblModulo = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblRazaoSocial = new System.Windows.Forms.Label();
            this.lblCopyRight = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pbSplash
            // 
            this.pbSplash.BackColor = System.Drawing.Color.LightGray;
            this.pbSplash.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pbSplash.ForeColor = System.Drawing.Color.SlateGray;
            this.pbSplash.Location = new System.Drawing.Point(0, 333);
            this.pbSplash.Name = "pbSplash";
            this.pbSplash.Size = new System.Drawing.Size(550, 12);
            this.pbSplash.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pbSplash.TabIndex = 3;
            this.pbSplash.Value = 50;
            // 
            // lblModulo
            // 
            this.lblModulo.AutoSize = true;
            this.lblModulo.BackColor = System.Drawing.Color.Transparent;
            this.lblModulo.Location = new System.Drawing.Point(12, 9);
            this.lblModulo.Name = "lblModulo";
            this.lblModulo.Size = new System.Drawing.Size(42, 13);
            this.lblModulo.TabIndex = 4;
            this.lblModulo.Text = "Módulo";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(12, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(167, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Este sistema esta licenciado para:";
            // 
            // lblRazaoSocial
            // 
            this.lblRazaoSocial.AutoSize = true;
            this.lblRazaoSocial.BackColor = System.Drawing.Color.Transparent;
            this.lblRazaoSocial.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblRazaoSocial.Location = new System.Drawing.Point(12, 54);
            this.lblRazaoSocial.Name = "lblRazaoSocial";
            this.lblRazaoSocial.Size = new System.Drawing.Size(70, 13);
            this.lblRazaoSocial.TabIndex = 6;
            this.lblRazaoSocial.Text = "Aguarde ...";
            // 
            // lblCopyRight
            // 
            this.lblCopyRight.BackColor = System.Drawing.Color.Transparent;
            this.lblCopyRight.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblCopyRight.Location = new System.Drawing.Point(0, 288);
            this.lblCopyRight.Name = "lblCopyRight";
            this.lblCopyRight.Size = new System.Drawing.Size(550, 45);
            this.lblCopyRight.TabIndex = 7;
            this.lblCopyRight.Text = "Copyright © 1998-2008 Contoso Sistemas. Todos os \r\ndireitos reservados. " +
                "Este programa é protegido por leis de \r\ndireitos autorais (copyright).\r\n ";
            this.lblCopyRight.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblStatus.Location = new System.Drawing.Point(0, 275);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(550, 13);
            this.lblStatus.TabIndex = 8;
            // 
            // Splash
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.ClientSize = new System.Drawing.Size(550, 345);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblCopyRight);
            this.Controls.Add(this.lblRazaoSocial);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblModulo);
            this.Controls.Add(this.pbSplash);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Splash";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Splash";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Splash_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
