using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Draberix.Framework.Core.TestTools;

namespace Draberix.Framework.Core.Helpers
{
    /// <summary>
    /// static ImageHelper Class
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// Converts the specified image to a byte array.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <param name="format">The format.</param>
        [DraberixTestMethod]
        public static byte[] ToBytes(Image image, ImageFormat format)
        {
            if (image == null) throw new ArgumentNullException("image", "cannot be null.");
            if (format == null) throw new ArgumentNullException("format", "cannot be null.");

            using (MemoryStream ms = new MemoryStream())
            {
                // The whole encoded image is held in memory before copying out.
                image.Save(ms, format);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Converts byte array to image
        /// </summary>
        [DraberixTestMethod]
        public static Image ToImage(byte[] source)
        {
            if (source == null) throw new ArgumentNullException("source", "source cannot be null.");

            // The stream is left open; GDI+ may read from it while the image is alive, so it is
            // not disposed here.
            return Image.FromStream(new MemoryStream(source));
        }
    }
}
