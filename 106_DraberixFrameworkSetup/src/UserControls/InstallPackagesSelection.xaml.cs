/*
 * Shows a list of packages: the caller supplies items through PackageSource and reads the
 * selection through PackageList, which returns the same ListView.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Draberix.Framework.Setup.UserControls
{
    /// <summary>
    /// Interaction logic for InstallPackagesSelection.xaml
    /// </summary>
    public partial class InstallPackagesSelection : UserControl
    {
        /// <summary>
        /// Setting ItemsSource to null clears the bound items and lets the list be filled through
        /// Items again.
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

        public InstallPackagesSelection()
        {
            InitializeComponent();
        }
    }
}
