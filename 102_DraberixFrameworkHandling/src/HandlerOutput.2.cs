namespace Draberix.Framework.Handling
{
    /// <summary>
    /// Method to run the outputs in the handler.
    /// </summary>
    public class HandlerOutput
    {
        /// <summary>
        /// Gets or sets a value inficating if will write logs in XML file.
        /// </summary>
        public bool WriteInXmlFile { get; set; }

        /// <summary>
        /// Gets or sets a value inficating if will write logs in Text file.
        /// </summary>
        public bool WriteInTextFile { get; set; }

        /// <summary>
        /// Gets or sets a value inficating if will write logs in Windows.
        /// </summary>
        public bool WriteInWindows { get; set; }

        /// <summary>
        /// Gets or sets a value inficating if will write logs in Database.
        /// </summary>
        public bool WriteInDatabase { get; set; }
    }
}
