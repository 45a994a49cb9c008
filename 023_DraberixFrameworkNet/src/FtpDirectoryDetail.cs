/*
 * Holds one entry of a detailed FTP directory listing. The Text setter splits a fixed-column
 * listing line into a date, a kind, a size and a name. FullPathOrFilename then joins that name
 * onto WorkingPath.
 */
using System;
using System.Linq;

namespace Draberix.Framework.Net
{
    public class FtpDirectoryDetail
    {
        private string dirMemberType;
        private string pathOrFilename;
        private string workingPath;
        private string lastModified;
        private string fileLength;
        private string text;

        public string WorkingPath
        {
            get { return this.workingPath; }
            set { workingPath = value; }
        }
        public string FileLength
        {
            get { return this.fileLength; }
            set { fileLength = value; }
        }
        public string DirMemberType
        {
            get { return this.dirMemberType; }
            set { dirMemberType = value; }
        }
        public string PathOrFilename
        {
            get { return this.pathOrFilename; }
            set { pathOrFilename = value; }
        }
        public string FullPathOrFilename
        {
            // No separator is inserted here, so WorkingPath must already end with one, as the
            // directory that ListDirectoryDetails assigns does.
            get { return this.workingPath + this.pathOrFilename; }
        }
        public string LastModified
        {
            get { return this.lastModified; }
            set { lastModified = value; }
        }
        public string Text
        {
            get { return this.text; }
            set
            {
                this.text = value;
                // Columns are fixed: 0–16 hold the date and time, 17–38 hold either the <DIR>
                // marker or the size, and the name starts at 39. A line shorter than 39 characters
                // throws ArgumentOutOfRangeException.
                this.lastModified = this.text.Substring(0, 17);
                string strRemoveLastModified = this.text.Substring(17, 22);
                this.dirMemberType = strRemoveLastModified.Contains("<DIR>") ? "<DIR>" : "<FILE>";
                // Directories get "0", while files keep the trimmed size text.
                this.fileLength =
                    this.dirMemberType.Contains("<FILE>")
                    ? strRemoveLastModified.Trim()
                    : "0";
                this.pathOrFilename = this.text.Substring(39, this.text.Length - 39);
            }
        }
    }
}
