/*
 * Entry point: builds the shared Gbl.Dados from the command-line arguments before the main server
 * window runs.
 */
using System;
using System.Windows.Forms;

namespace Draberix.Solus.Cmt
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Gbl.Dados = new _Dados(args);
            Application.Run(new frmPrincipal(false));
        }
    }
}
