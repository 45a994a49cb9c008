using System;
using System.Diagnostics;
using System.Windows.Forms;
using Draberix.Dialog;
using Draberix.Functions;
using Draberix.Help;

namespace Draberix.Models
{
    /// <summary>
    /// Utilities of the main window's menu: open a link, the browser, the calculator, the help, show the
    /// program version and the machine's IP.
    /// </summary>
    public static class fncMain
    {
        public static void Link(string aLink)
        {
            Abrir(aLink);
        }

        public static void IE()
        {
            Abrir("iexplore.exe");
        }

        /// <summary>Shows the version of the running program.</summary>
        public static void MsgUpdt()
        {
            Msg.Information(Application.ProductName + "\nVersão: " + Application.ProductVersion);
        }

        public static void Calc()
        {
            using (Draberix.Controls.frmCalculadora frm = new Draberix.Controls.frmCalculadora())
                frm.ShowDialog();
        }

        public static void Help()
        {
            WebHelp.ShowHelp("index.html");
        }

        public static void IP()
        {
            try
            {
                Msg.Information("IP: " + Utils.verificaIpInterno());
            }
            catch (Exception ex)
            {
                Msg.Error("Não foi possível verificar o IP.\n" + ex.Message);
            }
        }

        private static void Abrir(string aArquivo)
        {
            try
            {
                Process.Start(aArquivo);
            }
            catch (Exception ex)
            {
                Msg.Error("Não foi possível abrir " + aArquivo + "\n" + ex.Message);
            }
        }
    }
}
