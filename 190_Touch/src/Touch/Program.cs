/*
 * Starts the touch order application if Utils.RunningInstance reports no running instance. It
 * shows a splash, loads the terminal identifier when cfgPRILANO.xml exists (otherwise it opens the
 * configuration form), builds Global.dB from the command-line arguments, checks system
 * prerequisites and runs frmTouch.
 */
using System;
using System.Windows.Forms;
using Draberix.Functions;
using Draberix.Forms;
using System.Drawing;
using Draberix.Solus;
using Draberix.Database;

namespace Touch
{
    static class Program
    {
        /// <summary>
        /// Ponto de entrada principal para o aplicativo.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false); 
            if (!Utils.RunningInstance())
            {
                Bitmap bitmap = new Bitmap(Properties.Resources.splash);
                bitmap = Properties.Resources.splash;
                Draberix.Forms.Splash splsh = new Splash();
                splsh.Empresa("Aguarde...");
                splsh.Exibir(4, "PRILANO - Touch Screen Order", bitmap);
                splsh.AddProgress("Verificando Configurações");

                //Carrega as variáveis globais
                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + @"\cfgPRILANO.xml"))
                {
                    splsh.AddProgress("Verificando Conexão com Banco de Dados");
                    Global.identificadorPV = Global.CarregarIdentificador();
                }
                else
                {                    
                    frmConfiguracao form = new frmConfiguracao();
                    form.TopMost = Global.TopMostForm;
                    form.ShowDialog();
                }
                // Runs after both configuration branches, so Global.dB exists before the
                // prerequisite check reads Global.dB.Dados.
                Global.dB = new _dB(args);
                splsh.AddProgress("Verificando Pré-Requisitos do Sistema...");
                // If the check fails, Main ends without showing any form.
                if (!SolusApplication.VerificarPreRequisitoSistema(Global.dB.Dados))
                    Application.Exit();
                else
                {
                    splsh.AddProgress("Carregando DRABERIX - PRILANO");
                    // The splash is hidden first because Application.Run blocks here until the
                    // main form closes.
                    splsh.Esconder();
                    Application.Run(new frmTouch());
                }
            }
            else 
            {
                // A second instance exits at once, without a splash.
                Application.Exit();
            }
            
        }
    }
}
