/*
 * Each image property builds a fresh 16 by 16 bitmap on every read. Two reads therefore give two
 * separate objects, and nothing here disposes them. A Bitmap made this way is 32-bit ARGB with
 * every pixel transparent.
 */
using System.Drawing;

namespace Draberix.Forms.Properties
{
    /// <summary>
    /// Images of the register screens. The original images are not in the sources: each is a blank placeholder.
    /// </summary>
    internal class Resources
    {
        private static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }

        internal static Bitmap find { get { return Blank(); } }
        internal static Bitmap addpeq { get { return Blank(); } }
        internal static Bitmap editar { get { return Blank(); } }
        internal static Bitmap exit { get { return Blank(); } }
        internal static Bitmap down { get { return Blank(); } }
        internal static Bitmap up { get { return Blank(); } }
        internal static Bitmap error { get { return Blank(); } }
        internal static Bitmap warning { get { return Blank(); } }
        internal static Bitmap exclamation { get { return Blank(); } }
        internal static Bitmap loading1 { get { return Blank(); } }
        internal static Bitmap blocked { get { return Blank(); } }
        internal static Bitmap blank { get { return Blank(); } }
        internal static Bitmap accept { get { return Blank(); } }
    }
}
