using System.Drawing;

namespace Draberix.Models.Properties
{
    /// <summary>
    /// Images of the base forms. The original images are not in the sources: each is a blank placeholder.
    /// </summary>
    internal class Resources
    {
        private static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }

        internal static Bitmap carregando { get { return Blank(); } }
        internal static Bitmap TwitterLogo { get { return Blank(); } }
        internal static Bitmap refresh { get { return Blank(); } }
        internal static Bitmap logoDRABERIXRodape { get { return Blank(); } }
        internal static Bitmap logoSolusRodape { get { return Blank(); } }
    }
}
