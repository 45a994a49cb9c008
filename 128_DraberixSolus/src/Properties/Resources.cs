using System.Drawing;

namespace Draberix.Solus.Properties
{
    /// <summary>Button images of the product and customer screens (drawn, the image files are not in the project).</summary>
    internal static class Resources
    {
        private static Bitmap Icon(string text)
        {
            Bitmap b = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(b))
                g.DrawString(text, new Font(FontFamily.GenericSansSerif, 6), Brushes.Black, 0, 2);
            return b;
        }

        internal static Bitmap BUSCAPEQ { get { return Icon("..."); } }
        internal static Bitmap sped { get { return Icon("?"); } }
    }
}
