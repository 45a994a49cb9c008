using System.Drawing;
using Draberix.Database;

namespace Draberix.Solus
{
    /// <summary>
    /// Start screen of the Solus tools (CFG, Checker): the splash of 099 with the module's title, version and product,
    /// the company it is licensed to, the start steps, and the connection the login behind it uses.
    /// </summary>
    public class mdlLoginSolus : Draberix.Forms.Splash
    {
        public DatabaseConnection db;

        public mdlLoginSolus()
        {
        }

        public mdlLoginSolus(Color aCor)
        {
            BackColor = aCor;
        }

        public void Exibir(int maxProgress, string titulo, string versao, string produto, Image imagem, bool exibirProgresso)
        {
            Text = titulo;
            Exibir(exibirProgresso ? maxProgress : 0, titulo + " - " + versao + " - " + produto,
                imagem != null ? new Bitmap(imagem) : new Bitmap(ClientSize.Width, ClientSize.Height));
        }

        public void atribuiDB(DatabaseConnection adb)
        {
            db = adb;
        }
    }
}
