using Draberix.Framework.Core;
using System.IO;

namespace System
{
    /// <summary>
    /// Extension class for the System.IO.Stream class that adds many
    /// more methods to it and leaves it ready to use in any type of
    /// application.
    /// </summary>
    public static class SystemStreamExtensions
    {
        /// <summary>
        /// Copies data from a Stream to another Stream.
        /// </summary>
        public static long CopyStream( this Stream readStream, Stream writeStream, bool closeOnFinalize )
        {
            // closeOnFinalize is passed through unchanged. Whether either stream is closed is
            // decided by StreamHelper.
            return StreamHelper.CopyStream( readStream, writeStream, closeOnFinalize );
        }
        /// <summary>
        /// Copies data from a Stream to a string of text.
        /// </summary>
        /// <param name="stream">Stream to copy</param>
        /// <returns>String of text</returns>
        public static string ReadAllText( this Stream stream )
        {
            // A null stream is passed to the helper, not rejected here.
            return StreamHelper.ReadAllText( stream );
        }
        /// <summary>
        /// Copies data from a Stream to a bytes array.
        /// </summary>
        /// <param name="stream">Stream to copy</param>
        /// <returns>Bytes array</returns>
        public static byte[] ToByteArray( this Stream stream )
        {
            // Position handling and the length of the result are up to StreamHelper.ToByteArray.
            return StreamHelper.ToByteArray( stream );
        }
        /// <summary>
        /// Determines whether the current stream matches with a second stream passed
        /// as a parameter.
        /// </summary>
        /// <param name="originalStream">Stream to compare.</param>
        /// <param name="streamToCompareWith">Stream to compare with.</param>
        public static bool EqualsStream( this Stream originalStream, Stream streamToCompareWith )
        {
            // Compares against the second stream without a read limit. See the overload below for
            // a bounded comparison.
            return StreamHelper.EqualsStream( originalStream, streamToCompareWith );
        }
        /// <summary>
        /// Determines whether the current stream matches with a second stream passed
        /// as a parameter.
        /// </summary>
        /// <param name="originalStream">Stream to compare.</param>
        /// <param name="streamToCompareWith">Stream to compare with.</param>
        /// <param name="readLength">Limit to read within the stream to test against.</param>
        public static bool EqualsStream( this Stream originalStream, Stream streamToCompareWith, long readLength )
        {
            // readLength is passed through unchecked. Zero or negative values reach the helper as
            // they are.
            return StreamHelper.EqualsStream( originalStream, streamToCompareWith, readLength );
        }
    }
}
