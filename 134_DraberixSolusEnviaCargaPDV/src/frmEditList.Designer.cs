namespace Draberix.Solus.EnviaCargaPDV
{
    partial class frmEditList
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lstTab = new System.Windows.Forms.ListBox();
            this.cmTab = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.adicionarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstTab
            // 
            this.lstTab.ContextMenuStrip = this.cmTab;
            this.lstTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstTab.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstTab.FormattingEnabled = true;
            this.lstTab.ItemHeight = 14;
            this.lstTab.Location = new System.Drawing.Point(0, 0);
            this.lstTab.Name = "lstTab";
            this.lstTab.Size = new System.Drawing.Size(592, 466);
            this.lstTab.TabIndex = 0;
            this.lstTab.DoubleClick += new System.EventHandler(this.lstTab_DoubleClick);
            this.lstTab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstTab_KeyDown);
            // 
            // cmTab
            // 
            this.cmTab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.adicionarToolStripMenuItem,
            this.removerToolStripMenuItem});
            this.cmTab.Name = "cmTab";
            this.cmTab.Size = new System.Drawing.Size(150, 48);
            // 
            // adicionarToolStripMenuItem
            // 
            this.adicionarToolStripMenuItem.Name = "adicionarToolStripMenuItem";
            this.adicionarToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.adicionarToolStripMenuItem.Text = "Adicionar F9";
            this.adicionarToolStripMenuItem.Click += new System.EventHandler(this.adicionarToolStripMenuItem_Click);
            // 
            // removerToolStripMenuItem
            // 
            this.removerToolStripMenuItem.Name = "removerToolStripMenuItem";
            this.removerToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.removerToolStripMenuItem.Text = "Remover F10";
            this.removerToolStripMenuItem.Click += new System.EventHandler(this.removerToolStripMenuItem_Click);
            // 
            // frmEditList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 466);
            this.Controls.Add(this.lstTab);
            this.Name = "frmEditList";
            this.Text = "Lista de Tabelas";
            this.Load += new System.EventHandler(this.frmEditList_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmEditList_FormClosed);
            this.cmTab.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListBox lstTab;
        private System.Windows.Forms.ContextMenuStrip cmTab;
        private System.Windows.Forms.ToolStripMenuItem adicionarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removerToolStripMenuItem;
    }
}
