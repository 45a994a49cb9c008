namespace Draberix.Automacao.Balanca.Filizola
{
	/// Classe GEN da Balanca
	public class FZMFCBP : FZPCSCALEBP, IBP 
	{
		#region AbreComunicacao
        /// <summary>
        /// Seleciona os parâmetros e retorna Erro ou Sucesso.
        /// </summary>
        /// <param name="porta">Porta de leitura</param>
        /// <returns>Erro ou Sucesso</returns>
        public override RetornoBP AbreComunicacao(string porta)
        {
            // Only saves port parameters in the driver through the base class; no port is opened.
            return base.AbreComunicacao(porta);
        }
        #endregion

		#region EncerraComunicacao
        /// <summary>
        /// Encerra a conexão com a balança.
        /// </summary>
        /// <returns> Erro ou Sucesso </returns>
        public override RetornoBP EncerraComunicacao()
        {
            // The base method makes no driver call and always reports success.
            return base.EncerraComunicacao();
        }
        #endregion

		#region PegaPeso
        /// <summary>
        /// Busca e retorna o Peso das Embalagens.
        /// </summary>
        /// <param name="vlrPeso">Referência do valor do peso, a ser preenchido.</param>
        /// <returns>Erro ou Sucesso</returns>
		public override RetornoBP PegaPeso(ref decimal vlrPeso)
		{
			// Accepts only driver status 2, over up to three tries. On failure vlrPeso keeps its
			// incoming value.
			return base.PegaPeso(ref vlrPeso);
		}
		#endregion
	}
}
