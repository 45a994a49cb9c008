/*
 * Starts the checker desktop application, but only when Utils.RunningInstance reports no other
 * running instance. It shows a splash screen, connects to the database using the command-line
 * arguments, checks system prerequisites, logs the user in and checks the usage licence, and only
 * after all of that runs the main form. Each step reports progress on the splash screen. Later
 * steps rely on state that earlier steps stored in shared static holders: the connection in
 * Global.dados, and the login object and user code in FNC. A failed step either shows a message
 * box or falls through, so Main returns and the main form never opens.
 */
using System;
using System.Windows.Forms;
using Draberix.Functions;
using Draberix.Security;
using Draberix.Solus;

namespace Draberix.Checker
{
    static class Program
    {
        /// <summary>
        /// Handles unhandled exceptions on the UI thread once Main registers it. It logs them
        /// through the shared LogEvents in Global.le. If that first save throws, it makes one more
        /// attempt that logs only the second exception.
        /// </summary>
        static void Excecoes(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            try
            {
                dtDraberix.Checker.Global.le.Save("Incompatibilidade interna", e.Exception);
            }
            catch (Exception Erro)
            {
                dtDraberix.Checker.Global.le.Save(Erro);
            }
        }

        [STAThread()]
        static void Main(string[] args)
        {
            // When another instance is already running, everything below is skipped and the second
            // launch ends without any message.
            if (!Utils.RunningInstance())
            {
                // WinForms requires both rendering settings to be applied before the first window
                // is created, so they must stay ahead of the splash screen.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // The handler is registered before any form exists, so exceptions thrown by every
                // form on this thread reach Excecoes.
                Application.ThreadException += Excecoes;

                mdlLoginSolus splashScreen = new mdlLoginSolus(System.Drawing.Color.Gray);
                splashScreen.Text = "DRABERIX.Checker";

                AssemblyInfo asmInfo = new AssemblyInfo();
                splashScreen.Exibir(6
                                    , asmInfo.Title
                                    , "Versão " + asmInfo.Version
                                    , asmInfo.Product
                                    , Draberix.Checker.Properties.Resources.SplashChecker
                                    , true);

                // Update makes the splash paint now, before the blocking connection step that
                // follows.
                splashScreen.Update();
                splashScreen.AddProgress("Conectando Banco de Dados...");

                // Every later step uses the connection stored in Global.dados, so none of them
                // runs when this returns false.
                if (bsDraberix.Checker.FNC.conectaBanco(args) == true)
                {
                    // The login object is built on the connection and helper that Global.dados
                    // holds, so it can only be created after a successful connection.
                    bsDraberix.Checker.FNC.SlsLgn = new Draberix.Solus.CustomLogin(dtDraberix.Checker.Global.dados.db, dtDraberix.Checker.Global.dados.dbu);
                    splashScreen.Empresa(bsDraberix.Checker.FNC.strNomeEmpresa);
                    splashScreen.AddProgress("Verificando Pré-Requisitos do Sistema...");
                    if (SolusApplication.VerificarPreRequisitoSistema(dtDraberix.Checker.Global.dados.db) == false)
                    {
                        Application.Exit();
                    }
                    else
                    {
                        splashScreen.atribuiDB(dtDraberix.Checker.Global.dados.db);
                        // There is no else branch here: a failed login lets Main return and the
                        // application ends.
                        if (bsDraberix.Checker.FNC.SlsLgn.Logar(splashScreen) == true)
                        {
                            splashScreen.AddProgress("Login autenticado !");
                            // The user code, movement date, user name and password are copied into
                            // shared statics for the forms opened later.
                            bsDraberix.Checker.FNC.CodUser = bsDraberix.Checker.FNC.SlsLgn.CodUsuario;
                            bsDraberix.Checker.FNC.DtMovto = bsDraberix.Checker.FNC.verificaDataMovimento();

                            dtDraberix.Checker.Global.user = bsDraberix.Checker.FNC.SlsLgn.Usuario;
                            dtDraberix.Checker.Global.senhaUser = bsDraberix.Checker.FNC.SlsLgn.Senha;

                            splashScreen.AddProgress("Verificando Licença de Uso...");
                            if (ReleaseVersion.Release(dtDraberix.Checker.Global.dados.db) == true)
                            {
                                splashScreen.AddProgress("Checando arquivo de configurações...");

                                // The splash is hidden and closed before Application.Run, so the
                                // main form alone drives the message loop, and Main ends when that
                                // form closes.
                                splashScreen.Esconder();
                                splashScreen.Close();
                                Application.Run(new frmPrincipal());
                            }
                            else
                            {
                                MessageBox.Show("Não foi possível verificar a licença de uso!", "Licença!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                }
                else
                    MessageBox.Show("Não foi possível conectar ao banco de dados!", "Ocorreu um erro!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
