namespace Draberix.Controls.AccessControl
{
	using System.Windows.Forms;

	/// <summary>
	/// Tree of profiles and users in frmConfig. Users are dragged between profiles; the form handles
	/// ItemDrag, DragEnter, DragOver and DragDrop itself.
	/// </summary>
	public class TreeViewDragDrop : TreeView
	{
		public TreeViewDragDrop()
		{
			this.AllowDrop = true;
			this.HideSelection = false;
		}
	}
}
