using System.Drawing;

namespace Draberix.Solus.EnviaProdPDV.Properties
{
    /// <summary>The images the forms of this library show (embedded beside this file).</summary>
    internal class Resources
    {
        internal static Bitmap loading1
        {
            get { return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("Draberix.Solus.EnviaProdPDV.Properties.loading1.gif")); }
        }
    }
}
