/*
 * Shows a modal calendar dialog that lets the user pick one day and returns it as a DateTime.
 * DateWizard.SelectDate puts the starting date into frmDateWizard.dtSelectedDate, shows the form
 * and reads the field back if the dialog ends with OK. While the form is open, each calendar
 * change rewrites that field, and Enter or the resource-defined shortcut keys move focus or close
 * the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Draberix.Controls
{
    internal class frmDateWizard : Form
    {
        private MonthCalendar Calendario;
        private Button btnCancelar;
        private Button btnConfirmar;
        /// <summary>
        /// Holds the date shown when the form loads and, after each calendar change, the picked day
        /// combined with the current time of day; callers read it after the dialog closes.
        /// </summary>
        public DateTime dtSelectedDate = System.DateTime.Now;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmDateWizard()
        {
            InitializeComponent();
            // Replaces the designer button captions with text from the shared resources.
            this.btnConfirmar.Text = Draberix.Resources.Constant.Confirm.Text;
            this.btnCancelar.Text = Draberix.Resources.Constant.Cancel.Text;
        }

        #region Eventos

        private void frmDateWizard_Load(object sender, System.EventArgs e)
        {
            // The calendar is set to the caller's date before it takes focus, so it opens on that
            // day and arrow keys work at once.
            this.Calendario.SetDate(this.dtSelectedDate);
            this.Calendario.Select();
        }

        private void Calendario_DateChanged(object sender, System.Windows.Forms.DateRangeEventArgs e)
        {
            DateTime dtResult;
            DateTime dtNowTime = System.DateTime.Now;

            DateTime newSelectedDate = e.Start;
            // Only the day comes from the calendar; the time is the clock at the moment of the
            // change, e.g. picking a day at 14:05:09 stores that day at 14:05:09 with the
            // milliseconds dropped.
            dtResult = new System.DateTime(newSelectedDate.Year, newSelectedDate.Month, newSelectedDate.Day,
                                           dtNowTime.Hour, dtNowTime.Minute, dtNowTime.Second);


            this.dtSelectedDate = dtResult;

        }

        private void Calendario_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Marking the key handled keeps the calendar from acting on Enter; focus moves to
                // Confirm, so a second Enter presses that button.
                e.Handled = true;
                this.btnConfirmar.Select();
            }
            
        }

        #endregion

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Compares the raw WParam of each command message with the resource key codes; setting
            // DialogResult on the modal form closes it, and the base call still runs so other keys
            // are processed.
            if (msg.WParam.ToInt32() == (int)Draberix.Resources.Constant.Confirm.Key)
            {
                this.DialogResult = DialogResult.OK;
            }

            if (msg.WParam.ToInt32() == (int)Draberix.Resources.Constant.Cancel.Key)
            {
                this.DialogResult = DialogResult.Cancel;
            }


            return base.ProcessCmdKey(ref msg, keyData);
        }
        #region  Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Calendario = new System.Windows.Forms.MonthCalendar();
            this.btnCancelar = new System.Windows.Forms.Button();
            this.btnConfirmar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Calendario
            // 
            this.Calendario.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Calendario.CalendarDimensions = new System.Drawing.Size(4, 3);
            this.Calendario.Location = new System.Drawing.Point(3, 4);
            this.Calendario.MaxSelectionCount = 1;
            this.Calendario.Name = "Calendario";
            this.Calendario.ShowTodayCircle = false;
            this.Calendario.TabIndex = 2;
            this.Calendario.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.Calendario_DateChanged);
            this.Calendario.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Calendario_KeyDown);
            // 
            // btnCancelar
            // 
            this.btnCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancelar.Location = new System.Drawing.Point(586, 448);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new System.Drawing.Size(85, 23);
            this.btnCancelar.TabIndex = 3;
            this.btnCancelar.Text = "Cancelar  F4";
            this.btnCancelar.UseVisualStyleBackColor = true;
            // 
            // btnConfirmar
            // 
            this.btnConfirmar.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnConfirmar.Location = new System.Drawing.Point(495, 448);
            this.btnConfirmar.Name = "btnConfirmar";
            this.btnConfirmar.Size = new System.Drawing.Size(85, 23);
            this.btnConfirmar.TabIndex = 4;
            this.btnConfirmar.Text = "Confirmar  F3";
            this.btnConfirmar.UseVisualStyleBackColor = true;
            // 
            // frmDateWizard
            // 
            this.ClientSize = new System.Drawing.Size(677, 479);
            this.Controls.Add(this.btnConfirmar);
            this.Controls.Add(this.btnCancelar);
            this.Controls.Add(this.Calendario);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDateWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Selecione uma data";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmDateWizard_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }

    public static class DateWizard
    {
        public static DateTime SelectDate()
        {
            return SelectDate(System.DateTime.Now);
        }

        public static DateTime SelectDate(DateTime aDate)
        {
            DateTime result = System.DateTime.Now;
            frmDateWizard dateWizard = new frmDateWizard();

            try
            {
                dateWizard.dtSelectedDate = aDate;
                // On OK the stored date is returned; on any other result the caller's date comes
                // back unchanged, and a confirm without any calendar change also returns aDate
                // with its original time.
                if (dateWizard.ShowDialog() == DialogResult.OK)
                {
                    result = dateWizard.dtSelectedDate;
                }
                else
                {
                    result = aDate;
                }
            }
            finally
            {
                // The form is disposed in finally because a form shown with ShowDialog is not
                // disposed when it closes.
                dateWizard.Dispose();
            }

            return result;
        }
    }

}
