namespace Draberix.Solus.GF
{
    /// <summary>
    /// ENUM do local de pesquisa do financeiro
    /// </summary>
    public enum EnmTipoPesquisaFinanceiro
    {
        /// <summary>
        /// Pesquisa no PDV
        /// </summary>
        Pdv = 0,
        /// <summary>
        /// Pesquisa no servidor
        /// </summary>
        Servidor = 1
    }
}
