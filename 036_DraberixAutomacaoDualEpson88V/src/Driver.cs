/*
 * Declares an internal class whose only constructor takes no arguments and does nothing.
 */
namespace Draberix.Automacao.Dual.Epson88V
{
    internal class Driver
    {
        public Driver()
        {

        }
    }
}
