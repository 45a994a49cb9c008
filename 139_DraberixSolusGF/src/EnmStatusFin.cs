namespace Draberix.Solus.GF
{
    /// <summary>
    /// ENUM do status financeiro do lancamento
    /// </summary>
    public enum EnmStatusFin
    {
        /// <summary>
        /// Aberto
        /// </summary>
        Aberto = 0,
        /// <summary>
        /// Baixa parcial
        /// </summary>
        Baixa_parcial = 1,
        /// <summary>
        /// Baixa total
        /// </summary>
        Baixa_total = 2,
        /// <summary>
        /// Cancelado
        /// </summary>
        Cancelado = 3,
        /// <summary>
        /// Previsao
        /// </summary>
        Previsao = 4
    }
}
