namespace Draberix.Fiscal.Application.Model
{
    /// <summary>
    /// Holds a file's raw bytes with its name, so the extension in FileName decides how the content
    /// is read.
    /// </summary>
    public class CloudFile
    {
        /// <summary>
        /// Bytes (base 64)
        /// </summary>
        public byte[] FileBuffer { get; set; }

        /// <summary>
        /// Name of file with extension (.json or .xml)
        /// </summary>
        public string FileName { get; set; }
    }
}
