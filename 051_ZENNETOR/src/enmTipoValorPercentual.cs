namespace ZENNETOR
{
    //Enums apartir da tabela TipoValorPercentual
    public enum enmTipoValorPercentual
    {
        /// <summary>
        /// Values 0 and 1, which the existing comment ties to the TipoValorPercentual table; keep
        /// them matching.
        /// </summary>
        VALOR = 0,
        PERCENTUAL = 1
    }
}
