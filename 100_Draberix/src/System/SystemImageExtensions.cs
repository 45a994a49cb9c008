using Draberix.Framework.Core.Helpers;
using System.Drawing.Imaging;

namespace System
{
    /// <summary>
    /// Extension class for the System.Drawing.Image inherited
    /// classes, this extension adds many more methods to it and
    /// leaves it ready to use in any type of application.
    /// </summary>
    public static class SystemImageExtensions
    {
        /// <summary>
        /// Converts the image to an array of bytes.
        /// </summary>
        /// <param name="image">Image to convert</param>
        /// <param name="format">Image format within the image extracted from</param>
        public static byte[] ToBytes( this System.Drawing.Image image, ImageFormat format )
        {
            // The format decides the encoding of the returned bytes, for example ImageFormat.Png
            // or ImageFormat.Jpeg.
            return ImageHelper.ToBytes( image, format );
        }
    }
}
