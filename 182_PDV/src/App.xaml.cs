using PDV.UI.Forms.ModeloVisual;
using Draberix.Framework.Core.Util;
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using PDV.BL;

namespace PDV
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The check runs in the constructor, so it happens before the StartupUri main form is
        /// loaded.
        /// </summary>
        public App()
        {
            ValidateDotFramework();
        }

        /// <summary>
        /// Encerra o uso do aplicativo.
        /// </summary>
        public static void FecharAplicacao()
        { 
            var current = Process.GetCurrentProcess();
            // Kill ends the process at once, so no Exit event or other shutdown handler runs.
            current.Kill();
        }

        #region Métodos

        /// <summary>
        /// Verifica a versão do .net instalada. Se não tiver a versão mínima, exibe um alerta e fecha o programa.
        /// </summary>
        private void ValidateDotFramework()
        {
            // Any exception from the version lookup is swallowed, and startup then goes on as if
            // the runtime were compatible.
            try
            {
                const int minVerDll = 394802;   // 4.6.2

                // Obtém a versão mínima do.net requerida
                string minVer = Utils.GetDotVersion(minVerDll);

                // Verifica a versão atual do.net instalada
                bool compativel = Utils.CheckFor45DotVersion(minVerDll, out string instVer);

                if (!compativel)
                {
                    // The message box blocks until it is dismissed, so the versions stay readable
                    // before the process is killed.
                    MessageBox.Show("Currently installed: " + instVer + Environment.NewLine +
                        "Minimum required: " + minVer,
                        ".NET Framework",
                        MessageBoxButton.OK,
                        MessageBoxImage.Error);
                    FecharAplicacao();
                }
            }
            catch
            { }
        }

        #endregion
    }
}
