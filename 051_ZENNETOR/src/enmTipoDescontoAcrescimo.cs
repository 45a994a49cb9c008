namespace ZENNETOR
{
    //Enums apartir da tabela TipoDescontoAcrescimo
    public enum enmTipoDescontoAcrescimo
    {
        /// <summary>
        /// Values 0 and 1, which the existing comment ties to the TipoDescontoAcrescimo table; keep
        /// them matching.
        /// </summary>
        DESCONTO = 0,
        ACRESCIMO = 1
    }
}
