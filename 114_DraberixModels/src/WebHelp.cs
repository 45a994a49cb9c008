using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Draberix.Help
{
    /// <summary>
    /// Opens the help pages kept beside the program, in Help\&lt;Path&gt;\ (Path names the product).
    /// </summary>
    public static class WebHelp
    {
        public static string Path { get; set; } = "";

        public static void ShowHelp(string aPage)
        {
            string arquivo = System.IO.Path.Combine(Application.StartupPath, "Help", Path, aPage);
            if (File.Exists(arquivo))
                Process.Start(arquivo);
            else
                MessageBox.Show("Ajuda não encontrada: " + arquivo, "Ajuda", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
