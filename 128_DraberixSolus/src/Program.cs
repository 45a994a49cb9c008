using System;
using System.Windows.Forms;
using Draberix.Database;
using Draberix.Dialog;

namespace Draberix.Solus
{
    static class Program
    {
        /// <summary>
        /// The ERP back office: opens the database (db.param.xml beside the program, or 3-5 arguments: type, db,
        /// server, user, pwd), checks the system prerequisites, signs in and opens the main menu.
        /// </summary>
        [STAThread]
        static void Main(string[] Args)
        {
            Draberix.Help.WebHelp.Path = "Solus";
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (RunningInstance() != null)
            {
                Msg.Warning("O Solus já está em execução.");
                return;
            }

            Global.Conecta(Args);
            if (Global.Dados.db.Status != enmDatabaseStatus.Connected)
            {
                Msg.Error("Não foi possível conectar ao banco de dados.");
                return;
            }
            if (!SolusApplication.VerificarPreRequisitoSistema(Global.Dados.db))
                return;

            CustomLogin login = new CustomLogin(Global.Dados.db, Global.Dados.dbu);
            if (!login.Show())
                return;
            Usr.Codigo = login.CodUsuario;
            Usr.LoginUsuario = login.Usuario;
            Usr.Senha = login.Senha;
            Usr.Loja = login.Loja;
            Sls.Inicialize(Global.Dados.db);
            Draberix.Report.Reports.Conectar(Global.Dados.db);

            Application.Run(new frmPrincipal(login));
        }

        /// <summary>Another running copy of this program, as 002 finds it.</summary>
        private static System.Diagnostics.Process RunningInstance()
        {
            System.Diagnostics.Process current = System.Diagnostics.Process.GetCurrentProcess();
            foreach (System.Diagnostics.Process process in System.Diagnostics.Process.GetProcessesByName(current.ProcessName))
                if (process.Id != current.Id && System.Reflection.Assembly.GetExecutingAssembly().Location.Replace("/", "\\") == current.MainModule.FileName)
                    return process;
            return null;
        }
    }

    public static class SolusApplication
    {
        /// <summary>The start refuses to go on while the prerequisites of DBSOLUS are not met (146).</summary>
        public static bool VerificarPreRequisitoSistema(DatabaseConnection db)
        {
            return new Draberix.Solus.Requirements.RequisitoSistema(db).ChecarRequisitoAtendido();
        }

        /// <summary>The help page on the SPED fields of the registers.</summary>
        public static void AbrirBrowserLinkSped()
        {
            Draberix.Help.WebHelp.ShowHelp("Sped.htm");
        }
    }
}
