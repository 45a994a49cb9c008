/*
 * Enumerates the selectable colour scheme names.
 */
namespace Draberix.Controls
{
    public enum enmEsquemaCores
    {
        DEFAULT,
        AMARELO,
        VERDE,
        MARROM,
        /// <summary>
        /// Alias of DEFAULT: both share the value 0 and compare equal.
        /// </summary>
        Padrao = DEFAULT
    }
}
