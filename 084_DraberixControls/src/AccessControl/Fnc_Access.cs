namespace Draberix.Controls.AccessControl
{
	using System.Windows.Forms;

	/// <summary>
	/// Messages of the access-control screens.
	/// </summary>
	public class Fnc_Access
	{
		public enum TipoMensagem
		{
			Erro,
			Confirmacao
		}

		/// <summary>
		/// Shows an error message.
		/// </summary>
		public static bool ExibeErro(string aMensagem)
		{
			return ExibeErro(aMensagem, TipoMensagem.Erro);
		}

		/// <summary>
		/// Shows the message; a confirmation returns true when the user answers Yes.
		/// </summary>
		public static bool ExibeErro(string aMensagem, TipoMensagem aTipo)
		{
			if (aTipo == TipoMensagem.Confirmacao)
				return MessageBox.Show(aMensagem, "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
			MessageBox.Show(aMensagem, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}
	}
}
