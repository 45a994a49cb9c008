using System;
using System.Windows;

namespace Draberix.Solus.MidiaIndoor
{
    /// <summary>
    /// Start of the price board: the main window is Global.mainInstance/primaryInstance, the Access
    /// database (DB_TABELA_DIGITAL.mdb beside the program) is opened, the module settings read, and
    /// the full-screen grid player shown. "App.exe frmCadGenero" (any register form's name) opens
    /// that WinForms register by itself instead.
    /// </summary>
    public class App : Application
    {
        public static void Iniciar()
        {
            App app = new App();
            Window main = new Window { Title = "Mídia Indoor", WindowState = WindowState.Maximized };
            Global.mainInstance = main;
            Global.primaryInstance = main;
            Global.db = Global.CriaDatabaseConnection();
            Global.CarregarConfiguracao();
            main.Loaded += (s, e) => new ucFullScreenGrade(main).Show();
            app.Run(main);
        }
    }

    static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            if (args.Length > 0)
                Cadastro(args[0]);
            else
                Player();
        }

        // Kept apart from Main so the WinForms registers start without loading WPF.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void Player()
        {
            App.Iniciar();
        }

        public static void Cadastro(string form)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            var cadastro = (System.Windows.Forms.Form)Activator.CreateInstance(Type.GetType("Draberix.Solus.MidiaIndoor." + form, true));
            Global.primaryInstance = cadastro;
            System.Windows.Forms.Application.Run(cadastro);
        }
    }
}
