/*
 * Five members explicitly numbered 0 to 4, so reordering keeps each value.
 */
namespace Draberix.Solus.Data
{
    public enum enmTipoDoPedido
    {
        CORPORATIVO = 0,
        DELIVERY = 1,
        WEB = 2,
        PDA = 3,
        PROPOSTA = 4
    }
}
