/*
 * Cash-closing types: total, fiscal and training, numbered 0 to 2.
 */
namespace PDV.UI.Helpers.Enumerates
{
    public enum TipoFecCaixa
    {
        Total = 0,
        Fiscal,
        Treinamento,
    }
}
