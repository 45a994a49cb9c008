/*
 * Starts the configuration program. If another matching process is found it exits. Otherwise it
 * shows the splash/login form and connects using the command-line arguments. It checks system
 * prerequisites, then loops until an administrator logs in. Only after the release check passes
 * are reports connected and the main window run. The splash form is shared by every step, so it
 * must be disposed on each path that does not reach the main window.
 */
using System;
using System.Windows.Forms;
using Draberix.Help;
using Draberix.Report;
using DRABERIX.Config.Properties;
using Draberix.Dialog;
using Draberix.Security;
using Draberix.Solus;

namespace Draberix.Config
{
    static class Program
    {
        /// <summary>
        /// Ponto de entrada principal para o aplicativo.
        /// </summary>
        [STAThread]
        static void Main(string[] Args)
        {
            Draberix.Help.WebHelp.Path = "Solus";
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // A null result means no other matching process was found, and only then does startup
            // continue.
            System.Diagnostics.Process thisProcess = OneInstnace.RunningInstance();
            bool bolLoginOK = false;
            bool bolEnNBD = false;

            if (thisProcess == null)
            {
                mdlLoginSolus frm = new mdlLoginSolus();
                try
                {
                    frm.Icon = DRABERIX.Config.Properties.Resources.CFG;
                    AssemblyInfo entryAssemblyInfo = new AssemblyInfo();
                    frm.Exibir(7, entryAssemblyInfo.Title, "Versão " + entryAssemblyInfo.Version
                        , entryAssemblyInfo.Product, DRABERIX.Config.Properties.Resources.SplashCFG, true);
                    frm.Update();
                    frm.AddProgress("Conectando banco de dados...");
                    Global.Db = new _Db(Args);
                    // The rest of startup uses this flag, so a failed connection skips both the
                    // login loop and the main window.
                    bolEnNBD = (Global.Db.Dados.Status == Database.enmDatabaseStatus.Connected);
                    if (bolEnNBD)
                    {
                        //Verificando instalação
                        frm.AddProgress("Verificando Pré-Requisitos do Sistema...");
                        // When prerequisites fail, Exit is called, but Main keeps running.
                        // bolLoginOK stays false, so the code below does not open the main window.
                        if(SolusApplication.VerificarPreRequisitoSistema(Global.Db.Dados))
                        {
                            if (bolEnNBD)
                            {
                                bool bolAdmin = false;
                                // Each pass re-queries the company and admin tables, so data added
                                // between passes is seen. The loop ends when an admin logs in or
                                // when one of the breaks or early exits below is taken.
                                while (!bolAdmin)
                                {
                                    // A nonzero ToInt of the query result is taken as the table
                                    // holding rows; zero leads to the offer to register a company.
                                    if (Global.Db.Dados.SQL("SELECT * FROM EMPRESA").ToInt() != 0)
                                    {
                                        if (Global.Db.Dados.SQL("SELECT * FROM USR_USERS WHERE ISADMIN='S'").ToInt() != 0)
                                        {
                                            frm.atribuiDB(Global.Db.Dados);
                                            string rs = Global.Db.Dados.SQL("SELECT RAZAOSOCIAL FROM EMPRESA WHERE CODLOJA = 1").ToString();
                                            frm.Empresa(rs);
                                            // A false login result leaves the loop at once, with
                                            // bolLoginOK still false.
                                            if (Global.Db.SlsLgn.Logar(frm))
                                            {
                                                // A non-admin login keeps bolAdmin false, so the
                                                // warning is shown and the login is asked for again.
                                                bolAdmin = Global.Db.SlsLgn.UserAdmin;
                                                if (Global.Db.SlsLgn.UserAdmin)
                                                {
                                                    frm.AddProgress("Login autenticado !");
                                                    bolLoginOK = true;
                                                    frm.Update();
                                                }
                                                else
                                                {
                                                    Msg.Warning("O usuário selecionado não é Administrador. Favor verificar.");
                                                }
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            Msg.Warning("Não há nenhuma usuário administrador cadastrado. Favor cadastrar um usuário:" + "\n" +
                                                        "- Abrir o SGU (versão igual ou superior a 3.0.14). " + "\n" +
                                                        "- Cadastrar um usuário administrador.");
                                            // This ends the loop without a login, so bolLoginOK
                                            // stays false and the main window is never opened.
                                            bolAdmin = true;
                                        }
                                    }
                                    else
                                    {
                                        if (Msg.Question("Não há nenhuma empresa cadastrada. Deseja cadastrar?"))
                                        {
                                            int code = 0;
                                            // After the company form closes, the whole program
                                            // restarts so the next start sees the newly inserted
                                            // company.
                                            CadEmpr.Rg_OnInsert(out code);
                                            Application.Restart();
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        } else
                        {
                            Application.Exit();
                        }
                        
                    }
                    else
                    {
                        if (Msg.Question("Banco não encontrado. Deseja entrar com o banco novamente?"))
                        {
                            try
                            {
                                // Deletes the saved connection file next to the executable and
                                // restarts, so the next start runs without those stored settings.
                                System.IO.FileInfo file = new System.IO.FileInfo(System.Windows.Forms.Application.StartupPath + @"\db.param.xml");
                                file.Delete();
                                Application.Restart();
                            }
                            catch
                            {
                                // If the delete or the restart throws, the form is released and
                                // startup ends without a connection.
                                frm.Dispose();
                            }
                        }
                    }
                }
                finally
                {
                    // The splash form is disposed here unless the login succeeded; in that case it
                    // is still used further down and disposed there.
                    if (!bolLoginOK)
                        frm.Dispose();
                }

                // The main window is reached only when both the connection and an admin login
                // succeeded; in every other case the form was already disposed in finally.
                if (bolEnNBD)
                {
                    if (bolLoginOK)
                    {
                        frm.AddProgress("Verificando licença...");
                        string NOM_EMPRESA = Global.Db.Dados.SQL("SELECT RAZAOSOCIAL FROM EMPRESA WHERE CODLOJA = 1").ToString();
                        string CNPJ = Global.Db.Dados.SQL("SELECT CNPJ FROM EMPRESA WHERE CODLOJA = 1").ToString();
                        string NumeroSerie = System.Environment.MachineName;
                        // This check gates the main window: false disposes the splash and exits
                        // without running it.
                        if (ReleaseVersion.Release(Global.Db.Dados))
                        {
                            frm.AddProgress("Carregando relatórios...");
                            Reports.Conectar(Global.Db.Dados);

                            Application.EnableVisualStyles();
                            frm.AddProgress("Carregando CFG...");
                            // The splash is disposed before Application.Run, so only the main
                            // window remains in the message loop.
                            frm.Dispose();

                            Application.Run(new frmPrincipal());
                        }
                        else
                        {
                            frm.Dispose();
                            Application.Exit();
                        }
                    }
                }
            }
            else
            {
                Application.Exit();
            }
        }
    }
    #region Classes

    /// <summary>
    /// Looks for another process that shares this program's process name.
    /// </summary>
    public class OneInstnace
    {
        /* Apenas 1 aplicativo pode está aberto ao mesmo tempo */
        public static System.Diagnostics.Process RunningInstance()
        {
            System.Diagnostics.Process current = System.Diagnostics.Process.GetCurrentProcess();
            // Lists every process with the same name, including the current one, which is skipped
            // by comparing Ids.
            System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName(current.ProcessName);

            foreach (System.Diagnostics.Process process in processes)
            {
                if (process.Id != current.Id)
                {
                    // Compares the executing assembly's path, with forward slashes turned into
                    // backslashes, against the current process's main module file name. The first
                    // other process reached while this holds is returned.
                    if (System.Reflection.Assembly.GetExecutingAssembly().Location.
                    Replace("/", "\\") == current.MainModule.FileName)
                    {
                        return process;
                    }
                }
            }
            // Returning null tells Main that no other instance was found, so it goes on to the
            // login.
            return null;
        }
    }
    #endregion
}
