/*
 * Shows an about box. When the form loads, it fills the title bar, icon and labels from the
 * running assembly's metadata, and any failure is reported through Msg.Error instead of escaping
 * the Load handler. The designer method only lays out the controls and hooks the Load event. The
 * OK button's DialogResult closes the form when it is shown modally.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Draberix.Dialog;

namespace Draberix.Checker
{
    public class frmAbout : Form
    {
        private Label lblCodebase;
        private Label lblCopyright;
        private Button btnOK;
        private Label lblDescription;
        private Label lblVersion;
        private Label lblTitle;
        private PictureBox pbIcon;
        private IContainer components = null;

        public frmAbout()
        {
            InitializeComponent();
        }

        private void EventLoad()
        {
            try
            {
                // Replaces the designer title at load time, so the product name comes from the
                // running application.
                this.Text = "Sobre  [ " + Application.ProductName + " ]";
                base.Icon = Draberix.Checker.Properties.Resources.icoChecker;
                // Must follow the previous line, because the picture is built from the icon just
                // assigned to the form.
                pbIcon.Image = this.Icon.ToBitmap();
                AssemblyInfo appInfo = new AssemblyInfo();
                lblTitle.Text = appInfo.Title;
                lblVersion.Text = String.Format("Version {0}", appInfo.VersionComplete);
                lblCopyright.Text = appInfo.Copyright;
                lblDescription.Text = appInfo.Description;
                lblCodebase.Text = appInfo.CodeBase;
            }
            catch (Exception ex)
            {
                Msg.Error(ex.Message);
            }
        }
        private void frmAbout_Load(object sender, EventArgs e)
        {
            EventLoad();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblCodebase = new Label();
            this.lblCopyright = new Label();
            this.btnOK = new Button();
            this.lblDescription = new Label();
            this.lblVersion = new Label();
            this.lblTitle = new Label();
            this.pbIcon = new PictureBox();
            ((ISupportInitialize)(this.pbIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCodebase
            // 
            this.lblCodebase.ImeMode = ImeMode.NoControl;
            this.lblCodebase.Location = new Point(67, 164);
            this.lblCodebase.Name = "lblCodebase";
            this.lblCodebase.Size = new Size(360, 44);
            this.lblCodebase.TabIndex = 13;
            this.lblCodebase.Text = "Application Codebase";
            // 
            // lblCopyright
            // 
            this.lblCopyright.ImeMode = ImeMode.NoControl;
            this.lblCopyright.Location = new Point(67, 57);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new Size(360, 58);
            this.lblCopyright.TabIndex = 12;
            this.lblCopyright.Text = "Application Copyright";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.ImeMode = ImeMode.NoControl;
            this.btnOK.Location = new Point(347, 216);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "OK";
            // 
            // lblDescription
            // 
            this.lblDescription.ImeMode = ImeMode.NoControl;
            this.lblDescription.Location = new Point(67, 116);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(360, 46);
            this.lblDescription.TabIndex = 10;
            this.lblDescription.Text = "Application Description";
            // 
            // lblVersion
            // 
            this.lblVersion.ImeMode = ImeMode.NoControl;
            this.lblVersion.Location = new Point(67, 32);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new Size(360, 23);
            this.lblVersion.TabIndex = 9;
            this.lblVersion.Text = "Application Version";
            // 
            // lblTitle
            // 
            this.lblTitle.ImeMode = ImeMode.NoControl;
            this.lblTitle.Location = new Point(67, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(360, 23);
            this.lblTitle.TabIndex = 8;
            this.lblTitle.Text = "Application Title";
            // 
            // pbIcon
            // 
            this.pbIcon.BorderStyle = BorderStyle.Fixed3D;
            this.pbIcon.ImeMode = ImeMode.NoControl;
            this.pbIcon.Location = new Point(11, 12);
            this.pbIcon.Name = "pbIcon";
            this.pbIcon.Size = new Size(32, 32);
            this.pbIcon.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pbIcon.TabIndex = 7;
            this.pbIcon.TabStop = false;
            // 
            // frmAbout
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(438, 250);
            this.Controls.Add(this.lblCodebase);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.pbIcon);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "frmAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Sobre o DRABERIX.Checker";
            this.Load += new EventHandler(this.frmAbout_Load);
            ((ISupportInitialize)(this.pbIcon)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
