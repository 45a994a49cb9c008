/*
 * Exposes the final wizard step's message text and three check boxes (shortcuts, changeset, help)
 * as plain properties. A caller can prefill them, hide any option through the matching Visibility
 * property, and read the user's choices after the step. Every property reads or writes its control
 * directly, and nothing is cached.
 */
using System.Windows;
using System.Windows.Controls;

namespace Draberix.Framework.Setup.UserControls
{
    /// <summary>
    /// Interaction logic for InstallFinalStep.xaml
    /// </summary>
    public partial class InstallFinalStep : UserControl
    {
        public string FinalMessage
        {
            get { return this.txtFinalMessage.Text; }
            set { this.txtFinalMessage.Text = value; }
        }

        public bool CreateShortcuts
        {
            // IsChecked.Value throws if the box is in the null (indeterminate) state, so the three
            // bool getters expect a two-state check box.
            get { return this.chkShortcuts.IsChecked.Value; }
            set { this.chkShortcuts.IsChecked = value; }
        }

        public bool Changeset
        {
            get { return chkChangeset.IsChecked.Value; }
            set { chkChangeset.IsChecked = value; }
        }

        public bool Help
        {
            get { return chkHelp.IsChecked.Value; }
            set { chkHelp.IsChecked = value; }
        }

        public Visibility ShortcutsOption
        {
            get { return chkShortcuts.Visibility; }
            set { chkShortcuts.Visibility = value; }
        }

        public Visibility ChangesetOption
        {
            get { return chkChangeset.Visibility; }
            set { chkChangeset.Visibility = value; }
        }

        public Visibility HelpOption
        {
            get { return chkHelp.Visibility; }
            set { chkHelp.Visibility = value; }
        }

        public InstallFinalStep()
        {
            InitializeComponent();
        }

    }
}
