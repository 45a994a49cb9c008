/*
 * Names LOCAL, SITE and PDA, fixed as the integers 0 to 2.
 */
namespace Draberix.Solus.Data
{
    public enum enmPedidoOrigem
    {
//        0 - LOCAL;
//        1 - SITE;
//        2 - PDA;
        LOCAL = 0,
        SITE = 1,
        PDA = 2

    }
}
