/*
 * Three members fixed at 0 to 2; PEDIDO, value 0, is the default.
 */
namespace Draberix.Solus.Data
{
    public enum enmTipoGravar
    {
        PEDIDO = 0,
        PROPOSTA = 1,
        MODELO = 2
    }
}
