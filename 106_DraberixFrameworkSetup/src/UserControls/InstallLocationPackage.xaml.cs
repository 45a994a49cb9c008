/*
 * Combines the folder picker with a package list. The caller supplies the items through
 * PackageSource and reads the selection from PackageList, while the folder is typed or chosen in a
 * Windows Forms folder dialog and checked with ValidateFolder. Here _folder starts as C:\DRABERIX\
 * instead of being empty, and the Browse handler writes _folder into the text box, so _folder
 * tracks the last dialog choice.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using Draberix.Framework.Core;

namespace Draberix.Framework.Setup.UserControls
{
    /// <summary>
    /// Interaction logic for InstallLocationPackage.xaml
    /// </summary>
    public partial class InstallLocationPackage : UserControl
    {

        public System.Windows.Controls.TextBox FolderTextBox
        {
            get { return txtFolderPath; }
            set { txtFolderPath = value; }
        }

        public System.Windows.Controls.Button FolderButton
        {
            get { return btnSelectFolder; }
            set { btnSelectFolder = value; }
        }

        public string DefaultFolder
        {
            get { return _folder; }
            set { _folder = value; }
        }

        public string FolderPath
        {
            get { return txtFolderPath.Text; }
            set { txtFolderPath.Text = value; }
        }
        public object InstructionFolder
        {
            get { return lblInstructionFolder.Content; }
            set { lblInstructionFolder.Content = value; }
        }

        public object InstructionPacks
        {
            get { return lblInstructionPack.Content; }
            set { lblInstructionPack.Content = value; }
        }

        /// <summary>
        /// ItemsSource replaces the list's contents; WPF throws if items were already added
        /// directly to the ListView's Items.
        /// </summary>
        public IEnumerable PackageSource
        {
            get { return lstPackages.ItemsSource; }
            set { lstPackages.ItemsSource = value; }
        }

        public System.Windows.Controls.ListView PackageList
        {
            get { return lstPackages; }
        }


        char[] invalid = System.IO.Path.GetInvalidPathChars();

        string _folder = string.Empty;

        public InstallLocationPackage()
        {
            InitializeComponent();

            // The text box is not filled here; _folder is what the Browse and LostFocus handlers
            // fall back to.
            _folder = @"C:\DRABERIX\";

        }

        void btnSelectFolder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var f = new System.Windows.Forms.FolderBrowserDialog();
                var r = f.ShowDialog();

                if (r == System.Windows.Forms.DialogResult.OK)
                    _folder = f.SelectedPath + @"\";

                // Runs on cancel as well, so cancelling discards typed text and shows _folder
                // again. After OK on D:\Apps, both _folder and the box hold D:\Apps\.
                txtFolderPath.Text = _folder;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Wired to LostFocus in XAML: an empty box is refilled with DefaultFolder or, if that is
        /// empty, with C:\DRABERIX\, which is also stored as the new default.
        /// </summary>
        void txtFolderPath_LostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(txtFolderPath.Text))
            {
                // Because the constructor sets _folder, the else branch is reached only after
                // DefaultFolder has been set to null or empty.
                if (!string.IsNullOrEmpty(_folder))
                    txtFolderPath.Text = _folder;
                else
                    txtFolderPath.Text = _folder = "C:\\DRABERIX\\";
            }
        }

        public bool ValidateFolder()
        {
            bool isValid = true;

            if (string.IsNullOrEmpty(FolderPath))
            {
                isValid = false;
            }

            // Paths of 240 characters or more fail; all three checks run even after one has
            // failed.
            if (FolderPath.Length >= 240)
            {
                isValid = false;
            }

            if (FolderPath.ContainsAny(invalid))
            {
                isValid = false;
            }

            return isValid;
        }
    }
}
