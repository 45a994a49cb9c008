using System.Windows.Forms;

namespace Draberix.Dialog
{
    /// <summary>
    /// Message boxes of the system: information, warning, error and a Yes/No question. It sits with the
    /// base forms (Draberix.Models) so that mdlMain and the Dialog library can both use it.
    /// </summary>
    public static class Msg
    {
        public static void Information(string aMsg)
        {
            MessageBox.Show(aMsg, "Informação", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void Warning(string aMsg)
        {
            MessageBox.Show(aMsg, "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void Error(string aMsg)
        {
            MessageBox.Show(aMsg, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>True when the user answers Yes.</summary>
        public static bool Question(string aMsg)
        {
            return MessageBox.Show(aMsg, "Pergunta", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }
    }
}
