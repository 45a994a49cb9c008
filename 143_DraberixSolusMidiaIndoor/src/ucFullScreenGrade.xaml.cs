/*
 * Window that hosts a ucGradePrincipal inside grdGradeZona and switches between a borderless,
 * topmost, maximized mode and a normal resizable maximized window. On Loaded it enters the
 * borderless mode, builds the grade passing itself, adds it to the layout and calls
 * InitializeCicles(false). Escape closes the window, F11 flips the mode based on
 * HabilitadoModoTelaCheia, and Window_Closing runs ActionOnExternalClosing when one is set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Draberix.Class;

namespace Draberix.Solus.MidiaIndoor
{
    /// <summary>
    /// Interaction logic for ucFullScreenGrade.xaml
    /// </summary>
    public partial class ucFullScreenGrade : Window
    {
        /// <summary>
        /// Optional callback; when left null, closing runs nothing extra.
        /// </summary>
        public System.Action ActionOnExternalClosing { get; set; }
        /// <summary>
        /// Null until Loaded runs, and any value set before then is replaced there.
        /// </summary>
        public ucGradePrincipal GradeBkg
        {
            get { return gradebkg; }
            set { gradebkg = value; }
        }

        /// <summary>
        /// Starts true, matching the mode Loaded enters; F11 reads it to choose the opposite mode.
        /// </summary>
        bool HabilitadoModoTelaCheia = true;
        ucGradePrincipal gradebkg = null;

        public ucFullScreenGrade(Window owner)
        {
            Owner = owner;
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(ucFullScreenGrade_Loaded);
        }
        void HabilitarModoTelaCheia()
        {   
            HabilitadoModoTelaCheia = true;
            ShowInTaskbar = false;
            // Only affects where the window first appears, so on later toggles the style, resize
            // mode and Topmost are what change.
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            WindowState = System.Windows.WindowState.Maximized;
            WindowStyle = System.Windows.WindowStyle.None;
            ResizeMode = System.Windows.ResizeMode.NoResize;
            Topmost = true;
            this.UpdateLayout();
        }
        void DesabilitarModoTelaCheia()
        {
            HabilitadoModoTelaCheia = false;
            ShowInTaskbar = true;
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            WindowState = System.Windows.WindowState.Maximized;
            WindowStyle = System.Windows.WindowStyle.SingleBorderWindow;
            ResizeMode = System.Windows.ResizeMode.CanResize;
            Topmost = false;
            this.UpdateLayout();
        }
        void ucFullScreenGrade_Loaded(object sender, RoutedEventArgs e)
        {
            HabilitarModoTelaCheia();
            gradebkg = new ucGradePrincipal(this);
            grdGradeZona.Children.Add(gradebkg);
            gradebkg.InitializeCicles(false);
        }
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Close raises the Closing event, which Window_Closing handles.
                Close();
            }
            else if (e.Key == Key.F11)
            {
                if (HabilitadoModoTelaCheia)
                    DesabilitarModoTelaCheia();
                else
                    HabilitarModoTelaCheia();
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // e.Cancel is left untouched, so the callback runs and the close goes ahead.
            if (ActionOnExternalClosing != null)
                ActionOnExternalClosing.Invoke();
        }
    }
}
