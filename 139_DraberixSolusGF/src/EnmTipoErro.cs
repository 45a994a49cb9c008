namespace Draberix.Solus.GF
{
    /// <summary>
    /// ENUM dos tipos de erros retornados pelo recibo
    /// </summary>
    public enum EnmTipoErro
    {
        /// <summary>
        /// Nenhum erro
        /// </summary>
        Nenhum = 0,
        /// <summary>
        /// Cliente sem credito
        /// </summary>
        Cliente_sem_credito = 1,
        /// <summary>
        /// Ultrapassou o credito
        /// </summary>
        Ultrapassou_o_credito = 2,
        /// <summary>
        /// Credito ja lancado
        /// </summary>
        Credito_ja_lancado = 3
    }
}
