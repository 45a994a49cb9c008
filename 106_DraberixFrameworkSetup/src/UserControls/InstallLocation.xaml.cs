/*
 * Lets the user pick an install folder, either by typing or through a Windows Forms folder dialog,
 * and checks the result with ValidateFolder before the caller uses FolderPath. The text box starts
 * at the system drive root. When it is left empty, it is refilled from DefaultFolder, or from
 * C:\DRABERIX\, which then also becomes the default.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Draberix.Framework.Core;

namespace Draberix.Framework.Setup.UserControls
{
    /// <summary>
    /// Interaction logic for InstallLocation.xaml
    /// </summary>
    public partial class InstallLocation : UserControl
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

        public object Instructions
        {
            get { return lblInstruction.Text; }
            set { lblInstruction.Text = value.AsString(); }
        }

        /// <summary>
        /// Filled once per instance from Path.GetInvalidPathChars and used only by ValidateFolder.
        /// </summary>
        char[] invalid = System.IO.Path.GetInvalidPathChars();

        string _folder = string.Empty;
        public InstallLocation()
        {
            InitializeComponent();

            // GetPathRoot of the system directory gives its drive root, e.g. C:\Windows\system32
            // yields C:\.
            FolderPath = System.IO.Path.GetPathRoot(Environment.SystemDirectory);
        }

        void btnSelectFolder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var f = new System.Windows.Forms.FolderBrowserDialog();
                var r = f.ShowDialog();
                    
                // On OK a trailing backslash is appended, e.g. D:\Apps becomes D:\Apps\. On cancel
                // or on any exception, the box keeps its text.
                if (r == System.Windows.Forms.DialogResult.OK)
                    txtFolderPath.Text = f.SelectedPath + @"\";
            }
            catch (Exception)
            {
            }
        }

        void txtFolderPath_LostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(txtFolderPath.Text))
            {
                if (!string.IsNullOrEmpty(_folder))
                    txtFolderPath.Text = _folder;
                else
                    txtFolderPath.Text = _folder = "C:\\DRABERIX\\";
            }
        }

        /// <summary>
        /// Every check runs, and any failure makes the result false: empty text, 240 or more
        /// characters, or any character that ContainsAny finds from the invalid set.
        /// </summary>
        public bool ValidateFolder()
        {
            bool isValid = true;

            if (string.IsNullOrEmpty(FolderPath))
            {
                isValid = false;
            }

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
