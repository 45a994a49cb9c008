namespace Draberix.Solus.GF
{
    /// <summary>
    /// ENUM de calculo das formas de pagamento
    /// </summary>
    public enum EnmTipoCalculo
    {
        /// <summary>
        /// O calculo e atribuido de forma de pagamento que fica no bojo da operacao
        /// </summary>
        Dentro,
        /// <summary>
        /// O calculo deva ser feito utilizado as formas de fora, essa forma e uma outra formal
        /// que esta concatenada com a formal de pagamento da operacao.
        /// </summary>
        Fora
    }
}
