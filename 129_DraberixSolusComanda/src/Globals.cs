/*
 * Holds no state; only an empty parameterless constructor is declared.
 */
namespace Draberix.Solus.Comanda
{
    internal class Globals
    {
        public Globals()
        {
        }
    }
}
