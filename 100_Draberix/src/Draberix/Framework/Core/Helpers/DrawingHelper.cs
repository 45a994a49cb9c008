/*
 * Parses an "R;G;B" or "R,G,B" string into a Color, and returns SystemColors.Control for null or
 * empty input.
 */
using System;
using System.Drawing;

namespace Draberix.Framework.Core.Helpers
{
    public class DrawingHelper
    {
        public static Color GetColor(string rgb)
        {
            Color c = SystemColors.Control;
            string[] colors = new string[] { };
            if (!string.IsNullOrEmpty(rgb))
            {
                // Any semicolon selects ';' as the only separator, so "1;2,3" splits into two
                // parts.
                int pos = rgb.IndexOf(';');
                if (pos >= 0)
                {
                    colors = rgb.Split(';');
                }
                else
                {
                    colors = rgb.Split(',');
                }

                // Fewer than three parts throws IndexOutOfRangeException, and a component outside
                // 0–255 makes Convert.ToByte throw. Extra parts are ignored.
                c = Color.FromArgb(Convert.ToByte(colors[0].ToInt32()), Convert.ToByte(colors[1].ToInt32()), Convert.ToByte(colors[2].ToInt32()));
            }
            
            return c;
        }
    }
}
