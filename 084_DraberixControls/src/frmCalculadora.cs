using System;
using System.Data;
using System.Windows.Forms;

namespace Draberix.Controls
{
	/// <summary>
	/// Calculator opened by talsatorTextBox (Ctrl+Enter on a decimal field): an expression typed in
	/// txtVisor is worked out on Enter, and Esc or a second Enter closes it with the result in txtVisor.
	/// </summary>
	public class frmCalculadora : System.Windows.Forms.Form
	{
		public TextBox txtVisor;

		public frmCalculadora()
		{
			this.txtVisor = new TextBox();
			this.SuspendLayout();
			this.txtVisor.Name = "txtVisor";
			this.txtVisor.Dock = DockStyle.Top;
			this.txtVisor.TextAlign = HorizontalAlignment.Right;
			this.txtVisor.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F);
			this.txtVisor.KeyDown += new KeyEventHandler(this.txtVisor_KeyDown);
			this.ClientSize = new System.Drawing.Size(260, 30);
			this.Controls.Add(this.txtVisor);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.KeyPreview = true;
			this.Name = "frmCalculadora";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Calculadora";
			this.ResumeLayout(false);
		}

		private string _Calculado = null;

		private void txtVisor_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				this.Close();
			}
			else if (e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				if (txtVisor.Text == _Calculado)
				{
					this.Close();
					return;
				}
				try
				{
					object aRes = new DataTable().Compute(txtVisor.Text.Replace(",", "."), "");
					txtVisor.Text = Convert.ToDecimal(aRes).ToString();
				}
				catch
				{
					txtVisor.Text = "0";
				}
				_Calculado = txtVisor.Text;
				txtVisor.SelectAll();
			}
		}
	}
}
