/*
 * Displays install progress. The caller drives the bar through ProgressBar or IsIndeterminate,
 * sets a status line, appends entries to the Details list, and can bind a top message through
 * MensagemTopo. All members except MensagemTopo pass straight through to named controls.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Draberix.Framework.Core;

namespace Draberix.Framework.Setup.UserControls
{
    /// <summary>
    /// Interaction logic for InstallProgress.xaml
    /// </summary>
    public partial class InstallProgress : UserControl
    {
        /// <summary> 
        /// Identifies the MensagemTopo dependency property. 
        /// </summary> 
        public static readonly DependencyProperty ApplicationNameProperty =             
            DependencyProperty.Register("MensagemTopo", typeof(string), typeof(InstallProgress), new UIPropertyMetadata(null)); 
 
        /// <summary> 
        /// Obtains or sets the message shown at the top. 
        /// </summary> 
        [System.ComponentModel.Bindable(true)]
        public string MensagemTopo 
        { 
            // The value lives in the dependency property registered as MensagemTopo and held in
            // ApplicationNameProperty, so bindings on MensagemTopo and these accessors share it;
            // its default is null.
            get { return (string)GetValue(ApplicationNameProperty); } 
            set { SetValue(ApplicationNameProperty, value); } 
        } 

        public System.Windows.Controls.ProgressBar ProgressBar
        {
            get { return pgbProgress; }
        }

        public string Status
        {
            // The getter passes the label text through AsString from Draberix.Framework.Core.
            get { return lblStatus.Text.AsString(); }
            set { lblStatus.Text = value; }
        }

        public bool IsIndeterminate
        {
            get { return pgbProgress.IsIndeterminate; }
            set { pgbProgress.IsIndeterminate = value; }
        }

        public System.Windows.Controls.ListBox Details
        {
            get { return lstProgressDetails; }
        }

        public InstallProgress()
        {
            InitializeComponent();
        }
    }
}
