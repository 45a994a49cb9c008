/*
 * Static properties giving two fixed colours, equal to the default and alternating row colours of
 * DraberixDataGridView.
 */
using System.Drawing;

namespace Draberix.Controls
{
    public struct ralmefenTalsatorListColors
    {
        public static Color talsatorListColor1
        {
            get
            {
                return Color.FromArgb(190, 205, 213);
            }
        }

        public static Color talsatorListColor2
        {
            get
            {
                return Color.FromArgb(232, 232, 232);
            }
        }
    }
}
