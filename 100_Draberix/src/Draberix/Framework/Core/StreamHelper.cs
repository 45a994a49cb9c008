namespace Draberix.Framework.Core
{
    using System;
    using System.IO;

    /// <summary>
    /// This class has static methods with an extensive functionality
    /// to manage streams.
    /// </summary>
    public static class StreamHelper
    {
        /// <summary>
        /// Copies the stream.
        /// </summary>
        /// <param name="readStream">The read stream.</param>
        /// <param name="writeStream">The write stream.</param>
        /// <param name="closeOnFinalize">if set to <c>true</c> [close on finalize].</param>
        /// <returns>The size of the writable stream in bytes</returns>
        public static long CopyStream(Stream readStream, Stream writeStream, bool closeOnFinalize)
        {
            long totalBytesRead = 0;

            // Copies in 4096-byte blocks, so memory use stays fixed whatever the stream size.
            byte[] readData = new byte[4096];
            try
            {
                int read;
                // Read returning 0 marks end of stream; a shorter read is still written in full up
                // to read bytes.
                while ((read = readStream.Read(readData, 0, 4096)) > 0)
                {
                    // The return value counts bytes copied from the current read position, not the
                    // destination length. Example: a 10000-byte source copies as 4096 + 4096 +
                    // 1808 and returns 10000.
                    totalBytesRead += read;
                    writeStream.Write(readData, 0, read);
                }
            }
            finally
            {
                // * Check if "writeStream is not null" and close on finalize is true
                if (writeStream != null && closeOnFinalize)
                {
                    // Both streams are closed even when the copy throws, but only when
                    // closeOnFinalize is true.
                    writeStream.Close();
                    writeStream.Dispose();
                }
                // * Check if readstream is not null and close on finalize is true
                if (readStream != null && closeOnFinalize)
                {
                    readStream.Close();
                    readStream.Dispose();
                }
            }

            return totalBytesRead;
        }

        /// <summary>
        /// Reads the stream as string.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <returns>A string that represents the read stream</returns>
        public static string ReadAllText(Stream stream)
        {
            using (StreamReader streamReader = new StreamReader(stream))
            {
                return streamReader.ReadToEnd();
            }
        }

        /// <summary>
        /// Converts the stream to a array of bytes.
        /// </summary>
        /// <param name="stream">The original stream.</param>
        /// <returns>A serie of bytes that represents the entire stream.</returns>
        public static byte[] ToByteArray(Stream stream)
        {
            // Convert the stream to a memoryStream then returns the ToArray() method.
            MemoryStream destination = new MemoryStream();
            // closeOnFinalize true closes the source stream too, so callers lose it after this
            // call. MemoryStream.ToArray still works on a closed stream.
            CopyStream(stream, destination, true);
            return destination.ToArray();
        }

        /// <summary>
        /// Equalses the stream.
        /// </summary>
        /// <param name="originalStream">The original stream.</param>
        /// <param name="streamToCompareWith">The stream to compare with.</param>
        /// <returns>true if the both streams are equals and false otherwise.</returns>
        public static bool EqualsStream(Stream originalStream, Stream streamToCompareWith)
        {
            // Uses the longer length, so streams of unequal length differ: the shorter one returns
            // -1 from ReadByte past its end. Both streams must support Length.
            return EqualsStream(originalStream, streamToCompareWith, Math.Max(originalStream.Length, streamToCompareWith.Length));
        }

        /// <summary>
        /// Equalses the specified original stream.
        /// </summary>
        /// <param name="originalStream">The original stream.</param>
        /// <param name="streamToCompareWith">The stream to compare with.</param>
        /// <param name="readLength">The length of the original stream.</param>
        /// <returns>true if the both streams are equals and false otherwise.</returns>
        public static bool EqualsStream(Stream originalStream, Stream streamToCompareWith, long readLength)
        {
            // Both streams are rewound, so they must be seekable; the comparison starts at the
            // beginning whatever their position was.
            originalStream.Position = 0;
            streamToCompareWith.Position = 0;
            // Compares one byte at a time up to readLength; past the end of both streams ReadByte
            // gives -1 for each, which still counts as equal.
            for (int i = 0; i < readLength; i++)
                if (originalStream.ReadByte() != streamToCompareWith.ReadByte())
                    return false;
            return true;
        }
    }
}
