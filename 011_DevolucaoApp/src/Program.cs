/*
 * Starts the application: it connects using the command-line arguments and, only on success, loads
 * parameters and opens the return register; if the connection fails, Main simply returns.
 */
using System;
using System.Windows.Forms;

namespace DevolucaoApp
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (Global.Conecta(args))
            {
                Global.CarregarParametros();
                CadDevolucaoItem.Cadastrar();
            }
        }
    }
}
