/*
 * Value type holding three public colours: background, item back and alternate item back; a
 * default instance leaves all three as Color.Empty.
 */
using System.Drawing;

namespace Draberix.Controls
{
    public struct ralmefenEsquemaCores
    {
        public Color _BackgrounColor;
        public Color _ItemBackColor;
        public Color _ItemAlternateBackColor;
    }
}
