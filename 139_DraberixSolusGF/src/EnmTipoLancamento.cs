namespace Draberix.Solus.GF
{
    /// <summary>
    /// ENUM do tipo de lancamento
    /// </summary>
    public enum EnmTipoLancamento
    {
        /// <summary>
        /// Credito
        /// </summary>
        Credito = 0,
        /// <summary>
        /// Debito
        /// </summary>
        Debito = 1
    }
}
