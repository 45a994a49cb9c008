/*
 * Sets a default 525 by 350 size and centred start position for every DraberixWindow; callers can
 * override these after construction.
 */
using System.Windows;

namespace Draberix.Framework.Windows.Controls
{
    public class DraberixWindow : Window
    {
        public DraberixWindow()
        {

            this.Height = 350;
            this.Width = 525;

            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

        }
    }
}
