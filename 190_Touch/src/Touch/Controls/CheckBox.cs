/*
 * Checkbox that keeps AutoSize off and, after the normal paint, draws its own square box at the
 * top-left.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Touch.Controls
{    public class MyCheckBox: System.Windows.Forms.CheckBox
    {
		public MyCheckBox() : base() {}

		public override bool AutoSize 
		{
			get { return base.AutoSize; }
			set { base.AutoSize = false; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// The box side is the client height minus 10, so a 30-pixel-high control gets a
			// 20-pixel box.
			int iLength = this.ClientSize.Height - 10;
			Rectangle r = new Rectangle(new Point(0,1), new Size(iLength, iLength));
			ControlPaint.DrawCheckBox(e.Graphics, r, (this.Checked)?ButtonState.Checked:ButtonState.Normal);
		}
    }
}
