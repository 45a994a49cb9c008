/*
 * Shows license text in a WebBrowser loaded from LicenseSource. It reports the agreement check box
 * through IsAgreed and through the Checked and Unchecked events, which re-raise the check box's
 * own events.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Draberix.Framework.Setup.UserControls
{
    /// <summary>
    /// Interaction logic for LicenseAgreement.xaml
    /// </summary>
    public partial class LicenseAgreement : UserControl
    {
        public bool IsAgreed
        {
            get { return chkIsAgreed.IsChecked.Value; }
            set { chkIsAgreed.IsChecked = value; }
        }

        public Uri LicenseSource
        {
            get { return webLicense.Source; }
            set{ webLicense.Source = value;}
        }

        public System.Windows.Controls.WebBrowser Browser
        {
            get { return webLicense; }
        }

        public LicenseAgreement()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Forwards the check box's event with the check box as sender. With no subscribers nothing
        /// happens, and the null test keeps that case from throwing a NullReferenceException.
        /// </summary>
        void chkIsAgreed_Checked(object sender, RoutedEventArgs e)
        {
            if (Checked != null)
            { Checked(sender, e); }
        }
        void chkIsAgreed_Unchecked(object sender, RoutedEventArgs e)
        {
            if (Unchecked != null)
            { Unchecked(sender, e); }
        }

        public event RoutedEventHandler Checked;
        public event RoutedEventHandler Unchecked;
    }
}
