/*
 * Entry point: turns on visual styles, then runs the message loop until frmMenu closes.
 */
using System;
using System.Windows.Forms;

namespace Draberix.ElsaVo.Visual
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new frmMenu());
        }
    }
}
