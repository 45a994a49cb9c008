/*
 * Builds the fixed layout of the paged master list control and defines two row comparers for the
 * inner list view. The layout has a bottom strip with a page label between "<<" and ">>" buttons,
 * and a filling panel that holds the list with a grouping combo docked above it. Both paging
 * buttons start disabled. Each comparer reads the text of sub-item SortColumn from two rows and
 * orders it by the inherited Order value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;

namespace Draberix.Controls
{
    public partial class talsatorMasterListview
    {
        //privates
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnButtons;
        private System.Windows.Forms.Label lblPage;
        private System.Windows.Forms.Button btnRight;
        private System.Windows.Forms.Button btnLeft;
        private System.Windows.Forms.Panel pnList;
        private System.Windows.Forms.Panel pnGroup;
        private System.Windows.Forms.Label lblGroup;

        /// <summary>
        /// Only the designer container is disposed explicitly; child controls are released by the
        /// base class's disposal.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            this.pnButtons = new System.Windows.Forms.Panel();
            this.lblPage = new System.Windows.Forms.Label();
            this.btnRight = new System.Windows.Forms.Button();
            this.btnLeft = new System.Windows.Forms.Button();
            this.pnList = new System.Windows.Forms.Panel();
            this.lstItens = new Draberix.Controls.talsatorListview();
            this.pnGroup = new System.Windows.Forms.Panel();
            this.cbGroup = new Draberix.Controls.talsatorCombobox(this.components);
            this.lblGroup = new System.Windows.Forms.Label();
            this.pnButtons.SuspendLayout();
            this.pnList.SuspendLayout();
            this.pnGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnButtons
            // 
            this.pnButtons.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnButtons.Controls.Add(this.lblPage);
            this.pnButtons.Controls.Add(this.btnRight);
            this.pnButtons.Controls.Add(this.btnLeft);
            this.pnButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnButtons.Location = new System.Drawing.Point(0, 206);
            this.pnButtons.Name = "pnButtons";
            this.pnButtons.Size = new System.Drawing.Size(398, 29);
            this.pnButtons.TabIndex = 0;
            // 
            // lblPage
            // 
            this.lblPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPage.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblPage.Location = new System.Drawing.Point(113, 0);
            this.lblPage.Name = "lblPage";
            this.lblPage.Size = new System.Drawing.Size(170, 27);
            this.lblPage.TabIndex = 2;
            this.lblPage.Text = "Pág.:";
            this.lblPage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnRight
            // 
            this.btnRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnRight.Enabled = false;
            this.btnRight.Location = new System.Drawing.Point(283, 0);
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new System.Drawing.Size(113, 27);
            this.btnRight.TabIndex = 1;
            this.btnRight.Text = ">>";
            this.btnRight.UseVisualStyleBackColor = true;
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
            // 
            // btnLeft
            // 
            this.btnLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnLeft.Enabled = false;
            this.btnLeft.Location = new System.Drawing.Point(0, 0);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new System.Drawing.Size(113, 27);
            this.btnLeft.TabIndex = 0;
            this.btnLeft.Text = "<<";
            this.btnLeft.UseVisualStyleBackColor = true;
            this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
            // 
            // pnList
            // 
            this.pnList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnList.Controls.Add(this.lstItens);
            this.pnList.Controls.Add(this.pnGroup);
            this.pnList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnList.Location = new System.Drawing.Point(0, 0);
            this.pnList.Name = "pnList";
            this.pnList.Size = new System.Drawing.Size(398, 206);
            this.pnList.TabIndex = 1;
            // 
            // lstItens
            // 
            this.lstItens.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstItens.FullRowSelect = true;
            this.lstItens.ItemAlternateBackColor = System.Drawing.Color.FromArgb(((byte)(232)), ((byte)(232)), ((byte)(232)));
            this.lstItens.ItemBackColor = System.Drawing.Color.FromArgb(((byte)(190)), ((byte)(205)), ((byte)(213)));
            this.lstItens.Location = new System.Drawing.Point(0, 21);
            this.lstItens.Name = "lstItens";
            this.lstItens.Size = new System.Drawing.Size(396, 183);
            this.lstItens.TabIndex = 3;
            this.lstItens.UseCompatibleStateImageBehavior = false;
            // 
            // pnGroup
            // 
            this.pnGroup.Controls.Add(this.cbGroup);
            this.pnGroup.Controls.Add(this.lblGroup);
            this.pnGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnGroup.Location = new System.Drawing.Point(0, 0);
            this.pnGroup.Name = "pnGroup";
            this.pnGroup.Size = new System.Drawing.Size(396, 21);
            this.pnGroup.TabIndex = 1;
            // 
            // cbGroup
            // 
            this.cbGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbGroup.FormattingEnabled = true;
            this.cbGroup.Location = new System.Drawing.Point(74, 0);
            this.cbGroup.Name = "cbGroup";
            this.cbGroup.SelectedColor = System.Drawing.SystemColors.Info;
            this.cbGroup.Size = new System.Drawing.Size(322, 21);
            this.cbGroup.TabIndex = 2;
            this.cbGroup.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.cbGroup.SelectionChangeCommitted += new System.EventHandler(this.cbGroup_SelectionChangeCommitted);
            // 
            // lblGroup
            // 
            this.lblGroup.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblGroup.Location = new System.Drawing.Point(0, 0);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Size = new System.Drawing.Size(74, 21);
            this.lblGroup.TabIndex = 1;
            this.lblGroup.Text = "Agrupamento";
            this.lblGroup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // talsatorMasterListview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnList);
            this.Controls.Add(this.pnButtons);
            this.Name = "talsatorMasterListview";
            this.Size = new System.Drawing.Size(398, 235);
            this.pnButtons.ResumeLayout(false);
            this.pnList.ResumeLayout(false);
            this.pnGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }

    /// <summary>
    /// Compares rows by the text of column SortColumn without regard to case.
    /// </summary>
    internal class talsatorListViewColumnSorter : talsatorListViewBaseSorter
    {
        private CaseInsensitiveComparer ObjectCompare;
        //Class constructor. Initializes various elements
        public talsatorListViewColumnSorter() : base()
        {
            // Initialize the CaseInsensitiveComparer object
            ObjectCompare = new CaseInsensitiveComparer();
        }
        /// <summary>
        /// Any failure, such as a non-row argument or a SortColumn beyond a row's sub-items, is
        /// caught and reported as equal (0).
        /// </summary>
        public override int Compare(object x, object y)
        {
            int compareResult;
            ListViewItem listviewX, listviewY;

            try
            {
                // Cast the objects to be compared to ListViewItem objects
                listviewX = (ListViewItem)x;
                listviewY = (ListViewItem)y;

                // Compare the two items
                compareResult = ObjectCompare.Compare(listviewX.SubItems[SortColumn].Text, listviewY.SubItems[SortColumn].Text);
                // Descending negates the result; any other Order value, such as None, treats every
                // pair as equal.
                if (Order == SortOrder.Ascending)
                    return compareResult;
                else if (Order == SortOrder.Descending)
                    return (-compareResult);
                else
                    return 0;
            }
            catch { }
            return 0;

        }
    }
    /// <summary>
    /// Uses culture-sensitive String.Compare, which is case-sensitive by default. There is no
    /// try/catch, so a bad cast or an out-of-range SortColumn throws to the caller.
    /// </summary>
    internal class talsatorListViewColumnGroupSorter : talsatorListViewBaseSorter
    {
        public override int Compare(object x, object y)
        {
            int compareGRResult;
            ListViewItem listviewGroupX, listviewGroupY;

            // Cast the objects to be compared to ListViewItem objects
            listviewGroupX = (ListViewItem)x;
            listviewGroupY = (ListViewItem)y;

            // Compare the two items
            compareGRResult = String.Compare(listviewGroupX.SubItems[SortColumn].Text, listviewGroupY.SubItems[SortColumn].Text);
            if (Order == SortOrder.Ascending)
                return compareGRResult;
            else if (Order == SortOrder.Descending)
                return (-compareGRResult);
            else
                return 0;
        }
    }
}
