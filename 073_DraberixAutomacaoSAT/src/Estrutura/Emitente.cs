namespace Draberix.Automacao.SAT.Estrutura
{
    /// <summary>
    /// Issuer group. The fields are strings so CNPJ and IE keep leading zeros. IE belongs to the
    /// CNPJ given here, so change the two together.
    /// </summary>
    public class Emitente
    {
        /// <summary>
        /// CNPJ do Emitente.
        /// </summary>
        public string CNPJ;
        /// <summary>
        /// Inscrição Estadual do Emitente. Campo filho do CNPJ.
        /// </summary>
        public string IE;
        /// <summary>
        /// Inscrição Municipal do Emitente.
        /// </summary>
        public string IM;
        /// <summary>
        /// Código do Regime Especial de Tributação, conforme tabela "Regimes Especiais ou Particulares" do Manual de Orientação do Contribuinte da ADE Sefaz.
        /// </summary>
        public string cRegTribISSQN;
        /// <summary>
        /// Indicador de rateio do subitem, pelos item da lista de serviço, no âmbito de cada Município.
        /// </summary>
        public string indRatISSQN;
    }
}
