/*
 * Code-behind for the PDV status user control; its constructor only loads the XAML layout through
 * InitializeComponent and adds no logic.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using PDV.BL;
using PDV.DL;
using PDV.DL.Tabelas;
using System.Windows.Media.Animation;
using Draberix.Database;
using Draberix.Framework.Core;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for ucStatusPdv.xaml
    /// </summary>
    public partial class ucStatusPdv : System.Windows.Controls.UserControl
    {
        public ucStatusPdv()
        {
            InitializeComponent();
        }
    }
}
