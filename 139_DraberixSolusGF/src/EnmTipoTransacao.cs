namespace Draberix.Solus.GF
{
    /// <summary>
    /// ENUM do tipo de transacao
    /// </summary>
    public enum EnmTipoTransacao
    {
        /// <summary>
        /// Credito
        /// </summary>
        Credito = 0,
        /// <summary>
        /// Debito
        /// </summary>
        Debito = 1,
        /// <summary>
        /// Todas
        /// </summary>
        Todas = 101
    }
}
