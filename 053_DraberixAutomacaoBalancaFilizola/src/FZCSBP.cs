/*
 * Exposes the FZPCSCALEBP behaviour under another type: each override forwards straight to its
 * base method, so opening, closing and weighing go through PCSCALE unchanged.
 */
namespace Draberix.Automacao.Balanca.Filizola 
{
	/// Classe GEN da Balanca
	public class FZCSBP : FZPCSCALEBP, IBP 
	{
		#region AbreComunicacao
        public override RetornoBP AbreComunicacao(string porta)
        {
            return base.AbreComunicacao(porta);
        }
        #endregion

		#region EncerraComunicacao
        public override RetornoBP EncerraComunicacao()
        {
            return base.EncerraComunicacao();
        }
        #endregion

		#region PegaPeso
		public override RetornoBP PegaPeso(ref decimal vlrPeso)
		{
			return base.PegaPeso(ref vlrPeso);
		}
		#endregion
	}
}
